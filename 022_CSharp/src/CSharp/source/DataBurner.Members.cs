/*
 * Creates a data disc burner over a new engine data burner.
 */
namespace SimpleBurnEngineManaged
{
    public partial class DataBurner
    {
        public DataBurner() : base(new SimpleBurnEngine.DataBurner())
        {
        }
    };
}
