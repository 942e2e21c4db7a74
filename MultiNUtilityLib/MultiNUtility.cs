namespace MultiNUtilityLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface: creating it creates MultiNUtilityClass, whose methods and events it
    /// carries.
    /// </summary>
    [ComImport, Guid("9D0AAD39-DC65-4432-8275-C8487CA2EAC9"), CoClass(typeof(MultiNUtilityClass))]
    public interface MultiNUtility : IMultiNUtility, _IMultiNUtilityEvents_Event
    {
    }

    /// <summary>
    /// The managed events of _IMultiNUtilityEvents; _IMultiNUtilityEvents_EventProvider joins each
    /// handler to the control's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IMultiNUtilityEvents), typeof(_IMultiNUtilityEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IMultiNUtilityEvents_Event
    {
        event _IMultiNUtilityEvents_OnPTZChangedEventHandler OnPTZChanged;
        event _IMultiNUtilityEvents_OnJoystickReadyEventHandler OnJoystickReady;
        event _IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler OnJoystickButtonClicked;
        event _IMultiNUtilityEvents_OnServerEventReceiveEventHandler OnServerEventReceive;
        event _IMultiNUtilityEvents_OnAudioOutStatusEventHandler OnAudioOutStatus;
        event _IMultiNUtilityEvents_OnExportStatusEventHandler OnExportStatus;
        event _IMultiNUtilityEvents_OnUploadProgressEventHandler OnUploadProgress;
    }

    public partial class MultiNUtilityClass
    {
        public virtual extern event _IMultiNUtilityEvents_OnPTZChangedEventHandler OnPTZChanged;
        public virtual extern event _IMultiNUtilityEvents_OnJoystickReadyEventHandler OnJoystickReady;
        public virtual extern event _IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler OnJoystickButtonClicked;
        public virtual extern event _IMultiNUtilityEvents_OnServerEventReceiveEventHandler OnServerEventReceive;
        public virtual extern event _IMultiNUtilityEvents_OnAudioOutStatusEventHandler OnAudioOutStatus;
        public virtual extern event _IMultiNUtilityEvents_OnExportStatusEventHandler OnExportStatus;
        public virtual extern event _IMultiNUtilityEvents_OnUploadProgressEventHandler OnUploadProgress;
    }
    internal sealed partial class _IMultiNUtilityEvents_EventProvider
    {
        /// <summary>
        /// The Finalize cleanup that Dispose runs: every sink still advised is unadvised and the
        /// connection point released.
        /// </summary>
        ~_IMultiNUtilityEvents_EventProvider()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;
                try
                {
                    foreach (_IMultiNUtilityEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
                catch (System.Exception)
                {
                    // A finalizer must not throw; the native side may already be gone.
                }
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
