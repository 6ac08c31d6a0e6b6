using System.Runtime.InteropServices;
namespace EvreDex
{

  public partial class RouterFrameWorkHandler:IRouterReceivable
  {

     protected unsafe CRouterFrameWork *  m_pFrameWork;

     protected unsafe RouterHandler *  m_handlerRouter;

     public unsafe RouterFrameWorkHandler() {
        CRouterFrameWork * memory = (CRouterFrameWork *)Module.@new(48u);
        bool constructed = false;
        CRouterFrameWork * frameWork;
        try {
           frameWork = memory != null ? Module.CRouterFrameWork_Construct(memory) : null;
           constructed = true;
        }
        finally {
           if (!constructed) {
              Module.delete((void *)memory);
           }
        }
        this.m_pFrameWork = frameWork;
     }

     public override void Dispose() {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
     }


     public unsafe void SetAudioLanguage(System.Int32 inLCID) {
        Module.RouterHandler_SetAudioLanguage(this.m_handlerRouter, inLCID);
     }

     public unsafe void SetSubpictureLanguage(System.Int32 inLCID) {
        Module.RouterHandler_SetSubpictureLanguage(this.m_handlerRouter, inLCID);
     }

     public System.Boolean ClosedCaption {
        [return: MarshalAs (UnmanagedType.U1)]

        get {
           return true;
        }
     }

     protected unsafe System.Int32 SubscribeToRouterEvents() {
        return Module.CRouterFrameWork_SubscribeRouterEvents(this.m_pFrameWork);
     }

     protected unsafe System.Int32 ReleaseRouterEvents() {
        return Module.CRouterFrameWork_UnsubscribeRouterEvents(this.m_pFrameWork);
     }

     public enum IA_PLAY_ERROR
     {

        IA_ERROR_INVALID_REGION = 4008,
     }

     public enum IA_PLAY_STATE
     {

        IA_PLAY_SUSPEND = 9,

        IA_PLAY_OPEN = 8,

        IA_PLAY_SCAN_SLOW_BACKWARD = 7,

        IA_PLAY_SCAN_SLOW_FORWARD = 6,

        IA_PLAY_SCAN_BACKWARD = 5,

        IA_PLAY_SCAN_FORWARD = 4,

        IA_PLAY_STOP = 3,

        IA_PLAY_PAUSE = 2,

        IA_PLAY_PLAY = 1,

        IA_PLAY_NONE = 0,
     }
  }


}
