/*
 * Declares a dual COM interface, identified by its GUID, through which managed code calls a native
 * object. No method has a managed body: the runtime forwards each call through COM interop,
 * marshalling strings as BSTRs. Callers reach it through the MultiNUtility coclass interface, and
 * the native object's callbacks arrive on the separate events interface that the sink helper
 * implements. Because the interface is imported and dual, its vtable slots follow declaration
 * order, so members must not be reordered or inserted.
 */
namespace MultiNUtilityLib
{
    // Summary:
    //     Interface IMultiNUtility
    [System.Runtime.InteropServices.Guid("9D0AAD39-DC65-4432-8275-C8487CA2EAC9")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IMultiNUtility
    {
        /// <summary>
        /// DispId 20 is the number late-bound IDispatch callers use; both strings go in as BSTRs,
        /// and the returned BSTR is copied into a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(20)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string OpenFolderDialog([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string title, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string rootDir);

        /// <summary>
        /// isOpenDlg is a plain int rather than a bool, so the meaning of each value lies with the
        /// native object; ext and filter travel as BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string OpenFileDialog([System.Runtime.InteropServices.In()] int isOpenDlg, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ext, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filter);

        /// <summary>
        /// The folder is chosen by an int passed through unchanged; nothing on the managed side
        /// checks it against any enumeration.
        /// </summary>
        [System.Runtime.InteropServices.DispId(22)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string GetSpecialFolderPath([System.Runtime.InteropServices.In()] int FolderVal);

        /// <summary>
        /// Without PreserveSig the int is the method's retval, and a failing HRESULT from the
        /// native object surfaces as a COMException, not as a return value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int InitJoystick();

        /// <summary>
        /// Returns nothing to managed code, yet a failing HRESULT still reaches the caller as an
        /// exception.
        /// </summary>
        [System.Runtime.InteropServices.DispId(24)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ExInitJoystick();

        /// <summary>
        /// The three ints are passed by value as given; no range check happens here, so any limits
        /// are the native object's.
        /// </summary>
        [System.Runtime.InteropServices.DispId(25)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PlaySystemSound([System.Runtime.InteropServices.In()] int Frequency, [System.Runtime.InteropServices.In()] int Duration, [System.Runtime.InteropServices.In()] int Interval);

        /// <summary>
        /// The dispatch id must keep matching the native type library, or late-bound callers reach
        /// a different method.
        /// </summary>
        [System.Runtime.InteropServices.DispId(26)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopSystemSound();

        /// <summary>
        /// The path goes in as an input-only BSTR, and the result comes back as a BSTR that the
        /// marshaller copies into a managed string and frees.
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string ReadXml([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path);

        /// <summary>
        /// Same shape as ReadXml, one BSTR in and one BSTR out, under its own dispatch id.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string ReadLic([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path);

        /// <summary>
        /// Both arguments are input-only BSTRs and nothing is returned, so a failure shows only as
        /// an exception raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void WriteXml([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Content);

        /// <summary>
        /// identName goes in as a BSTR; the int result is the retval, because a failing HRESULT
        /// becomes an exception before any value could be returned.
        /// </summary>
        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int StartAudioTransfer([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string identName);

        [System.Runtime.InteropServices.DispId(31)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopAudioTransfer();

        /// <summary>
        /// Like StartAudioTransfer, the int is the retval and failures arrive as exceptions, not as
        /// special return values.
        /// </summary>
        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int StartEventReceive();

        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopEventReceive();

        /// <summary>
        /// Void and without arguments, so this call gives its caller no data directly.
        /// </summary>
        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GetAllChannelStatus();

        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void GetAllNVRStatus();

        /// <summary>
        /// id, eventType and msg are three input BSTRs passed as given, with no format imposed on
        /// this side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SendEvent([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string eventType, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);

        /// <summary>
        /// Takes seconds as an int, the same unit ServerSetting.TimeZone holds, so an offset west
        /// of UTC can be negative.
        /// </summary>
        [System.Runtime.InteropServices.DispId(38)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetExportAVITimeZone([System.Runtime.InteropServices.In()] int sec);

        /// <summary>
        /// The folder path goes in as a BSTR and a BSTR comes back, copied into a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(39)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        string CreateFolder([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFolderPath);

        /// <summary>
        /// Sixteen inputs in this exact order: the begin and end times as 32-bit uints, split_size
        /// as a 64-bit ulong, seven ints for camera, type, quality, resize, the OSD flag, font size
        /// and colour, and six BSTR strings; the int result is the retval, and changing any type or
        /// position breaks the native signature.
        /// </summary>
        [System.Runtime.InteropServices.DispId(40)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int ExportFile([System.Runtime.InteropServices.In()] uint BeginTime, [System.Runtime.InteropServices.In()] uint EndTime, [System.Runtime.InteropServices.In()] int cameraID, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string track, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSaveLoc, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string prefix, [System.Runtime.InteropServices.In()] ulong split_size, [System.Runtime.InteropServices.In()] int type, [System.Runtime.InteropServices.In()] int jpeg_quality, [System.Runtime.InteropServices.In()] int resize_type, [System.Runtime.InteropServices.In()] int bOSD_Watermark, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOSDText, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strWatermarkFont, [System.Runtime.InteropServices.In()] int WatermarkFontSize, [System.Runtime.InteropServices.In()] int WatermarkFontColor, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strWatermarkText);

        [System.Runtime.InteropServices.DispId(41)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopExportFile();

        /// <summary>
        /// filename has no explicit In attribute, but a by-value string is marshalled in only by
        /// default, so it behaves like the other BSTR inputs.
        /// </summary>
        [System.Runtime.InteropServices.DispId(42)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void UploadPack([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filename);

        [System.Runtime.InteropServices.DispId(43)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void StopUploadPack();
    }
}
