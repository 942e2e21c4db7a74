/*
 * Wraps a COM ActiveX viewer control as a Windows Forms AxHost so a form can host it, call it and
 * receive its events. AxHost creates the native control from the CLSID given to the constructor
 * and calls AttachInterfaces, which casts the created object to MultiNViewerLib.IMultiNViewer and
 * keeps it in ocx. It also calls CreateSink, which hands ocx to a ConnectionPointCookie and so
 * depends on AttachInterfaces having set it. Every public method and property accessor passes its
 * arguments unchanged to ocx and throws AxHost.InvalidActiveXStateException while ocx is null.
 * DetachSink disconnects the event connection when the control is torn down.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AxMultiNViewerLib
{
	/// <summary>
	/// Names the same COM class as the string given to the base constructor, so the two GUIDs must
	/// be changed together.
	/// </summary>
	[System.Windows.Forms.AxHost.ClsidAttribute("{69e04a64-7552-471c-a8a8-93d0889c3de0}")]
	[DesignTimeVisible(true)]
	public  class AxMultiNvrCtrl : AxHost
	{
		/// <summary>
		/// Typed view of the live control; null until AttachInterfaces casts it successfully, and
		/// every member below checks it before use.
		/// </summary>
		private MultiNViewerLib.IMultiNViewer ocx;
		/// <summary>
		/// Held in a field so the sink object handed to ConnectionPointCookie stays referenced by
		/// this wrapper for as long as the connection exists.
		/// </summary>
		private AxMultiNvrCtrlEventMulticaster eventMulticaster;
		/// <summary>
		/// Result of connecting the sink in CreateSink; DetachSink uses it to disconnect, and it
		/// stays null if connecting failed.
		/// </summary>
		private ConnectionPointCookie cookie;
		//Methods.
		
		public AxMultiNvrCtrl() : base("69E04A64-7552-471C-A8A8-93D0889C3DE0")
		{
		}
		
		/// <summary>
		/// The int is passed as is; the wrapper does not compare it with what GetNumberOfMonitors
		/// reports.
		/// </summary>
		public virtual void EnableFullScreenEx(int nUseSecondMonitor)
		{
			// Same guard as every member below: calling before the control exists, or after a
			// failed cast in AttachInterfaces, raises InvalidActiveXStateException naming the
			// member and MethodInvoke instead of a NullReferenceException.
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableFullScreenEx", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableFullScreenEx(nUseSecondMonitor);
			}
		}
		
		/// <summary>
		/// Forwarded without consulting IsFullScreen first, so the call reaches the control
		/// whatever its current state.
		/// </summary>
		public virtual void CloseFullScreenWindow()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CloseFullScreenWindow", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.CloseFullScreenWindow();
			}
		}
		
		/// <summary>
		/// Returns the count exactly as the control reports it; nothing is cached, so each call
		/// asks the control again.
		/// </summary>
		public virtual int GetNumberOfMonitors()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetNumberOfMonitors", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				return  ocx.GetNumberOfMonitors();
			}
		}
		
		/// <summary>
		/// Colour arrives as three separate ints and bold as a short, and none is clamped: a red
		/// value of 300 reaches the control as 300.
		/// </summary>
		public virtual void SetTextOut(int id, int nX, int nY, string szText, string szFontName, short nBold, int nFontWidth, int nFontHeight, int nFontR, int nFontG, int nFontB)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetTextOut", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetTextOut(id, nX, nY, szText, szFontName, nBold, nFontWidth, nFontHeight, nFontR, nFontG, nFontB);
			}
		}
		
		/// <summary>
		/// The file name and both int flags are forwarded unchanged; no path or format check
		/// happens on this side.
		/// </summary>
		public virtual void SnapShot(int iFormat, string fileName, int reduplicateTitleBarText, int reduplicateSettextoutText)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SnapShot", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SnapShot(iFormat, fileName, reduplicateTitleBarText, reduplicateSettextoutText);
			}
		}
		
		public virtual void SetPlayMode(int isPlay)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetPlayMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetPlayMode(isPlay);
			}
		}
		
		/// <summary>
		/// Takes the timestamp as UInt64, while Goto2 below takes it as a string; both pass mode
		/// through untouched.
		/// </summary>
		public virtual void Goto(System.UInt64 timestamp, int mode)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Goto", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.Goto(timestamp, mode);
			}
		}
		
		/// <summary>
		/// The int is passed unchanged; nothing here limits it to 0 or 1.
		/// </summary>
		public virtual void SetDecodeI(int bValue)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetDecodeI", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetDecodeI(bValue);
			}
		}
		
		/// <summary>
		/// Forms a pair with DisableMousePTZ; the wrapper keeps no flag of its own, so repeated
		/// calls all reach the control.
		/// </summary>
		public virtual void EnableMousePTZ()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableMousePTZ", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableMousePTZ();
			}
		}
		
		public virtual void DisableMousePTZ()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DisableMousePTZ", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.DisableMousePTZ();
			}
		}
		
		/// <summary>
		/// The command string goes to the control verbatim, null included, with no parsing here.
		/// </summary>
		public virtual void SendPTZCommand(string cmd)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SendPTZCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SendPTZCommand(cmd);
			}
		}
		
		/// <summary>
		/// No conversion happens here: a value of 3600 arrives at the control as 3600.
		/// </summary>
		public virtual void SetDisplayTimeZone(int sec)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetDisplayTimeZone", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetDisplayTimeZone(sec);
			}
		}
		
		/// <summary>
		/// Returns the control's int as is; the wrapper maps it to no enum.
		/// </summary>
		public virtual int GetPTZMode()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetPTZMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				return  ocx.GetPTZMode();
			}
		}
		
		/// <summary>
		/// Returns an int rather than a bool, so callers compare the result themselves.
		/// </summary>
		public virtual int IsFullScreen()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("IsFullScreen", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				return  ocx.IsFullScreen();
			}
		}
		
		public virtual void DisplayTitleBar(int bDisplay)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DisplayTitleBar", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.DisplayTitleBar(bDisplay);
			}
		}
		
		/// <summary>
		/// Forwards the int unchanged; this wrapper keeps no record of whether detection is on.
		/// </summary>
		public virtual void EnableMotionDetection(int bEnable)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableMotionDetection", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableMotionDetection(bEnable);
			}
		}
		
		/// <summary>
		/// Paired by name with SetupMotionEnd, but the wrapper enforces no order between the two
		/// calls.
		/// </summary>
		public virtual void SetupMotionStart()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetupMotionStart", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetupMotionStart();
			}
		}
		
		/// <summary>
		/// Returns whatever string the control produces, null included, without inspecting it.
		/// </summary>
		public virtual string SetupMotionEnd()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetupMotionEnd", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				return  ocx.SetupMotionEnd();
			}
		}
		
		public virtual int GetFPS()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetFPS", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				return  ocx.GetFPS();
			}
		}
		
		/// <summary>
		/// String form of Goto; the text is not parsed or validated before it is forwarded.
		/// </summary>
		public virtual void Goto2(string timestamp, int mode)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Goto2", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.Goto2(timestamp, mode);
			}
		}
		
		public virtual void EnableRegion(int bEnable)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableRegion", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableRegion(bEnable);
			}
		}
		
		/// <summary>
		/// Like the motion pair above, SetupRegionStart and SetupRegionEnd are forwarded
		/// independently with no order check here.
		/// </summary>
		public virtual void SetupRegionStart()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetupRegionStart", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetupRegionStart();
			}
		}
		
		public virtual string SetupRegionEnd()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetupRegionEnd", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				return  ocx.SetupRegionEnd();
			}
		}
		
		public virtual void AddRegion()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AddRegion", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.AddRegion();
			}
		}
		
		/// <summary>
		/// The regions string is handed over verbatim; its format is checked only by the control,
		/// if at all.
		/// </summary>
		public virtual void SetRegions(string regions)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetRegions", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetRegions(regions);
			}
		}
		
		public virtual void SetImmerVisionCameraDewarped(int bDewarped, string type, int mountType)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetImmerVisionCameraDewarped", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetImmerVisionCameraDewarped(bDewarped, type, mountType);
			}
		}
		
		public virtual void SetCpuThreshold(int threshold)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetCpuThreshold", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetCpuThreshold(threshold);
			}
		}
		
		public virtual void AdjustBrightness(int val)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AdjustBrightness", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.AdjustBrightness(val);
			}
		}
		
		/// <summary>
		/// Colours are uint values forwarded bit for bit; no conversion from System.Drawing.Color
		/// is done here.
		/// </summary>
		public virtual void SetTitleBarFormat(uint non_active_bk_color, uint active_bk_color, uint text_color, string font_name, int font_size)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetTitleBarFormat", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetTitleBarFormat(non_active_bk_color, active_bk_color, text_color, font_name, font_size);
			}
		}
		
		public virtual void SetControlActive(int nActive)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetControlActive", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetControlActive(nActive);
			}
		}
		
		public virtual void EnableFullScreen()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableFullScreen", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableFullScreen();
			}
		}
		
		public virtual void EnableMouseDigitalPTZ()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableMouseDigitalPTZ", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableMouseDigitalPTZ();
			}
		}
		
		public virtual void DisableMouseDigitalPTZ()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DisableMouseDigitalPTZ", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.DisableMouseDigitalPTZ();
			}
		}
		
		public virtual void EnableMouseMoveEvent(int nEnable)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnableMouseMoveEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.EnableMouseMoveEvent(nEnable);
			}
		}
		
		/// <summary>
		/// Takes no arguments and only forwards; nothing here reads or checks the Server properties
		/// below before the call.
		/// </summary>
		public virtual void Connect()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Connect", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.Connect();
			}
		}
		
		/// <summary>
		/// Forwarded without checking whether Connect was called first.
		/// </summary>
		public virtual void Disconnect()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Disconnect", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.Disconnect();
			}
		}
		
		/// <summary>
		/// The format string is passed verbatim and not validated on this side.
		/// </summary>
		public virtual void SetDateTimeLayout(string format)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetDateTimeLayout", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else
			{
				ocx.SetDateTimeLayout(format);
			}
		}
		
		//Properties.
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(1)]  
		public virtual string ServerIp
		{
			// Getter and setter each run the same null guard, reporting PropertyGet or PropertySet
			// so the exception shows which direction failed.
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerIp", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ServerIp;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerIp", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ServerIp = value;
				}
			}
		}
		
		/// <summary>
		/// Hidden keeps the Windows Forms designer from writing this value into generated code, so
		/// it is set only at run time on the live control; DispId gives its COM dispatch number.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(2)]  
		public virtual string ServerUsername
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerUsername", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ServerUsername;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerUsername", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ServerUsername = value;
				}
			}
		}
		
		/// <summary>
		/// The value goes to and from the control as an ordinary string; this wrapper keeps no copy
		/// of it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(3)]  
		public virtual string ServerPassword
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerPassword", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ServerPassword;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerPassword", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ServerPassword = value;
				}
			}
		}
		
		/// <summary>
		/// No range check: a value such as 70000 is forwarded unchanged.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(4)]  
		public virtual int ServerPort
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerPort", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ServerPort;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerPort", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ServerPort = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(5)]  
		public virtual string ServerUri
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerUri", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ServerUri;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerUri", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ServerUri = value;
				}
			}
		}
		
		/// <summary>
		/// An int rather than a bool; any value the caller sets is forwarded.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(6)]  
		public virtual int Mute
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Mute", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.Mute;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Mute", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.Mute = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(7)]  
		public virtual string Caption
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.Caption;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.Caption = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(8)]  
		public virtual int StretchToFit
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("StretchToFit", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.StretchToFit;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("StretchToFit", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.StretchToFit = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(9)]  
		public virtual int AutoReconnect
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AutoReconnect", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.AutoReconnect;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AutoReconnect", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.AutoReconnect = value;
				}
			}
		}
		
		/// <summary>
		/// Has a setter as well as a getter, and both forward straight to the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(10)]  
		public virtual string ConnectionStatus
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ConnectionStatus", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ConnectionStatus;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ConnectionStatus", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ConnectionStatus = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(11)]  
		public virtual string TimeCode
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TimeCode", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.TimeCode;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TimeCode", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.TimeCode = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(12)]  
		public virtual string Version
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.Version;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.Version = value;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(13)]  
		public virtual int ShowControl
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ShowControl", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ShowControl;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ShowControl", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ShowControl = value;
				}
			}
		}
		
		/// <summary>
		/// Int property forwarded both ways with no check that it is 0 or 1.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		[DispId(14)]  
		public virtual int ServerSSL
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerSSL", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				else
				{
					return  ocx.ServerSSL;
				}
			}
			
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ServerSSL", AxHost.ActiveXInvokeKind.PropertySet);
				}
				else
				{
					ocx.ServerSSL = value;
				}
			}
		}
		
		// Events.
		
		public event _IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler OnMouseKeyDoubleClick;
		/// <summary>
		/// Each event stays empty until a caller subscribes; the matching Raise method below checks
		/// for null before invoking.
		/// </summary>
		public event _IMultiNViewerEvents_OnMouseKeyDownEventHandler OnMouseKeyDown;
		public event _IMultiNViewerEvents_OnMouseKeyUpEventHandler OnMouseKeyUp;
		public event _IMultiNViewerEvents_OnMouseMoveNotifyEventHandler OnMouseMoveNotify;
		public event _IMultiNViewerEvents_MouseMoveEventHandler MouseMoveEvent;
		public event _IMultiNViewerEvents_OnConnectEventHandler OnConnect;
		/// <summary>
		/// These four use plain EventHandler, so subscribers get only EventArgs and no data from
		/// the control.
		/// </summary>
		public event EventHandler OnPlay;
		public event EventHandler OnDisconnect;
		public event EventHandler OnNetworkLoss;
		public event _IMultiNViewerEvents_OnConnectionRecoveryEventHandler OnConnectionRecovery;
		public event _IMultiNViewerEvents_OnTimeCodeEventHandler OnTimeCode;
		public event EventHandler OnCloseFullScreen;
		public event _IMultiNViewerEvents_OnUpdateBitrateEventHandler OnUpdateBitrate;

		//Add sink and attach events
		protected override void CreateSink()
		{
			// Builds the multicaster around this wrapper and connects it to ocx for
			// _IMultiNViewerEvents. Any exception is caught and discarded, so a failed connection
			// leaves cookie unset and no control events reach the events above, with no error
			// raised here.
			try
			{
				eventMulticaster = new AxMultiNvrCtrlEventMulticaster(this);
				cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(MultiNViewerLib._IMultiNViewerEvents));
			}
			catch(System.Exception ex) {}
		}

		//Detach events
		protected override void DetachSink()
		{
			// Releases the connection made in CreateSink; if that failed, cookie is null and the
			// resulting NullReferenceException is swallowed by the empty catch.
			try
			{
				cookie.Disconnect();
			}
			catch(System.Exception ex) {}
		}

		//Attach interface
		protected override void AttachInterfaces()
		{
			// GetOcx returns the underlying COM object. If it does not implement IMultiNViewer,
			// the cast throws InvalidCastException, which is swallowed and leaves ocx null, so
			// later member calls throw InvalidActiveXStateException.
			try
			{
				ocx = (MultiNViewerLib.IMultiNViewer)GetOcx();
			}
			catch(System.Exception ex) {}
		}


		/// <summary>
		/// Passes sender and argument object on unchanged; with no subscribers the notification is
		/// dropped silently.
		/// </summary>
		internal void RaiseOnOnMouseKeyDoubleClick(object sender, _IMultiNViewerEvents_OnMouseKeyDoubleClickEvent e)
		{
			if (OnMouseKeyDoubleClick != null)
				OnMouseKeyDoubleClick(sender, e); 
		}

		internal void RaiseOnOnMouseKeyDown(object sender, _IMultiNViewerEvents_OnMouseKeyDownEvent e)
		{
			if (OnMouseKeyDown != null)
				OnMouseKeyDown(sender, e); 
		}

		internal void RaiseOnOnMouseKeyUp(object sender, _IMultiNViewerEvents_OnMouseKeyUpEvent e)
		{
			if (OnMouseKeyUp != null)
				OnMouseKeyUp(sender, e); 
		}

		internal void RaiseOnOnMouseMoveNotify(object sender, _IMultiNViewerEvents_OnMouseMoveNotifyEvent e)
		{
			if (OnMouseMoveNotify != null)
				OnMouseMoveNotify(sender, e); 
		}

		/// <summary>
		/// Serves MouseMoveEvent, which is separate from OnMouseMoveNotify, and each has its own
		/// Raise method and subscriber list.
		/// </summary>
		internal void RaiseOnMouseMoveEvent(object sender, _IMultiNViewerEvents_MouseMoveEvent e)
		{
			if (MouseMoveEvent != null)
				MouseMoveEvent(sender, e); 
		}

		/// <summary>
		/// Raises OnConnect with the typed argument object as received, without reading or altering
		/// it.
		/// </summary>
		internal void RaiseOnOnConnect(object sender, _IMultiNViewerEvents_OnConnectEvent e)
		{
			if (OnConnect != null)
				OnConnect(sender, e); 
		}

		/// <summary>
		/// Raises OnPlay with the given EventArgs; there is no payload to forward.
		/// </summary>
		internal void RaiseOnOnPlay(object sender, EventArgs e)
		{
			if (OnPlay != null)
				OnPlay(sender, e); 
		}

		internal void RaiseOnOnDisconnect(object sender, EventArgs e)
		{
			if (OnDisconnect != null)
				OnDisconnect(sender, e); 
		}

		internal void RaiseOnOnNetworkLoss(object sender, EventArgs e)
		{
			if (OnNetworkLoss != null)
				OnNetworkLoss(sender, e); 
		}

		/// <summary>
		/// Forwards the recovery argument object as received; dropped if no one subscribed.
		/// </summary>
		internal void RaiseOnOnConnectionRecovery(object sender, _IMultiNViewerEvents_OnConnectionRecoveryEvent e)
		{
			if (OnConnectionRecovery != null)
				OnConnectionRecovery(sender, e); 
		}

		/// <summary>
		/// Passes the time code argument object through untouched; the TimeCode property above is
		/// read separately.
		/// </summary>
		internal void RaiseOnOnTimeCode(object sender, _IMultiNViewerEvents_OnTimeCodeEvent e)
		{
			if (OnTimeCode != null)
				OnTimeCode(sender, e); 
		}

		internal void RaiseOnOnCloseFullScreen(object sender, EventArgs e)
		{
			if (OnCloseFullScreen != null)
				OnCloseFullScreen(sender, e); 
		}

		/// <summary>
		/// Last of the Raise methods: forwards the bitrate argument object unchanged, and does
		/// nothing when OnUpdateBitrate has no subscribers.
		/// </summary>
		internal void RaiseOnOnUpdateBitrate(object sender, _IMultiNViewerEvents_OnUpdateBitrateEvent e)
		{
			if (OnUpdateBitrate != null)
				OnUpdateBitrate(sender, e); 
		}
	}
}
