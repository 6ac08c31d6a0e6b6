namespace WiaLib
{
    using System.Runtime.InteropServices;

    // Declarations WiaLib.cs lacks, written in tlbimp's style: the event interface of _IGetImageEvents, the event of
    // GetImageClass, and the event of the provider over its add_/remove_ methods.

    [ComVisible(false), ComEventInterface(typeof(_IGetImageEvents), typeof(_IGetImageEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IGetImageEvents_Event
    {
        event _IGetImageEvents_TransferingInformationEventHandler TransferingInformation;
    }

    public partial class GetImageClass
    {
        public virtual extern event _IGetImageEvents_TransferingInformationEventHandler TransferingInformation;
    }

    internal sealed partial class _IGetImageEvents_EventProvider
    {
        event _IGetImageEvents_TransferingInformationEventHandler _IGetImageEvents_Event.TransferingInformation
        {
            add { add_TransferingInformation(value); }
            remove { remove_TransferingInformation(value); }
        }
    }
}
