/*
 * Declares the .NET side of a COM viewer control. Creating the MultiNvrCtrl interface with new
 * yields a MultiNvrCtrlClass object, whose fourteen dispatch properties pass server and viewer
 * settings to the native control. The control's thirteen events are attached through add_ and
 * remove_ accessors whose bodies the runtime supplies, and the ComEventInterface attribute routes
 * them through the event provider. When the provider is finalized, it unadvises the sinks it
 * holds, releases the connection point and clears both fields, so a second run of that cleanup
 * finds nothing to do.
 */
namespace MultiNViewerLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface: creating it creates MultiNvrCtrlClass, whose methods and events it
    /// carries.
    /// </summary>
    [ComImport, Guid("5E8FA84A-4579-4D94-BA47-25543DB44DA3"), CoClass(typeof(MultiNvrCtrlClass))]
    public interface MultiNvrCtrl : IMultiNViewer, _IMultiNViewerEvents_Event
    {
    }

    /// <summary>
    /// The add_ and remove_ accessors of the _IMultiNViewerEvents events;
    /// _IMultiNViewerEvents_EventProvider joins each handler to the control's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IMultiNViewerEvents), typeof(_IMultiNViewerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IMultiNViewerEvents_Event
    {
        /// <summary>
        /// Accessors come in add_ and remove_ pairs, one pair for each event of
        /// _IMultiNViewerEvents. Each pair takes that event's own handler delegate, so a pair
        /// accepts only handlers with that event's signature.
        /// </summary>
        void add_OnMouseKeyDoubleClick(_IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler eventSink);
        void remove_OnMouseKeyDoubleClick(_IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler eventSink);
        void add_OnMouseKeyDown(_IMultiNViewerEvents_OnMouseKeyDownEventHandler eventSink);
        void remove_OnMouseKeyDown(_IMultiNViewerEvents_OnMouseKeyDownEventHandler eventSink);
        void add_OnMouseKeyUp(_IMultiNViewerEvents_OnMouseKeyUpEventHandler eventSink);
        void remove_OnMouseKeyUp(_IMultiNViewerEvents_OnMouseKeyUpEventHandler eventSink);
        void add_OnMouseMoveNotify(_IMultiNViewerEvents_OnMouseMoveNotifyEventHandler eventSink);
        void remove_OnMouseMoveNotify(_IMultiNViewerEvents_OnMouseMoveNotifyEventHandler eventSink);
        /// <summary>
        /// MouseMove is a separate event from OnMouseMoveNotify, with its own accessor pair and
        /// handler type, so subscribing to one does not subscribe to the other.
        /// </summary>
        void add_MouseMove(_IMultiNViewerEvents_MouseMoveEventHandler eventSink);
        void remove_MouseMove(_IMultiNViewerEvents_MouseMoveEventHandler eventSink);
        void add_OnConnect(_IMultiNViewerEvents_OnConnectEventHandler eventSink);
        void remove_OnConnect(_IMultiNViewerEvents_OnConnectEventHandler eventSink);
        void add_OnPlay(_IMultiNViewerEvents_OnPlayEventHandler eventSink);
        void remove_OnPlay(_IMultiNViewerEvents_OnPlayEventHandler eventSink);
        void add_OnDisconnect(_IMultiNViewerEvents_OnDisconnectEventHandler eventSink);
        void remove_OnDisconnect(_IMultiNViewerEvents_OnDisconnectEventHandler eventSink);
        void add_OnNetworkLoss(_IMultiNViewerEvents_OnNetworkLossEventHandler eventSink);
        void remove_OnNetworkLoss(_IMultiNViewerEvents_OnNetworkLossEventHandler eventSink);
        void add_OnConnectionRecovery(_IMultiNViewerEvents_OnConnectionRecoveryEventHandler eventSink);
        void remove_OnConnectionRecovery(_IMultiNViewerEvents_OnConnectionRecoveryEventHandler eventSink);
        void add_OnTimeCode(_IMultiNViewerEvents_OnTimeCodeEventHandler eventSink);
        void remove_OnTimeCode(_IMultiNViewerEvents_OnTimeCodeEventHandler eventSink);
        void add_OnCloseFullScreen(_IMultiNViewerEvents_OnCloseFullScreenEventHandler eventSink);
        void remove_OnCloseFullScreen(_IMultiNViewerEvents_OnCloseFullScreenEventHandler eventSink);
        void add_OnUpdateBitrate(_IMultiNViewerEvents_OnUpdateBitrateEventHandler eventSink);
        void remove_OnUpdateBitrate(_IMultiNViewerEvents_OnUpdateBitrateEventHandler eventSink);
    }

    public partial class MultiNvrCtrlClass
    {
        /// <summary>
        /// DispIds 1 to 14 are the numbers by which the control's dispatch interface identifies
        /// these properties. IDispatch calls look a member up by number, so each number stays
        /// paired with its property.
        /// </summary>
        [DispId(1)]
        public virtual extern string ServerIp { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        public virtual extern string ServerUsername { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        public virtual extern string ServerPassword { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The port is a plain int and goes to COM as a 32-bit integer with no marshaling
        /// attribute, unlike the string properties, which cross as BSTRs.
        /// </summary>
        [DispId(4)]
        public virtual extern int ServerPort { get; set; }
        [DispId(5)]
        public virtual extern string ServerUri { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Mute, StretchToFit, AutoReconnect, ShowControl and ServerSSL are typed int rather than
        /// bool, so callers pass integer values to them.
        /// </summary>
        [DispId(6)]
        public virtual extern int Mute { get; set; }
        [DispId(7)]
        public virtual extern string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(8)]
        public virtual extern int StretchToFit { get; set; }
        [DispId(9)]
        public virtual extern int AutoReconnect { get; set; }
        /// <summary>
        /// ConnectionStatus, TimeCode and Version have setters as well as getters. Both accessors
        /// are extern, so what a set does is decided by the native control.
        /// </summary>
        [DispId(10)]
        public virtual extern string ConnectionStatus { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(11)]
        public virtual extern string TimeCode { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(12)]
        public virtual extern string Version { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(13)]
        public virtual extern int ShowControl { get; set; }
        [DispId(14)]
        public virtual extern int ServerSSL { get; set; }
        /// <summary>
        /// With InternalCall and MethodCodeType.Runtime, these accessors carry no IL body here and
        /// the runtime provides one. They have the same names and handler types as the accessors of
        /// _IMultiNViewerEvents_Event, in the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnMouseKeyDoubleClick(_IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnMouseKeyDoubleClick(_IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnMouseKeyDown(_IMultiNViewerEvents_OnMouseKeyDownEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnMouseKeyDown(_IMultiNViewerEvents_OnMouseKeyDownEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnMouseKeyUp(_IMultiNViewerEvents_OnMouseKeyUpEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnMouseKeyUp(_IMultiNViewerEvents_OnMouseKeyUpEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnMouseMoveNotify(_IMultiNViewerEvents_OnMouseMoveNotifyEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnMouseMoveNotify(_IMultiNViewerEvents_OnMouseMoveNotifyEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_MouseMove(_IMultiNViewerEvents_MouseMoveEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_MouseMove(_IMultiNViewerEvents_MouseMoveEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnConnect(_IMultiNViewerEvents_OnConnectEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnConnect(_IMultiNViewerEvents_OnConnectEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnPlay(_IMultiNViewerEvents_OnPlayEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnPlay(_IMultiNViewerEvents_OnPlayEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnDisconnect(_IMultiNViewerEvents_OnDisconnectEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnDisconnect(_IMultiNViewerEvents_OnDisconnectEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnNetworkLoss(_IMultiNViewerEvents_OnNetworkLossEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnNetworkLoss(_IMultiNViewerEvents_OnNetworkLossEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnConnectionRecovery(_IMultiNViewerEvents_OnConnectionRecoveryEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnConnectionRecovery(_IMultiNViewerEvents_OnConnectionRecoveryEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnTimeCode(_IMultiNViewerEvents_OnTimeCodeEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnTimeCode(_IMultiNViewerEvents_OnTimeCodeEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnCloseFullScreen(_IMultiNViewerEvents_OnCloseFullScreenEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnCloseFullScreen(_IMultiNViewerEvents_OnCloseFullScreenEventHandler eventSink);
        /// <summary>
        /// OnUpdateBitrate is the last of the thirteen pairs, matching the last pair declared in
        /// the event interface above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_OnUpdateBitrate(_IMultiNViewerEvents_OnUpdateBitrateEventHandler eventSink);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_OnUpdateBitrate(_IMultiNViewerEvents_OnUpdateBitrateEventHandler eventSink);
    }
    internal sealed partial class _IMultiNViewerEvents_EventProvider
    {
        /// <summary>
        /// The Finalize cleanup that Dispose runs: every sink still advised is unadvised and the
        /// connection point released.
        /// </summary>
        ~_IMultiNViewerEvents_EventProvider()
        {
            // Locking the provider instance keeps this cleanup from interleaving with any other
            // code that locks the same object.
            lock (this)
            {
                // A null connection point means there is nothing left to release. Because the end
                // of this method sets it to null, a second run returns here at once.
                if (m_ConnectionPoint == null)
                    return;
                // The fields are cleared below whether or not everything inside the try block
                // completes.
                try
                {
                    // Each sink helper holds the cookie that its Advise call returned, and passing
                    // that cookie to Unadvise asks the connection point to stop calling that sink.
                    foreach (_IMultiNViewerEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    // ReleaseComObject drops this wrapper's reference to the native connection
                    // point. It comes after the loop because the loop still calls Unadvise through
                    // that object.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
                catch (System.Exception)
                {
                    // A finalizer must not throw; the native side may already be gone.
                }
                // Clearing both fields marks the provider as cleaned up, which is what the null
                // check above relies on.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
