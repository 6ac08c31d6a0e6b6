/*
 * Lists four rendering modes numbered 0 to 3 in declared order.
 */
namespace BelleNex
{
    public enum __MIDL___MIDL_itf_SydeLia_0263_0002
    {
        RenderLess,
        WindowLess,
        Windowed,
        NullRender,
    }
}
