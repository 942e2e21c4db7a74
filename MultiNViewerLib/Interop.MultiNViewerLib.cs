/*
 * Declares the COM interop types through which managed code creates a native ActiveX control,
 * calls it and receives its events. No logic runs here: every member is forwarded by the runtime
 * to the native object. IMultiNViewer is the dual interface whose member order and DispIds must
 * match the control. MultiNvrCtrlClass is the creatable coclass, and _IMultiNViewerEvents is the
 * dispatch-only interface the control fires events into. The delegates mirror those event methods
 * one by one. Strings cross as BSTRs, flags and sizes as plain ints, and a failing HRESULT from
 * any call surfaces as an exception.
 */
namespace MultiNViewerLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// No InterfaceType is given, so the runtime treats this ComImport interface as dual and makes
    /// early-bound calls through the vtable. Declaration order, not DispId, therefore picks the
    /// native slot: inserting, removing or reordering any member shifts every later call onto the
    /// wrong native function. DispIds matter only to late-bound IDispatch callers.
    /// </summary>
    [ComImport, Guid("5E8FA84A-4579-4D94-BA47-25543DB44DA3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IMultiNViewer
    {
        // Properties come first, in the order of their DispIds, as the control's vtable has them.
        [DispId(1)]
        string ServerIp { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Each string property marshals as a BSTR both ways: the getter's returned BSTR is
        /// converted to a string and released by the marshaller, and the setter's string is
        /// converted to a BSTR for the call.
        /// </summary>
        [DispId(2)]
        string ServerUsername { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        string ServerPassword { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// ServerPort crosses as a signed 32-bit int with no range check on this side, so a value
        /// such as 70000 or -1 reaches the control unchanged.
        /// </summary>
        [DispId(4)]
        int ServerPort { get; set; }
        [DispId(5)]
        string ServerUri { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Mute, StretchToFit, AutoReconnect, ShowControl and ServerSSL are typed int rather than
        /// bool, so the marshaller passes the number as is. The caller must supply whatever on/off
        /// values the control itself recognises.
        /// </summary>
        [DispId(6)]
        int Mute { get; set; }
        [DispId(7)]
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(8)]
        int StretchToFit { get; set; }
        [DispId(9)]
        int AutoReconnect { get; set; }
        [DispId(10)]
        string ConnectionStatus { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(11)]
        string TimeCode { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(12)]
        string Version { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(13)]
        int ShowControl { get; set; }
        [DispId(14)]
        int ServerSSL { get; set; }
        /// <summary>
        /// Methods follow the properties in vtable order. InternalCall on a ComImport member tells
        /// the runtime to forward the call to the COM object, and because PreserveSig is not set, a
        /// failing HRESULT is thrown as an exception rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SetControlActive([In] int nActive);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        void EnableFullScreen();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void EnableMouseDigitalPTZ();
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisableMouseDigitalPTZ();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        void EnableMouseMoveEvent([In] int nEnable);
        /// <summary>
        /// DispIds switch from decimal to hexadecimal here without breaking the sequence: 0x19 is
        /// 25, directly after 24 above, and 0x1a is 26.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x19)]
        void Connect();
        [DispId(0x1a)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Disconnect();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1b)]
        void SetDateTimeLayout([In, MarshalAs(UnmanagedType.BStr)] string format);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1c)]
        void EnableFullScreenEx([In] int nUseSecondMonitor);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1d)]
        void CloseFullScreenWindow();
        /// <summary>
        /// 30 is 0x1e, so the sequence continues unbroken between 0x1d and 0x1f. The int result is
        /// the native out-value, with the HRESULT consumed by the marshaller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        int GetNumberOfMonitors();
        /// <summary>
        /// The eleven parameters fix the native signature by order and type. nBold alone is a
        /// 16-bit short, so changing it to int would stop matching the native method. The text
        /// colour is given as three separate int channels: nFontR, nFontG and nFontB.
        /// </summary>
        [DispId(0x1f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetTextOut([In] int id, [In] int nX, [In] int nY, [MarshalAs(UnmanagedType.BStr), In] string szText, [MarshalAs(UnmanagedType.BStr), In] string szFontName, [In] short nBold, [In] int nFontWidth, [In] int nFontHeight, [In] int nFontR, [In] int nFontG, [In] int nFontB);
        /// <summary>
        /// IFormat and the two Reduplicate flags are plain ints passed unchanged. FileName is
        /// converted to a BSTR for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x20)]
        void SnapShot([In] int IFormat, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] int ReduplicateTitleBarText, [In] int ReduplicateSettextoutText);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x21)]
        void SetPlayMode([In] int isPlay);
        /// <summary>
        /// mode has no [In] attribute, but a by-value int is in-only anyway, so it marshals exactly
        /// like timestamp. timestamp is an unsigned 64-bit value, whereas Goto2 at 0x2f takes its
        /// timestamp as a BSTR.
        /// </summary>
        [DispId(0x22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Goto([In] ulong timestamp, int mode);
        [DispId(0x23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDecodeI([In] int bValue);
        [DispId(0x24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnableMousePTZ();
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisableMousePTZ();
        [DispId(0x26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendPTZCommand([In, MarshalAs(UnmanagedType.BStr)] string cmd);
        [DispId(0x27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDisplayTimeZone([In] int sec);
        /// <summary>
        /// 40 is 0x28, continuing the sequence after 0x27.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetPTZMode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x29)]
        int IsFullScreen();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2a)]
        void DisplayTitleBar([In] int bDisplay);
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnableMotionDetection([In] int bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2c)]
        void SetupMotionStart();
        /// <summary>
        /// The order of the attributes on this member has no effect. The returned BSTR is converted
        /// to a managed string and released by the marshaller, and a null BSTR comes back as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x2d)]
        string SetupMotionEnd();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2e)]
        int GetFPS();
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Goto2([In, MarshalAs(UnmanagedType.BStr)] string timestamp, int mode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        void EnableRegion([In] int bEnable);
        [DispId(0x31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetupRegionStart();
        /// <summary>
        /// 50 is 0x32, between 0x31 and 0x33.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetupRegionEnd();
        [DispId(0x33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddRegion();
        [DispId(0x34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetRegions([In, MarshalAs(UnmanagedType.BStr)] string regions);
        /// <summary>
        /// DispIds jump from 0x34 (52) to 0x37 (55). Vtable calls are unaffected because only
        /// declaration order matters to them, but late-bound callers must use 0x37 for this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x37)]
        void SetImmerVisionCameraDewarped([In] int bDewarped, [In, MarshalAs(UnmanagedType.BStr)] string type, [In] int mountType);
        [DispId(0x38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCpuThreshold([In] int threshold);
        [DispId(0x39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AdjustBrightness([In] int val);
        /// <summary>
        /// The three colours are unsigned 32-bit values passed bit for bit. A value with the top
        /// bit set, for example 0xFF000000, needs no cast to a negative int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x3a)]
        void SetTitleBarFormat([In] uint non_active_bk_color, [In] uint active_bk_color, [In] uint text_color, [In, MarshalAs(UnmanagedType.BStr)] string font_name, [In] int font_size);
    }

    [ComImport, Guid("69E04A64-7552-471C-A8A8-93D0889C3DE0"), ComSourceInterfaces("MultiNViewerLib._IMultiNViewerEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None)]
    public partial class MultiNvrCtrlClass : IMultiNViewer, MultiNvrCtrl, _IMultiNViewerEvents_Event
    {
        /// <summary>
        /// MultiNvrCtrlClass is the coclass: its Guid is the CLSID that new activates,
        /// ClassInterface None means no generated class interface is exposed, and
        /// ComSourceInterfaces names _IMultiNViewerEvents as its event source, with the trailing
        /// \0\0 ending the null-separated name list. Each extern method here repeats the matching
        /// IMultiNViewer member with the same signature and DispId.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetControlActive([In] int nActive);
        /// <summary>
        /// 0x15 is 21, the same DispId that IMultiNViewer writes in decimal. The two spellings must
        /// stay numerically equal for each member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x15)]
        public virtual extern void EnableFullScreen();
        [DispId(0x16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableMouseDigitalPTZ();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x17)]
        public virtual extern void DisableMouseDigitalPTZ();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x18)]
        public virtual extern void EnableMouseMoveEvent([In] int nEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x19)]
        public virtual extern void Connect();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1a)]
        public virtual extern void Disconnect();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1b)]
        public virtual extern void SetDateTimeLayout([In, MarshalAs(UnmanagedType.BStr)] string format);
        [DispId(0x1c)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableFullScreenEx([In] int nUseSecondMonitor);
        [DispId(0x1d)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CloseFullScreenWindow();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern int GetNumberOfMonitors();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x1f)]
        public virtual extern void SetTextOut([In] int id, [In] int nX, [In] int nY, [In, MarshalAs(UnmanagedType.BStr)] string szText, [In, MarshalAs(UnmanagedType.BStr)] string szFontName, [In] short nBold, [In] int nFontWidth, [In] int nFontHeight, [In] int nFontR, [In] int nFontG, [In] int nFontB);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x20)]
        public virtual extern void SnapShot([In] int IFormat, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] int ReduplicateTitleBarText, [In] int ReduplicateSettextoutText);
        [DispId(0x21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPlayMode([In] int isPlay);
        /// <summary>
        /// As on the interface, timestamp is a ulong and mode a by-value int. The native method
        /// receives the 64-bit value unchanged.
        /// </summary>
        [DispId(0x22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Goto([In] ulong timestamp, int mode);
        [DispId(0x23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDecodeI([In] int bValue);
        [DispId(0x24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableMousePTZ();
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisableMousePTZ();
        [DispId(0x26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendPTZCommand([In, MarshalAs(UnmanagedType.BStr)] string cmd);
        [DispId(0x27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDisplayTimeZone([In] int sec);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern int GetPTZMode();
        [DispId(0x29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int IsFullScreen();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2a)]
        public virtual extern void DisplayTitleBar([In] int bDisplay);
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableMotionDetection([In] int bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2c)]
        public virtual extern void SetupMotionStart();
        /// <summary>
        /// The returned BSTR is converted to a managed string by the marshaller, exactly as for the
        /// interface declaration with the same DispId 0x2d.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2d)]
        public virtual extern string SetupMotionEnd();
        [DispId(0x2e)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetFPS();
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Goto2([In, MarshalAs(UnmanagedType.BStr)] string timestamp, int mode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        public virtual extern void EnableRegion([In] int bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x31)]
        public virtual extern void SetupRegionStart();
        /// <summary>
        /// 50 equals 0x32, matching SetupRegionEnd on the interface. The string result is
        /// marshalled from a BSTR in the same way.
        /// </summary>
        [DispId(50)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string SetupRegionEnd();
        [DispId(0x33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddRegion();
        [DispId(0x34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetRegions([In, MarshalAs(UnmanagedType.BStr)] string regions);
        [DispId(0x37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetImmerVisionCameraDewarped([In] int bDewarped, [In, MarshalAs(UnmanagedType.BStr)] string type, [In] int mountType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x38)]
        public virtual extern void SetCpuThreshold([In] int threshold);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x39)]
        public virtual extern void AdjustBrightness([In] int val);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x3a)]
        public virtual extern void SetTitleBarFormat([In] uint non_active_bk_color, [In] uint active_bk_color, [In] uint text_color, [In, MarshalAs(UnmanagedType.BStr)] string font_name, [In] int font_size);
    }

    /// <summary>
    /// InterfaceIsIDispatch makes this a pure dispatch interface. The control fires each event
    /// through IDispatch::Invoke with a DispId, and the runtime's sink matches methods by that
    /// number, not by declaration order. A method whose DispId differs from the one the control
    /// fires is simply never invoked.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("372D1326-96C3-475D-A245-10ADE8CF87EB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IMultiNViewerEvents
    {
        /// <summary>
        /// The button and coordinates arrive as 32-bit ints exactly as the control sends them; no
        /// conversion happens in the sink.
        /// </summary>
        [DispId(2)]
        // void OnMouseKeyDoubleClick(nBtn As Long, nX As Long, nY As Long)
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnMouseKeyDoubleClick([In] int nBtn, [In] int nX, [In] int nY);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        // void OnMouseKeyDown(nBtn As Long, nX As Long, nY As Long)
        void OnMouseKeyDown([In] int nBtn, [In] int nX, [In] int nY);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        // void OnMouseKeyUp(nBtn As Long, nX As Long, nY As Long)
        void OnMouseKeyUp([In] int nBtn, [In] int nX, [In] int nY);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        // void OnMouseMoveNotify(nX As Long, nY As Long)
        void OnMouseMoveNotify([In] int nX, [In] int nY);
        /// <summary>
        /// -606 is the standard OLE DISPID_MOUSEMOVE stock event. It therefore carries the stock
        /// signature, with 16-bit Button and Shift values and pixel coordinates aliased to stdole
        /// types, unlike the control's own int-based mouse events at DispIds 2 to 5.
        /// </summary>
        [DispId(-606)]
        // void MouseMove(Button As Integer, Shift As Integer, x As OLE_XPOS_PIXELS, y As OLE_YPOS_PIXELS)
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseMove([In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        /// <summary>
        /// ConnectSuccessful is a plain int passed through unchanged, so the handler must interpret
        /// its value itself.
        /// </summary>
        [DispId(6)]
        // void OnConnect(ConnectSuccessful As Long)
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnConnect([In] int ConnectSuccessful);
        /// <summary>
        /// DispId 7 is followed by 9 at OnDisconnect. Since dispatch is by number, the gap does not
        /// shift any other event.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        // void OnPlay()
        void OnPlay();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        // void OnDisconnect()
        void OnDisconnect();
        [DispId(10)]
        // void OnNetworkLoss()
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnNetworkLoss();
        /// <summary>
        /// The BSTR argument is converted to a managed string before the handler runs, and a null
        /// BSTR arrives as null.
        /// </summary>
        [DispId(11)]
        // void OnConnectionRecovery(szMediaSourceName As String)
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnConnectionRecovery([In, MarshalAs(UnmanagedType.BStr)] string szMediaSourceName);
        [DispId(12)]
        // void OnTimeCode(t As String)
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnTimeCode([In, MarshalAs(UnmanagedType.BStr)] string t);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        // void OnCloseFullScreen()
        void OnCloseFullScreen();
        /// <summary>
        /// k_rate is an int forwarded unchanged from the control.
        /// </summary>
        [DispId(14)]
        // void OnUpdateBitrate(k_rate As Long)
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnUpdateBitrate([In] int k_rate);
    }

    /// <summary>
    /// Each delegate mirrors one _IMultiNViewerEvents method parameter for parameter, marshalling
    /// attributes included, so a handler of that type has exactly the event's signature.
    /// ComVisible(false) keeps these delegates out of the COM-visible surface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_MouseMoveEventHandler([In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnCloseFullScreenEventHandler();

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnConnectEventHandler([In] int ConnectSuccessful);

    /// <summary>
    /// The string parameter keeps the BStr marshalling of OnConnectionRecovery, so the signatures
    /// stay identical.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnConnectionRecoveryEventHandler([In, MarshalAs(UnmanagedType.BStr)] string szMediaSourceName);

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnDisconnectEventHandler();

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler([In] int nBtn, [In] int nX, [In] int nY);

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnMouseKeyDownEventHandler([In] int nBtn, [In] int nX, [In] int nY);

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnMouseKeyUpEventHandler([In] int nBtn, [In] int nX, [In] int nY);

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnMouseMoveNotifyEventHandler([In] int nX, [In] int nY);

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnNetworkLossEventHandler();

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnPlayEventHandler();

    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnTimeCodeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string t);

    /// <summary>
    /// Matches OnUpdateBitrate at DispId 14. The handler receives the same int the control fired.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IMultiNViewerEvents_OnUpdateBitrateEventHandler([In] int k_rate);
}
