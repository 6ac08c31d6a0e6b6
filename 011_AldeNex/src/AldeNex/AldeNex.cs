namespace AldeNex
{
    using System.Runtime.InteropServices;

    // Declarations the AldeNex interop lacks, written in tlbimp's style: the coclass interfaces and the event interface.

    [ComImport, Guid("58EDF362-C640-4F89-A68D-BF9163589E43"), CoClass(typeof(MyDVDCommClass))]
    public interface MyDVDComm : IMyDVDComm, IMyDVDEvents_Event
    {
    }

    [ComImport, Guid("EAC53287-4497-47FE-97E6-C46DE66679A2"), CoClass(typeof(FileListClass))]
    public interface FileList : IFileList
    {
    }

    [ComVisible(false), ComEventInterface(typeof(IMyDVDEvents), typeof(IMyDVDEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IMyDVDEvents_Event
    {
        event IMyDVDEvents_Status_UpdateEventHandler Status_Update;
    }
}
