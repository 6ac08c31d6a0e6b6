namespace AldeNex
{
    // The IMyDVDEvents_Event event of MyDVDCommClass, which MDVDComm.cs lacks.
    public partial class MyDVDCommClass
    {
        /// <summary>
        /// The event is extern: the runtime connects handlers to the COM object, and nothing here
        /// raises it.
        /// </summary>
        public virtual extern event IMyDVDEvents_Status_UpdateEventHandler Status_Update;
    }
}
