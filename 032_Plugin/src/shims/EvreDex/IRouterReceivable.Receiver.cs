// The managed half of EvreDex's IRouterReceivable whose native half (managed_router_receiver, Services/EvreDex Module.cs)
// was C++: the receiver joins the InterActual router and hands each router event to the receivable's Fire_* method.
using System;

public partial class IRouterReceivable
{
    // Creates the receiver: from now on the router's events reach this object's events.
    public virtual void instantiate()
    {
        // A second instantiate keeps the first receiver, so the object is not subscribed twice.
        if (m_receiver == null)
            m_receiver = new managed_router_receiver(this);
    }
}

// The COM identity a re-registering router hands over (IUnknown*); opaque to managed code.
public struct IUnknown
{
}

public class managed_router_receiver : IAFrameWork.IRouterSink
{
    private readonly IRouterReceivable m_target;

    public managed_router_receiver(IRouterReceivable target)
    {
        // m_target is set before Subscribe, so an event the router delivers at once already finds
        // its target.
        m_target = target;
        IAFrameWork.Router.Instance.Subscribe(this);
    }

    // leaves the router
    public void dsl()
    {
        // Events stop after this. m_receiver still refers to the receiver.
        IAFrameWork.Router.Instance.Unsubscribe(this);
    }

    void IAFrameWork.IRouterSink.State(int nPlayState) { m_target.Fire_State(nPlayState); }
    void IAFrameWork.IRouterSink.UOPs(int nUops) { m_target.Fire_UOPS(nUops); }
    void IAFrameWork.IRouterSink.CurrentTime(int nElapsedTime, int nTotalTime) { m_target.Fire_CurrentTime(nElapsedTime, nTotalTime); }
    void IAFrameWork.IRouterSink.Title(int nTitle) { m_target.Fire_Title(nTitle); }
    void IAFrameWork.IRouterSink.Chapter(int nChapter) { m_target.Fire_Chapter(nChapter); }
    void IAFrameWork.IRouterSink.Domain(int nDomain) { m_target.Fire_Domain(nDomain); }
    void IAFrameWork.IRouterSink.Error(int nError) { m_target.Fire_ErrorEvent(nError); }
}
