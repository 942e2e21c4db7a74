#pragma warning disable 1591

namespace MultiNUtilityLib
{
    // Summary:
    //     Defines a sink (implementation of an event interface) for handling callbacks
    //     from a connectable object.
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IMultiNUtilityEvents_SinkHelper : MultiNUtilityLib._IMultiNUtilityEvents
    {
        /// <summary>
        /// The provider sets at most one of these delegate fields per sink instance. The rest stay
        /// null, so the matching callbacks on that sink do nothing.
        /// </summary>
        public MultiNUtilityLib._IMultiNUtilityEvents_OnPTZChangedEventHandler m_OnPTZChangedDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickReadyEventHandler m_OnJoystickReadyDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler m_OnJoystickButtonClickedDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnServerEventReceiveEventHandler m_OnServerEventReceiveDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnAudioOutStatusEventHandler m_OnAudioOutStatusDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnExportStatusEventHandler m_OnExportStatusDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnUploadProgressEventHandler m_OnUploadProgressDelegate;
        /// <summary>
        /// This stays 0 until Advise returns the real cookie. Unadvise needs the exact value Advise
        /// returned.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Each callback is invoked by the native object on whatever thread it raises events from.
        /// These methods take no lock.
        /// </summary>
        public void OnPTZChanged(string dpch, int index, int spd)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnPTZChangedEventHandler handler;
            // Reading the field once into a local means the null check and the call use the same
            // delegate even if the field is reassigned meanwhile.
            handler = m_OnPTZChangedDelegate;
            if (handler != null)
            {
                handler(dpch, index, spd);
            }
        }

        public void OnJoystickReady(int isOk)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickReadyEventHandler handler;
            handler = m_OnJoystickReadyDelegate;
            if (handler != null)
            {
                handler(isOk);
            }
        }

        public void OnJoystickButtonClicked(int index)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler handler;
            handler = m_OnJoystickButtonClickedDelegate;
            if (handler != null)
            {
                handler(index);
            }
        }

        /// <summary>
        /// All five values arrive as strings, timestamps included, and are passed on unparsed.
        /// </summary>
        public void OnServerEventReceive(string id, string type, string timestamp, string processTimestamp, string msg)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnServerEventReceiveEventHandler handler;
            handler = m_OnServerEventReceiveDelegate;
            if (handler != null)
            {
                handler(id, type, timestamp, processTimestamp, msg);
            }
        }

        /// <summary>
        /// The count arrives as text; any numeric parsing is left to the handler.
        /// </summary>
        public void OnAudioOutStatus(string concurrentCount)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnAudioOutStatusEventHandler handler;
            handler = m_OnAudioOutStatusDelegate;
            if (handler != null)
            {
                handler(concurrentCount);
            }
        }

        /// <summary>
        /// Both values are passed through as raw ints without interpretation.
        /// </summary>
        public void OnExportStatus(int result, int nRequestType)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnExportStatusEventHandler handler;
            handler = m_OnExportStatusDelegate;
            if (handler != null)
            {
                handler(result, nRequestType);
            }
        }

        public void OnUploadProgress(int progress)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnUploadProgressEventHandler handler;
            handler = m_OnUploadProgressDelegate;
            if (handler != null)
            {
                handler(progress);
            }
        }

        /// <summary>
        /// Only the provider creates sinks. It replaces the cookie and one delegate right after
        /// construction.
        /// </summary>
        internal _IMultiNUtilityEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnPTZChangedDelegate = null;
            m_OnJoystickReadyDelegate = null;
            m_OnJoystickButtonClickedDelegate = null;
            m_OnServerEventReceiveDelegate = null;
            m_OnAudioOutStatusDelegate = null;
            m_OnExportStatusDelegate = null;
            m_OnUploadProgressDelegate = null;
        }
    }

    // Summary:
    //     Provides the 'event' members for the _IMultiNUtilityEvents_Event interface.
    internal sealed partial class _IMultiNUtilityEvents_EventProvider : MultiNUtilityLib._IMultiNUtilityEvents_Event, System.IDisposable
    {
        /// <summary>
        /// This is set once by the constructor and is never released by this class.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Each entry is one advised sink. It keeps the sink reachable for the collector and keeps
        /// its cookie for Unadvise; it holds nothing but _IMultiNUtilityEvents_SinkHelper.
        /// </summary>
        System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected; every add checks this field, not the list, to decide whether
        /// to call Init.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only under the lock, and only while m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;

            // This GUID must be the source interface the native object exposes. It is passed by
            // ref only because the FindConnectionPoint signature requires it.
            System.Guid IID__IMultiNUtilityEvents = new System.Guid(new byte[] { 206, 226, 50, 182, 41, 168, 131, 75, 167, 59, 217, 102, 195, 90, 176, 36 });
            // If the container has no connection point for this interface GUID, the call throws.
            // m_ConnectionPoint then stays null and the next add retries.
            m_ConnectionPointContainer.FindConnectionPoint(ref IID__IMultiNUtilityEvents, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            // This replaces any earlier list, which is safe only because Init runs solely when no
            // connection exists and the list is empty or null.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Every event below follows this add and remove pattern and differs only in which sink
        /// field it sets and compares.
        /// </summary>
        public event _IMultiNUtilityEvents_OnPTZChangedEventHandler OnPTZChanged
        {
            add
            {
                // All seven events lock the same object and share one list and one connection
                // point, so adds and removes of different events are serialized against each
                // other.
                lock (this)
                {
                    // The connection is made lazily on the first add. This also restores it after
                    // a remove has released it.
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    // Each handler gets its own sink and its own Advise. One native callback
                    // therefore reaches every sink, and each sink calls only the single delegate
                    // set on it.
                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    // Advise runs before the delegate is stored, so a callback arriving in between
                    // reaches a sink whose field is still null and is dropped. The lock does not
                    // stop this, because the sink methods never take it.
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnPTZChangedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    // The list is null before the first add and after the last remove. Removing in
                    // either state, or removing a handler that was never added, does nothing and
                    // does not throw.
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Only the first sink whose delegate equals value is removed. A
                            // handler added twice has two sinks, needs two removes, and fires
                            // twice until then.
                            if (sinkHelper.m_OnPTZChangedDelegate != null && sinkHelper.m_OnPTZChangedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                // count was taken before RemoveAt, so 1 means the list is now
                                // empty across all seven event kinds. Only then are the connection
                                // point and list torn down.
                                if (count == 1)
                                {
                                    // The runtime wrapper is released at once rather than left for
                                    // the collector, so the native side drops its reference
                                    // promptly.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // With the connection point null, the next add of any event
                                    // calls Init again and reconnects from scratch.
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // The break is required because RemoveAt shifted the later entries
                                // and count is now stale. Going on would skip an entry or index
                                // past the end.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnPTZChanged, using m_OnJoystickReadyDelegate.
        /// </summary>
        public event _IMultiNUtilityEvents_OnJoystickReadyEventHandler OnJoystickReady
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnJoystickReadyDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnJoystickReadyDelegate != null && sinkHelper.m_OnJoystickReadyDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnPTZChanged, using m_OnJoystickButtonClickedDelegate.
        /// </summary>
        public event _IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler OnJoystickButtonClicked
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnJoystickButtonClickedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnJoystickButtonClickedDelegate != null && sinkHelper.m_OnJoystickButtonClickedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnPTZChanged, using m_OnServerEventReceiveDelegate.
        /// </summary>
        public event _IMultiNUtilityEvents_OnServerEventReceiveEventHandler OnServerEventReceive
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnServerEventReceiveDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnServerEventReceiveDelegate != null && sinkHelper.m_OnServerEventReceiveDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnPTZChanged, using m_OnAudioOutStatusDelegate.
        /// </summary>
        public event _IMultiNUtilityEvents_OnAudioOutStatusEventHandler OnAudioOutStatus
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnAudioOutStatusDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnAudioOutStatusDelegate != null && sinkHelper.m_OnAudioOutStatusDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnPTZChanged, using m_OnExportStatusDelegate.
        /// </summary>
        public event _IMultiNUtilityEvents_OnExportStatusEventHandler OnExportStatus
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnExportStatusDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnExportStatusDelegate != null && sinkHelper.m_OnExportStatusDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnPTZChanged, using m_OnUploadProgressDelegate.
        /// </summary>
        public event _IMultiNUtilityEvents_OnUploadProgressEventHandler OnUploadProgress
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnUploadProgressDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnUploadProgressDelegate != null && sinkHelper.m_OnUploadProgressDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Summary:
        //     Basic construction; requires calling Init.
        public _IMultiNUtilityEvents_EventProvider(object pConnectionPointContainer)
        {
            // The argument must implement IConnectionPointContainer or this cast throws. No
            // connection is made here; Init runs on the first add.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)
                pConnectionPointContainer;
        }

        // Summary:
        //     Does any additional clean up.
        public void Dispose()
        {
            // Invoking Finalize through reflection dispatches virtually, so the finalizer body of
            // this type runs now rather than when the collector gets to it.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null);
            // The finalizer has already run above, so this stops the collector from running it a
            // second time.
            System.GC.SuppressFinalize(this);
        }
    }

    // Summary:
    //     Interface IMultiNUtility
    [System.Runtime.InteropServices.Guid("9D0AAD39-DC65-4432-8275-C8487CA2EAC9")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IMultiNUtility
    {
        /// <summary>
        /// Member order must not change: early-bound calls on this dual interface reach each method
        /// by vtable slot, which follows declaration order, while late-bound callers use the DispId
        /// numbers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(20)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string OpenFolderDialog([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string title, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string rootDir);

        /// <summary>
        /// isOpenDlg is a plain int rather than a bool, so it crosses as a 32-bit value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string OpenFileDialog([System.Runtime.InteropServices.In()] int isOpenDlg, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ext, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filter);

        [System.Runtime.InteropServices.DispId(22)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string GetSpecialFolderPath([System.Runtime.InteropServices.In()] int FolderVal);

        [System.Runtime.InteropServices.DispId(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int InitJoystick();

        [System.Runtime.InteropServices.DispId(24)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ExInitJoystick();

        [System.Runtime.InteropServices.DispId(25)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PlaySystemSound([System.Runtime.InteropServices.In()] int Frequency, [System.Runtime.InteropServices.In()] int Duration, [System.Runtime.InteropServices.In()] int Interval);

        [System.Runtime.InteropServices.DispId(26)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopSystemSound();

        [System.Runtime.InteropServices.DispId(27)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string ReadXml([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path);

        [System.Runtime.InteropServices.DispId(28)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string ReadLic([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path);

        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void WriteXml([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Content);

        /// <summary>
        /// The int returned is passed back unchecked; its meaning is set by the native component.
        /// </summary>
        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int StartAudioTransfer([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string identName);

        [System.Runtime.InteropServices.DispId(31)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopAudioTransfer();

        /// <summary>
        /// The int returned is passed back unchecked; its meaning is set by the native component.
        /// </summary>
        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int StartEventReceive();

        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopEventReceive();

        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GetAllChannelStatus();

        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GetAllNVRStatus();

        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SendEvent([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string eventType, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);

        [System.Runtime.InteropServices.DispId(38)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetExportAVITimeZone([System.Runtime.InteropServices.In()] int sec);

        /// <summary>
        /// Both the path and the returned string cross as BSTRs. The returned text is whatever the
        /// native component produces.
        /// </summary>
        [System.Runtime.InteropServices.DispId(39)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string CreateFolder([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFolderPath);

        /// <summary>
        /// Parameter count, order and widths (uint times, ulong split size, int flags) must match
        /// the native signature exactly, or every argument after the first mismatch reaches the
        /// component misaligned.
        /// </summary>
        [System.Runtime.InteropServices.DispId(40)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int ExportFile([System.Runtime.InteropServices.In()] uint BeginTime, [System.Runtime.InteropServices.In()] uint EndTime, [System.Runtime.InteropServices.In()] int cameraID, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string track, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSaveLoc, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string prefix, [System.Runtime.InteropServices.In()] ulong split_size, [System.Runtime.InteropServices.In()] int type, [System.Runtime.InteropServices.In()] int jpeg_quality, [System.Runtime.InteropServices.In()] int resize_type, [System.Runtime.InteropServices.In()] int bOSD_Watermark, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOSDText, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strWatermarkFont, [System.Runtime.InteropServices.In()] int WatermarkFontSize, [System.Runtime.InteropServices.In()] int WatermarkFontColor, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strWatermarkText);

        [System.Runtime.InteropServices.DispId(41)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopExportFile();

        /// <summary>
        /// The string is marshalled as a BSTR like the other string parameters, even without an
        /// explicit In attribute.
        /// </summary>
        [System.Runtime.InteropServices.DispId(42)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void UploadPack([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filename);

        [System.Runtime.InteropServices.DispId(43)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopUploadPack();
    }
}
