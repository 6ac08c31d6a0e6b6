// The managed half of EvreDex's RouterFrameWorkHandler whose native half (RouterHandler, CRouterFrameWork) was C++:
// the player commands and readings callers use (IABrowserImpl on IAPlayerHandler), passed to the InterActual router.
namespace EvreDex
{
  public partial class RouterFrameWorkHandler
  {
     // Joins the router: the receiver gets the router's events, the handler drives it, the framework hears it.
     public override void instantiate() {
        // base.instantiate runs first and the events are subscribed last, so m_handlerRouter is
        // already set when SubscribeToRouterEvents runs and stays set for every command and
        // reading below once instantiate returns.
        base.instantiate();
        this.m_handlerRouter = new RouterHandler();
        this.SubscribeToRouterEvents();
     }

     public override void Dispose(bool disposing) {
        // Events are released only when m_pFrameWork is set, while base.Dispose runs in every
        // case, whatever disposing is.
        if (this.m_pFrameWork != null)
           this.ReleaseRouterEvents();
        base.Dispose(disposing);
     }

     /// <summary>
     /// Each command here passes its argument unchanged to the handler's Router and returns
     /// nothing, so no status comes back to the caller; all of them dereference m_handlerRouter, so
     /// instantiate must have run first.
     /// </summary>
     public void InitAndPlay(string path) { this.m_handlerRouter.Router.InitAndPlay(path); }
     public void play() { this.m_handlerRouter.Router.Play(); }
     public void stop() { this.m_handlerRouter.Router.Stop(); }
     public void pause() { this.m_handlerRouter.Router.Pause(); }
     public void Menu(int nMenu) { this.m_handlerRouter.Router.Menu(nMenu); }
     public void prevPG() { this.m_handlerRouter.Router.PrevPG(); }
     public void nextPG() { this.m_handlerRouter.Router.NextPG(); }
     public void rewind(int speed) { this.m_handlerRouter.Router.Rewind(speed); }
     public void fastForward(int speed) { this.m_handlerRouter.Router.FastForward(speed); }
     public void Up() { this.m_handlerRouter.Router.Up(); }
     public void Down() { this.m_handlerRouter.Router.Down(); }
     public void Left() { this.m_handlerRouter.Router.Left(); }
     public void Right() { this.m_handlerRouter.Router.Right(); }
     public void ActivateButton() { this.m_handlerRouter.Router.ActivateButton(); }
     public void EnableSubpicture(bool bEnable) { this.m_handlerRouter.Router.EnableSubpicture(bEnable); }

     /// <summary>
     /// PlayState is the one reading that answers 0 while m_handlerRouter is still null; every
     /// other reading and setter here dereferences it directly.
     /// </summary>
     public int PlayState { get { return this.m_handlerRouter == null ? 0 : this.m_handlerRouter.Router.PlayState; } }
     public int TotalNumAudio { get { return this.m_handlerRouter.Router.TotalNumAudio; } }
     public int TotalNumAngle { get { return this.m_handlerRouter.Router.TotalNumAngle; } }
     public int TotalNumSubpicture { get { return this.m_handlerRouter.Router.TotalNumSubpicture; } }
     public int TotalNumChaptersInTitle { get { return this.m_handlerRouter.Router.TotalNumChaptersInTitle; } }
     public int ChapterNumber { get { return this.m_handlerRouter.Router.ChapterNumber; } }
     /// <summary>
     /// Setters write straight through to the router and getters read it each time; this class
     /// keeps no copy of angle, audio, subpicture or full-screen values.
     /// </summary>
     public int AngleNumber { get { return this.m_handlerRouter.Router.AngleNumber; } set { this.m_handlerRouter.Router.AngleNumber = value; } }
     public int AudioNumber { get { return this.m_handlerRouter.Router.AudioNumber; } set { this.m_handlerRouter.Router.AudioNumber = value; } }
     public int SubpictureNumber { get { return this.m_handlerRouter.Router.SubpictureNumber; } set { this.m_handlerRouter.Router.SubpictureNumber = value; } }
     public bool FullScreen { get { return this.m_handlerRouter.Router.FullScreen; } set { this.m_handlerRouter.Router.FullScreen = value; } }
     /// <summary>
     /// The index goes to the router unchanged; this method does no range check of its own.
     /// </summary>
     public string get_AudioLanguageByIndex(int index) { return this.m_handlerRouter.Router.AudioLanguageByIndex(index); }
     public string get_SubpictureLanguageByIndex(int index) { return this.m_handlerRouter.Router.SubpictureLanguageByIndex(index); }
  }

  // EvreDex's native player handler: the commands go to the process's InterActual router.
  public class RouterHandler
  {
     /// <summary>
     /// Bound once, when the handler is constructed, to the object IAFrameWork.Router.Instance
     /// returned then; readonly, so it is never rebound afterwards.
     /// </summary>
     public readonly IAFrameWork.Router Router = IAFrameWork.Router.Instance;

     /// <summary>
     /// The LCID is handed to the router as given, with no validation here.
     /// </summary>
     public void SetAudioLanguage(int inLCID) { Router.AudioLanguage = inLCID; }
     public void SetSubpictureLanguage(int inLCID) { Router.SubpictureLanguage = inLCID; }
     public bool ClosedCaption { set { Router.ClosedCaption = value; } }
  }

  // EvreDex's native framework link: while subscribed, the router's events go on the InterActual event bus as
  // "RouterEvent" (the event's name and its value), where InterActual components hear them.
  public class CRouterFrameWork : IAFrameWork.IRouterSink
  {
     /// <summary>
     /// True only between a SubscribeRouterEvents call and the next UnsubscribeRouterEvents call;
     /// it guards Unsubscribe so that it is only called after a Subscribe.
     /// </summary>
     private bool m_subscribed;

     /// <summary>
     /// Always returns 0; the flag is set after Subscribe returns, so it stays false if Subscribe
     /// throws.
     /// </summary>
     public int SubscribeRouterEvents() { IAFrameWork.Router.Instance.Subscribe(this); m_subscribed = true; return 0; }
     /// <summary>
     /// Calling this when not subscribed does nothing but clear the flag; it always returns 0.
     /// </summary>
     public int UnsubscribeRouterEvents() { if (m_subscribed) IAFrameWork.Router.Instance.Unsubscribe(this); m_subscribed = false; return 0; }

     /// <summary>
     /// Packs the pair as a two-element object array, so State(3) is published as "RouterEvent"
     /// with { "State", 3 }.
     /// </summary>
     private static void Push(string name, int value) { object p = new object[] { name, value }; IAFrameWork.CFrameWork.push_event("RouterEvent", ref p); }
     /// <summary>
     /// Each sink callback becomes one Push of its own event name and its integer argument.
     /// </summary>
     void IAFrameWork.IRouterSink.State(int n) { Push("State", n); }
     void IAFrameWork.IRouterSink.UOPs(int n) { Push("UOPs", n); }
     void IAFrameWork.IRouterSink.CurrentTime(int elapsed, int total) { Push("CurrentTime", elapsed); }
     void IAFrameWork.IRouterSink.Title(int n) { Push("Title", n); }
     void IAFrameWork.IRouterSink.Chapter(int n) { Push("Chapter", n); }
     void IAFrameWork.IRouterSink.Domain(int n) { Push("Domain", n); }
     void IAFrameWork.IRouterSink.Error(int n) { Push("Error", n); }
  }
}
