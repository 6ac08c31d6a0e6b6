/*
 * Declares COM interop types for an image-acquisition component: the dual interface IGetImage,
 * plus GetImage, whose CoClass attribute lets C# write new GetImage() and get a GetImageClass.
 * Progress reports arrive through the _IGetImageEvents dispatch interface. The event provider
 * finds the COM object's connection point the first time a handler is added, and creates and
 * advises one sink helper per handler. Each sink forwards percent and name to its delegate.
 * Removing a handler unadvises its sink, and removing the last one releases the connection point.
 */
namespace WiaLib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;

    [CoClass(typeof(GetImageClass)), Guid("5E5D6FBE-B97D-483B-AE5A-50B7B0988BC1")]
    public interface GetImage : IGetImage
    {
    }

    [ComImport, Guid("5E5D6FBE-B97D-483B-AE5A-50B7B0988BC1"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IGetImage
    {
        /// <summary>
        /// The device number comes back through the ref parameter rather than as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void GetDeviceNum(ref int pulDeviceNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        string[] GetStorage();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void RunTransferImage([In, MarshalAs(UnmanagedType.BStr)] string bstrPathToSave);
        /// <summary>
        /// The parent window handle is passed as a 32-bit unsigned integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void RunGetImage([In] uint hwndParent);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void GetSelectedCount(ref int count);
    }

    [ComImport, Guid("EEFBC225-589A-442F-8586-3C82DA653886"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("WiaLib._IGetImageEvents\0\0")]
    public partial class GetImageClass : IGetImage, GetImage, _IGetImageEvents_Event
    {
        /// <summary>
        /// These extern members have no body; the runtime routes each call to the underlying COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void GetDeviceNum(ref int pulDeviceNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern string[] GetStorage();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void RunTransferImage([In, MarshalAs(UnmanagedType.BStr)] string bstrPathToSave);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void RunGetImage([In] uint hwndParent);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void GetSelectedCount(ref int count);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2F39D0B5-B1BB-4FD2-984D-5AAB59F4C464")]
    public interface _IGetImageEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void TransferingInformation([In] double percent, [In, MarshalAs(UnmanagedType.BStr)] string name);
    }

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IGetImageEvents_SinkHelper : _IGetImageEvents
    {
        // Fields
        public int m_dwCookie;
        public _IGetImageEvents_TransferingInformationEventHandler m_TransferingInformationDelegate;

        // Methods
        internal _IGetImageEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_TransferingInformationDelegate = null;
        }

        /// <summary>
        /// Called by the COM object when it raises the event. If no delegate is attached yet, the
        /// call is dropped.
        /// </summary>
        public void TransferingInformation(double percent, string name)
        {
            if (this.m_TransferingInformationDelegate != null)
            {
                this.m_TransferingInformationDelegate(percent, name);
            }
        }
    }

    internal sealed partial class _IGetImageEvents_EventProvider : _IGetImageEvents_Event, IDisposable
    {
        // Fields
        private UCOMIConnectionPoint m_ConnectionPoint;
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink per added handler. It is null until Init runs and null again after the
        /// last handler is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        // Methods
        public _IGetImageEvents_EventProvider(object aContainer)
        {
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) aContainer;
        }

        public void add_TransferingInformation(_IGetImageEvents_TransferingInformationEventHandler aHandler)
        {
            // Locking on this serializes adds and removes, so the list and the connection point
            // are never changed concurrently.
            Monitor.Enter(this);
            try
            {
                // Init runs on the first subscription, and again after a removal has released the
                // connection point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGetImageEvents_SinkHelper aSink = new _IGetImageEvents_SinkHelper();
                int num = 0;
                // The sink is advised before its delegate is set, so an event fired in between
                // hits the sink's null check and is lost.
                this.m_ConnectionPoint.Advise(aSink, out num);
                aSink.m_dwCookie = num;
                aSink.m_TransferingInformationDelegate = aHandler;
                this.m_aEventSinkHelpers.Add(aSink);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        private void Init()
        {
            UCOMIConnectionPoint pp = null;
            Guid guid = new Guid(new byte[] { 
                0xb5, 0xd0, 0x39, 0x2f, 0xbb, 0xb1, 210, 0x4f, 0x98, 0x4d, 90, 0xab, 0x59, 0xf4, 0xc4, 100
             });
            // Asks the container for the connection point of the event interface named by the
            // identifier built above.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pp);
            this.m_ConnectionPoint = (UCOMIConnectionPoint) pp;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void remove_TransferingInformation(_IGetImageEvents_TransferingInformationEventHandler aHandler)
        {
            Monitor.Enter(this);
            try
            {
                // The count is read before RemoveAt, and the loop breaks right after removing, so
                // the stale count is never used. Only the first matching sink is removed: a
                // handler added twice must be removed twice.
                int count = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IGetImageEvents_SinkHelper helper = (_IGetImageEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                    if ((helper.m_TransferingInformationDelegate != null) && helper.m_TransferingInformationDelegate.Equals(aHandler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // A count of 1 means the list is now empty. Clearing the connection point
                        // makes the next add call Init again.
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            // Invokes Object.Finalize on this instance through reflection, then suppresses the
            // later finalizer run.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate type out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IGetImageEvents_TransferingInformationEventHandler([In] double percent, [In, MarshalAs(UnmanagedType.BStr)] string name);
}
