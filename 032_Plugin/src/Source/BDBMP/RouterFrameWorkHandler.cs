/*
 * Holds a router framework object and a router handler, and forwards player settings and event
 * subscription to them. The constructor creates the framework instance. The language and caption
 * setters pass their values straight to the handler. The protected subscribe and release methods
 * return the framework's integer results unchanged.
 */
using System.Runtime.InteropServices;
namespace EvreDex
{

  public partial class RouterFrameWorkHandler:IRouterReceivable
  {

     /// <summary>
     /// Set once in the constructor; both event subscription and release go through this instance.
     /// </summary>
     protected CRouterFrameWork  m_pFrameWork;

     /// <summary>
     /// Audio language, subpicture language and closed caption settings are forwarded to this
     /// handler.
     /// </summary>
     protected RouterHandler  m_handlerRouter;

     public unsafe RouterFrameWorkHandler() {
        CRouterFrameWork memory = new CRouterFrameWork();
        bool constructed = false;
        CRouterFrameWork frameWork;
        try {
           frameWork = memory;
           constructed = true;
        }
        finally {
           if (!constructed) {
              memory = null; // Module.delete: managed, nothing to free
           }
        }
        this.m_pFrameWork = frameWork;
     }

     public override void Dispose() {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
     }


     /// <summary>
     /// The locale identifier is passed on unchanged; no range check happens here.
     /// </summary>
     public unsafe void SetAudioLanguage(System.Int32 inLCID) {
        this.m_handlerRouter.SetAudioLanguage(inLCID);
     }

     public unsafe void SetSubpictureLanguage(System.Int32 inLCID) {
        this.m_handlerRouter.SetSubpictureLanguage(inLCID);
     }

     public System.Boolean ClosedCaption {
        // Marshals the return value as a single byte at native boundaries.
        [return: MarshalAs (UnmanagedType.U1)]

        get {
           return true;
        }
        set { this.m_handlerRouter.ClosedCaption = value; }
     }

     /// <summary>
     /// Returns the framework's status code as is.
     /// </summary>
     protected unsafe System.Int32 SubscribeToRouterEvents() {
        return this.m_pFrameWork.SubscribeRouterEvents();
     }

     protected unsafe System.Int32 ReleaseRouterEvents() {
        return this.m_pFrameWork.UnsubscribeRouterEvents();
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

        // the names the callers use (IABrowserImpl)
        IA_PLAY_STATE_PLAYING = IA_PLAY_PLAY, IA_PLAY_STATE_PAUSE = IA_PLAY_PAUSE, IA_PLAY_STATE_STOP = IA_PLAY_STOP,
        /// <summary>
        /// These aliases reuse values from the members above, so a value such as 4 maps to two
        /// names; 10 is the only value that is new.
        /// </summary>
        IA_PLAY_STATE_FORWARD = IA_PLAY_SCAN_FORWARD, IA_PLAY_STATE_BACKWARD = IA_PLAY_SCAN_BACKWARD, IA_PLAY_STATE_PCF = 10,
     }
  }


}
