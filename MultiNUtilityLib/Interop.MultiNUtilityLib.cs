/*
 * Wraps a creatable native COM control so .NET code can call it. Calls on the class go through the
 * runtime to the native object; DispIds select each member and strings cross as BSTRs. Some
 * results come back as return values, and the rest arrive later as callbacks on the
 * _IMultiNUtilityEvents source interface. The delegates at the end give .NET handlers the same
 * signatures as those callbacks. Each signature and DispId here must match what the native
 * component exposes, or calls bind to the wrong member or fail.
 */
namespace MultiNUtilityLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FCanCreate), Guid("5857A385-693A-4b66-8EC4-39EBBE86CE08"), ComSourceInterfaces("MultiNUtilityLib._IMultiNUtilityEvents\0\0")]
    public partial class MultiNUtilityClass : IMultiNUtility, MultiNUtility, _IMultiNUtilityEvents_Event
    {
        /// <summary>
        /// Each extern method has no managed body: InternalCall with MethodCodeType.Runtime makes
        /// the runtime route the call to the wrapped COM object. The BStr attributes turn .NET
        /// strings into COM BSTRs on the way in and back into strings on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OpenFolderDialog([In, MarshalAs(UnmanagedType.BStr)] string title, [In, MarshalAs(UnmanagedType.BStr)] string rootDir);
        /// <summary>
        /// isOpenDlg is declared as int rather than bool, so the native side gets a 32-bit value.
        /// Its meaning is decided there, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OpenFileDialog([In] int isOpenDlg, [In, MarshalAs(UnmanagedType.BStr)] string ext, [In, MarshalAs(UnmanagedType.BStr)] string filter);
        /// <summary>
        /// FolderVal is passed unchanged as a 32-bit int, and the path comes back as a BSTR
        /// converted to a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSpecialFolderPath([In] int FolderVal);
        /// <summary>
        /// Returns a raw int status from the native side; nothing here interprets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
        public virtual extern int InitJoystick();
        /// <summary>
        /// Returns nothing, so any outcome of this call can only be observed through the joystick
        /// callbacks on the event interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18)]
        public virtual extern void ExInitJoystick();
        /// <summary>
        /// Frequency, Duration and Interval are passed as plain ints with no unit conversion on the
        /// managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)]
        public virtual extern void PlaySystemSound([In] int Frequency, [In] int Duration, [In] int Interval);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
        public virtual extern void StopSystemSound();
        /// <summary>
        /// The file content is returned as a single string; the path is sent as a BSTR exactly as
        /// given.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1b)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ReadXml([In, MarshalAs(UnmanagedType.BStr)] string path);
        /// <summary>
        /// DispIds in this class run in sequence from 20 (0x15 is 21, 0x1c is 28, and so on) up to
        /// 0x2b, which is 43. No member here uses 37.
        /// </summary>
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ReadLic([In, MarshalAs(UnmanagedType.BStr)] string path);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)]
        public virtual extern void WriteXml([In, MarshalAs(UnmanagedType.BStr)] string path, [In, MarshalAs(UnmanagedType.BStr)] string Content);
        /// <summary>
        /// Takes a name string and returns an int result code from the native side.
        /// </summary>
        [DispId(30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int StartAudioTransfer([In, MarshalAs(UnmanagedType.BStr)] string identName);
        [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StopAudioTransfer();
        /// <summary>
        /// Returns an int from the native side; the matching StopEventReceive returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        public virtual extern int StartEventReceive();
        [DispId(0x21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StopEventReceive();
        /// <summary>
        /// Both status calls return nothing, so any status data has to come back through another
        /// path.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetAllChannelStatus();
        [DispId(0x23), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetAllNVRStatus();
        /// <summary>
        /// All three arguments are sent as strings, so any structure inside msg is up to the
        /// receiver.
        /// </summary>
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SendEvent([In, MarshalAs(UnmanagedType.BStr)] string id, [In, MarshalAs(UnmanagedType.BStr)] string eventType, [In, MarshalAs(UnmanagedType.BStr)] string msg);
        [DispId(0x26), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetExportAVITimeZone([In] int sec);
        [DispId(0x27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string CreateFolder([In, MarshalAs(UnmanagedType.BStr)] string strFolderPath);
        /// <summary>
        /// The sixteen arguments are positional and must stay in this order and at these widths.
        /// BeginTime and EndTime are 32-bit unsigned, and split_size is 64-bit unsigned.
        /// bOSD_Watermark is an int flag, and the font colour is passed as a packed int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)]
        public virtual extern int ExportFile([In] uint BeginTime, [In] uint EndTime, [In] int cameraID, [In, MarshalAs(UnmanagedType.BStr)] string track, [In, MarshalAs(UnmanagedType.BStr)] string strSaveLoc, [In, MarshalAs(UnmanagedType.BStr)] string prefix, [In] ulong split_size, [In] int type, [In] int jpeg_quality, [In] int resize_type, [In] int bOSD_Watermark, [In, MarshalAs(UnmanagedType.BStr)] string strOSDText, [In, MarshalAs(UnmanagedType.BStr)] string strWatermarkFont, [In] int WatermarkFontSize, [In] int WatermarkFontColor, [In, MarshalAs(UnmanagedType.BStr)] string strWatermarkText);
        [DispId(0x29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StopExportFile();
        /// <summary>
        /// The string parameter has no explicit [In]; a string parameter still marshals in by
        /// default.
        /// </summary>
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UploadPack([MarshalAs(UnmanagedType.BStr)] string filename);
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StopUploadPack();
    }

    /// <summary>
    /// A dispatch-only source interface. The native object raises each event by invoking DispIds 1
    /// to 7 on a sink, and the class's ComSourceInterfaces attribute names this interface as that
    /// source.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport, Guid("B632E2CE-A829-4b83-A73B-D966C35AB024"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IMultiNUtilityEvents
    {
        /// <summary>
        /// With PreserveSig, the HRESULT of the callback is not turned into an exception.
        /// </summary>
        [PreserveSig, DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnPTZChanged([In, MarshalAs(UnmanagedType.BStr)] string Command, [In] int Speed, [In] int value);
        [PreserveSig, DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnJoystickReady([In] int buttons);
        [PreserveSig, DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnJoystickButtonClicked([In] int buttonId);
        /// <summary>
        /// All five values arrive as strings, including dateTime, so any parsing into numbers or
        /// dates falls to the handler.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnServerEventReceive([In, MarshalAs(UnmanagedType.BStr)] string nvrID, [In, MarshalAs(UnmanagedType.BStr)] string cameraID, [In, MarshalAs(UnmanagedType.BStr)] string dateTime, [In, MarshalAs(UnmanagedType.BStr)] string eventType, [In, MarshalAs(UnmanagedType.BStr)] string msg);
        [PreserveSig, DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnAudioOutStatus([In, MarshalAs(UnmanagedType.BStr)] string status);
        /// <summary>
        /// Progress and status are raw ints; what each value means is defined by the native sender.
        /// </summary>
        [PreserveSig, DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnExportStatus([In] int progress, [In] int status);
        [PreserveSig, DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnUploadProgress([In] int progress);
    }

    /// <summary>
    /// The handler delegates are hidden from COM and mirror the event interface one to one.
    /// Changing a parameter here without matching the interface method breaks the event binding.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnAudioOutStatusEventHandler([In, MarshalAs(UnmanagedType.BStr)] string status);

    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnExportStatusEventHandler([In] int progress, [In] int status);

    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler([In] int buttonId);

    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnJoystickReadyEventHandler([In] int buttons);

    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnPTZChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string Command, [In] int Speed, [In] int value);

    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnServerEventReceiveEventHandler([In, MarshalAs(UnmanagedType.BStr)] string nvrID, [In, MarshalAs(UnmanagedType.BStr)] string cameraID, [In, MarshalAs(UnmanagedType.BStr)] string dateTime, [In, MarshalAs(UnmanagedType.BStr)] string eventType, [In, MarshalAs(UnmanagedType.BStr)] string msg);

    /// <summary>
    /// A single int progress value, with the same shape as OnUploadProgress on the event interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IMultiNUtilityEvents_OnUploadProgressEventHandler([In] int progress);
}
