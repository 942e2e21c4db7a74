/*
 * Wraps a native video viewer control as a Windows Forms user control that plays live or recorded
 * camera video and reports its state through the IViewer contract. A caller sets App, Server and
 * Camera, then calls Play, GoTo or Playback. Each of these sets PlayMode and either seeks on an
 * open connection or calls Connect, which builds the server URI from the mode and the camera's
 * layout. Events from the native control update three flags (connecting, reconnecting,
 * disconnecting) that NetworkStatus reads before the control's own status. Reconnect and
 * full-screen switching park one-shot handlers on the control's disconnect event, so playback
 * resumes in the same mode once the old stream has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Security.Permissions;
using Constant;
using Interface;

namespace MelviVel
{
    /// <summary>
    /// Hosts the native viewer in _control and a small record-status label. Most members forward to
    /// _control and do nothing when it is null.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [ComVisibleAttribute(true)]
    public class VideoPlayer : UserControl, IViewer
    {
        #region public event

        ///<summary>fullscreen event handler</summary>
        public event EventHandler OnFullScreen;

        ///<summary>close full screen window event handler</summary>
        public event EventHandler<EventArgs<string>> OnCloseFullScreen;

        ///<summary>network status event handler</summary>
        public event EventHandler OnNetworkStatusChange;

        ///<summary>network status raiser</summary>
        protected void RaiseNetworkStatusChange()
        {
            // Carries no payload; handlers read NetworkStatus to get the state after the change.
            if (OnNetworkStatusChange != null)
                OnNetworkStatusChange(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Carries the control's connectSuccessful value; ControlOnConnect treats 1 as success and
        /// any other value as a failed attempt.
        /// </summary>
        public event EventHandler<EventArgs<int>> OnConnect;

        ///<summary>connect event raiser</summary>
        protected void RaiseConnect(int value)
        {
            if (OnConnect != null)
                OnConnect(this, new EventArgs<int>(value));
        }

        /// <summary>
        /// Raised by ControlOnPlay with the value 0 once the control reports playback.
        /// </summary>
        public event EventHandler<EventArgs<int>> OnPlay;

        ///<summary>play event raiser</summary>
        protected void RaisePlay(int value)
        {
            if (OnPlay != null)
                OnPlay(this, new EventArgs<int>(value));
        }

        /// <summary>
        /// Raised by ControlOnDisconnect with 0 after all connection flags have been cleared.
        /// </summary>
        public event EventHandler<EventArgs<int>> OnDisconnect;

        ///<summary>disconnect event raiser</summary>
        protected void RaiseDisconnect(int value)
        {
            if (OnDisconnect != null)
                OnDisconnect(this, new EventArgs<int>(value));
        }

        public event EventHandler<EventArgs<string>> OnFrameTimecodeUpdate;

        /// <summary>
        /// Forwards the control's k_rate value unchanged from ControlOnUpdateBitrate.
        /// </summary>
        public event EventHandler<EventArgs<int>> OnBitrateUpdate;

        ///<summary>mouse event handler</summary>
        public event EventHandler<EventArgs<int, int, int>> OnMouseKeyDown;

        ///<summary>mouse event raiser</summary>
        protected void RaiseMouseKeyDown(int x, int y, int btn)
        {
            // Button values pass through from the native control without being translated.
            if (OnMouseKeyDown != null)
                OnMouseKeyDown(this, new EventArgs<int, int, int>(x, y, btn));
        }

        #endregion

        #region IViewer implementation

        ///<summary>control bring to front</summary>
        void IViewer.BringToFront()
        {
            // The explicit IViewer members forward to this UserControl's own members, so the
            // contract and the form agree on position, size, parent and visibility.
            BringToFront();
        }

        ///<summary>display size</summary>
        Size IViewer.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        ///<summary>control parent container</summary>
        Control IViewer.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value;
            }
        }

        ///<summary>visible</summary>
        bool IViewer.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        #endregion

        #region member variables

        /// <summary>
        /// The two layout fields are set only by the Camera setter and decide which playback URI
        /// Connect builds.
        /// </summary>
        string _layoutGuid;
        IDeviceLayout _deviceLayout;
        ISubLayout _subLayout;

        /// <summary>active</summary>
        bool _active = false;

        /// <summary>current Camera object</summary>
        ICamera _camera;

        /// <summary>is under dewarp mode</summary>
        bool _isDewarp = false;

        /// <summary>ptz mode</summary>
        protected PTZMode _ptzMode = PTZMode.PTZModeNone;

        /// <summary>BrightnessValue</summary>
        int _adjustBrightness = 0;

        /// <summary>time zone time offset</summary>
        protected int _timezone = 0;

        /// <summary>video player attribute</summary>
        bool _displayTitleBar = false;

        /// <summary>is connecting</summary>
        protected bool _isConnecting = false;

        /// <summary>is reconnecting</summary>
        bool _isReconnecting = false;

        /// <summary>is disconnecting</summary>
        protected bool _isDisconnecting = false;

        /// <summary>
        /// Last timecode string pushed by the control's OnTimeCode event; passed to
        /// OnCloseFullScreen handlers when full screen closes.
        /// </summary>
        string _timecode;

        /// <summary>previous full screen stream id</summary>
        ushort _previousFullScreenStreamId;

        /// <summary>timecode</summary>
        ulong _playbackTimecode;

        /// <summary>
        /// A 15x15 indicator in the top-left corner showing the record or no-record image; it is
        /// visible only while the title bar is on and a camera is set.
        /// </summary>
        System.Windows.Forms.Label recordStatusLabel;

        public AxMultiNViewerLib.AxMultiNvrCtrl _control;

        System.ComponentModel.IContainer components = null;

        #endregion

        #region constructor and destructor

        /// <summary>
        /// Set by SendPTZCommand to the last command passed in, whether or not the control accepted
        /// it.
        /// </summary>
        string _previousCmd = null;

        ///<summary>Constructor</summary>
        public VideoPlayer()
        {
            // InitializeComponent must run first because it creates _control, which the next line
            // changes.
            InitializeComponent();

            // Anchoring the inner control to all four edges makes it resize with this control;
            // Dock None leaves placement to the parent container.
            _control.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Dock = DockStyle.None;

            // Starting in mode None makes Connect return at once until Play, GoTo or Playback
            // chooses a mode.
            PlayMode = PlayMode.MediaPlayModeNone;
        }

        #endregion

        #region override methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Connection settings are written straight into the native control; with no control, the
        /// writes are ignored.
        /// </summary>
        public ushort Port { set { if (_control != null) _control.ServerPort = value; } }

        /// <summary>
        /// Returns an empty string when there is no control. Connect treats an empty Host as a sign
        /// to load all credentials from App.Credential.
        /// </summary>
        public string Host { get { return _control != null ? _control.ServerIp : ""; } set { if (_control != null) _control.ServerIp = value; } }

        public string UserName { set { if (_control != null) _control.ServerUsername = value; } }

        public string UserPwd { set { if (_control != null) _control.ServerPassword = value; } }

        IApp _app;
        public IApp App { get { return _app; } set { _app = value; } }

        IServer _server;
        public IServer Server { get { return _server; } set { _server = value; } }

        /// <summary>
        /// Reads _control directly, so this throws when no control exists.
        /// </summary>
        public string Version { get { return _control.Version; } }

        public string ComponentName { get { return "Viewer"; } }

        /// <summary>
        /// The setter caches the camera as a device layout or a sub layout, or neither, so Connect
        /// can choose the playback URI form without casting again.
        /// </summary>
        public virtual ICamera Camera
        {
            get
            {
                return _camera;
            }
            set
            {
                _camera = value;
                if (_camera is IDeviceLayout)
                    _deviceLayout = _camera as IDeviceLayout;
                else
                    _deviceLayout = null;

                if (_camera is ISubLayout)
                    _subLayout = _camera as ISubLayout;
                else
                    _subLayout = null;
            }
        }

        /// <summary>
        /// The getter lets the control's live mode win: 1 maps to Digital and 2 to Mechanical. Any
        /// other value returns the stored _ptzMode, such as Motion or None.
        /// </summary>
        public PTZMode PtzMode
        {
            get
            {
                if (_control == null)
                    return PTZMode.PTZModeNone;

                switch (_control.GetPTZMode())
                {
                    case 1:
                        return PTZMode.PTZModeDigital;
                    case 2:
                        return PTZMode.PTZModeMechanical;
                    default:
                        return _ptzMode;
                }
            }
            set
            {
                // Asking for the mode the control already reports does nothing, so repeated writes
                // do not toggle the mouse PTZ settings.
                int current = _control.GetPTZMode();
                if ((value == PTZMode.PTZModeDigital && current == 1) ||
                    (value == PTZMode.PTZModeMechanical && current == 2))
                    return;

                switch (value)
                {
                    case PTZMode.PTZModeDigital:
                        if (_control.GetPTZMode() == 1)
                            return;
                        break;

                    case PTZMode.PTZModeMechanical:
                        if (_control.GetPTZMode() == 2)
                            return;
                        break;
                }

                // With no camera the request is dropped and _ptzMode is left unchanged.
                if (Camera == null)
                    return;

                // Mouse PTZ is switched only in the Streaming, Connected or Idle states. In any
                // other state only _ptzMode is stored, and ControlOnPlay applies it once video
                // plays.
                if (_control != null && (NetworkStatus == NetworkStatus.Streaming || NetworkStatus == NetworkStatus.Connected || NetworkStatus == NetworkStatus.Idle))
                {
                    switch (value)
                    {
                        // Each branch turns one mouse PTZ kind off before turning the other on, so
                        // only one is ever active.
                        case PTZMode.PTZModeDigital:
                            Constant.Log.Write(Camera.ToString() + " DisableMousePTZ", true, "log.txt");
                            _control.DisableMousePTZ();
                            _control.EnableMouseDigitalPTZ();
                            break;
                        case PTZMode.PTZModeMechanical:
                            // Mechanical PTZ is enabled only when the camera model supports it;
                            // otherwise both control settings stay as they were, though _ptzMode
                            // still records Mechanical.
                            if (Camera.Model != null && Camera.Model.IsSupportPTZ)
                            {
                                Constant.Log.Write(Camera.ToString() + " EnableMousePTZ", true, "log.txt");
                                _control.DisableMouseDigitalPTZ();
                                _control.EnableMousePTZ();
                            }
                            break;
                        // None, Motion and any other value disable both kinds of mouse PTZ.
                        default:
                            Constant.Log.Write(Camera.ToString() + " DisableMousePTZ", true, "log.txt");
                            _control.DisableMousePTZ();
                            _control.DisableMouseDigitalPTZ();
                            break;
                    }
                }
                _ptzMode = value;
            }
        }

        /// <summary>
        /// Errors from the control are swallowed, so a failed command still becomes _previousCmd.
        /// </summary>
        public void SendPTZCommand(string cmd)
        {
            Console.WriteLine(cmd);
            try
            {
                _control.SendPTZCommand(cmd);
            }
            catch (Exception)
            {
            }
            _previousCmd = cmd;
        }

        public PlayMode PlayMode { get; set; }

        /// <summary>
        /// The control takes 1 for active and 0 for inactive; without a control the value is not
        /// stored at all.
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (_control != null)
                {
                    _active = value;
                    _control.SetControlActive(_active ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// The control holds the flag as 1 or 0; the getter returns false when there is no control.
        /// </summary>
        public bool StretchToFit { get { return _control != null && _control.StretchToFit == 1; } set { if (_control != null) _control.StretchToFit = value ? 1 : 0; } }

        ///<summary>is under dewarp</summary>
        public bool Dewarp
        {
            get
            {
                return _isDewarp;
            }
            // The flag is reset to false first, so it stays false when there is no control or the
            // camera profile has no dewarp type. In the no-type case the control is told to turn
            // dewarping off.
            set
            {
                _isDewarp = false;
                if (_control == null)
                    return;

                if (_camera != null && _camera.Profile != null && !string.IsNullOrEmpty(_camera.Profile.DewarpType))
                {
                    _isDewarp = value;
                    _control.SetImmerVisionCameraDewarped(value ? 1 : 0, _camera.Profile.DewarpType, 0);
                }
                else
                    _control.SetImmerVisionCameraDewarped(0, "", 0);
            }
        }

        /// <summary>
        /// Local flags take precedence over the control's status string. For example, after Connect
        /// sets _isConnecting, this reports Connecting even if the control still says IDLE. Unknown
        /// strings and any exception both yield Idle.
        /// </summary>
        public virtual NetworkStatus NetworkStatus
        {
            get
            {
                try
                {
                    if (_control == null)
                        return NetworkStatus.Idle;

                    if (_isReconnecting)
                        return NetworkStatus.Reconnecting;

                    if (_isConnecting)
                        return NetworkStatus.Connecting;

                    if (_isDisconnecting)
                        return NetworkStatus.Disconnecting;

                    switch (_control.ConnectionStatus)
                    {
                        case "IDLE":
                            return NetworkStatus.Idle;
                        case "CONNECTING":
                            return NetworkStatus.Connecting;
                        case "CONNECTED":
                            return NetworkStatus.Connected;
                        case "STREAMING":
                            return NetworkStatus.Streaming;
                        case "DISCONNECTING":
                            return NetworkStatus.Disconnecting;

                        default:
                            return NetworkStatus.Idle;
                    }
                }
                catch (Exception)
                {
                    return NetworkStatus.Idle;
                }
            }
        }

        public string Title { set { if (_control != null) _control.Caption = value; } }


        ///<summary>time zone</summary>
        public int TimeZone
        {
            // Stores the offset and passes it to the control; Connect later overwrites the
            // control's setting with the local machine's UTC offset.
            set
            {
                _timezone = value;
                _control.SetDisplayTimeZone(_timezone);
            }
        }

        ///<summary>title bar display attribute</summary>
        public bool DisplayTitleBar
        {
            get
            {
                return _displayTitleBar;
            }
            // Showing the title bar reveals the record label only when a camera is set; hiding it
            // always hides the label. Control errors are ignored, so the stored flag can differ
            // from what the control shows.
            set
            {
                _displayTitleBar = value;
                try
                {
                    if (value)
                    {
                        if (_camera != null)
                            recordStatusLabel.Visible = true;

                        _control.DisplayTitleBar(1);
                    }
                    else
                    {
                        recordStatusLabel.Visible = false;
                        _control.DisplayTitleBar(0);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Audio is on when the control's Mute is 0. Reads that throw report false, and a failed
        /// write falls back to muting.
        /// </summary>
        public bool AudioIn
        {
            get
            {
                if (_control == null) return false;

                try
                {
                    return _control.Mute == 0;
                }
                catch (Exception)
                {
                }
                return false;
            }

            set
            {
                if (_control == null) return;

                try
                {
                    _control.Mute = value ? 0 : 1;
                }
                catch (Exception)
                {
                    _control.Mute = 1;
                }
            }
        }

        /// <summary>
        /// Draws five text slots: four copies in black, each offset one pixel diagonally, and then
        /// the colored text at the exact point on top, which gives the text a dark outline. Each
        /// call reuses slots 0 to 4.
        /// </summary>
        public void SetText(short x, short y, string text, short fontsize, short colorRed, short colorGreen, short colorBlue)
        {
            _control.SetTextOut(0, x - 1, y - 1, text, "Arial", 0, fontsize - 6, fontsize - 2, 0, 0, 0);
            _control.SetTextOut(1, x + 1, y - 1, text, "Arial", 0, fontsize - 6, fontsize - 2, 0, 0, 0);
            _control.SetTextOut(2, x - 1, y + 1, text, "Arial", 0, fontsize - 6, fontsize - 2, 0, 0, 0);
            _control.SetTextOut(3, x + 1, y + 1, text, "Arial", 0, fontsize - 6, fontsize - 2, 0, 0, 0);
            _control.SetTextOut(4, x, y, text, "Arial", 0, fontsize - 6, fontsize - 2, colorRed, colorGreen, colorBlue);
        }

        /// <summary>
        /// The label shows the record image only when the camera status is RecordOn; any other
        /// status shows the no-record image.
        /// </summary>
        public void UpdateRecordStatus()
        {
            if (_camera == null)
            {
                recordStatusLabel.Visible = false;
                return;
            }

            if (_displayTitleBar)
                recordStatusLabel.Visible = true;

            if (_camera.Status == CameraStatus.RecordOn)
                recordStatusLabel.Image = MelviVel.Properties.Resources.record;
            else
                recordStatusLabel.Image = MelviVel.Properties.Resources.norecord;
        }

        /// <summary>
        /// Asks the control to write the snapshot, then waits for the file up to five times at 200
        /// ms, about one second in all. An empty name or a file that never appears ends the method
        /// with nothing appended.
        /// </summary>
        public void Snapshot(string filename, bool withTimestamp)
        {
            _control.SnapShot(1, filename, (withTimestamp) ? 1 : 0, 1);

            if (string.IsNullOrEmpty(filename)) return;

            int wait = 5;
            while (!File.Exists(filename))
            {
                System.Threading.Thread.Sleep(200);
                wait--;
                if (wait == 0) break;
            }

            if (File.Exists(filename) == false) return;

            // The MD5 of the image bytes is turned into 32 upper-case hex characters with the
            // dashes removed, so the image can be checked against the trailer appended below.
            string strMD5 = "";
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(filename)) // filename holds the path to file of which you want the checksum
                strMD5 = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");

            // The record holds the timestamp twice, the camera id padded to two digits (7 becomes
            // "07"), the MD5 hex and the camera name, all separated by commas.
            string timestamp = Constant.DateTimes.ToDateTimeString(Timecode, Server.Server.TimeZone, "yyyy/MM/dd HH:mm:ss");
            string strData = string.Format("{0},{1},{2},{3},{4}", timestamp, timestamp, Camera.Id.ToString().PadLeft(2, '0'), strMD5, Camera.Name);

            // EncryptDES returns Base64 text, which is decoded back to bytes. A 4-byte length in
            // the machine's byte order is placed after them; for example, 48 encrypted bytes
            // append 52 bytes, the last four holding 48.
            byte[] bytesEncrypted = Convert.FromBase64String(Constant.Encryptions.EncryptDES(strData, "CHANGEME"));
            byte[] bytesData = new byte[bytesEncrypted.Length + 4];
            byte[] intLength = BitConverter.GetBytes(bytesEncrypted.Length);
            bytesEncrypted.CopyTo(bytesData, 0);
            intLength.CopyTo(bytesData, bytesEncrypted.Length);

            // Append mode adds the trailer after the image data, so the image bytes stay at the
            // start of the file.
            using (FileStream stream1 = new FileStream(filename, System.IO.FileMode.Append))
            {
                stream1.Write(bytesData, 0, bytesData.Length);
                stream1.Flush();
                stream1.Close();
            }
        }

        public virtual void UserDefineEventTrigger(string msg) { }

        public virtual void PreDefineEventTrigger(string msg) { }

        public virtual bool ShowGPSPath { get; set; }

        public virtual ushort ProfileId { get; set; }

        public virtual bool TranscodeStream { get; set; }

        /// <summary>
        /// Setting PtzMode to Motion goes through the setter's default branch, which turns off both
        /// kinds of mouse PTZ before region editing starts.
        /// </summary>
        public void SetupMotionStart()
        {
            PtzMode = PTZMode.PTZModeMotion;
            _control.SetupMotionStart();
        }

        /// <summary>
        /// Ending setup is the only way to read the region string, so setup is restarted at once to
        /// keep editing going.
        /// </summary>
        public string GetMotionRegion()
        {
            string result = _control.SetupMotionEnd();
            _control.SetupMotionStart();

            return result;
        }

        public void SetupMotionEnd()
        {
            _control.EnableMotionDetection(0);
        }

        /// <summary>
        /// Enabling detection clears the stored PTZ mode so ControlOnPlay does not turn mouse PTZ
        /// back on over it.
        /// </summary>
        public void EnableMotionDetection(bool enable)
        {
            if (enable)
            {
                _ptzMode = PTZMode.PTZModeNone;
                _control.EnableMotionDetection(1);
            }
            else
            {
                _control.EnableMotionDetection(0);
            }
        }

        /// <summary>
        /// Returns without connecting when there is no control, camera or camera server, or when
        /// the status is anything but Idle. A camera in the New state connects only if it is a
        /// device layout or a sub layout.
        /// </summary>
        public virtual void Connect()
        {
            if (_control == null || _camera == null || _camera.Server == null)
                return;

            bool deviceLayout = _camera is IDeviceLayout || _camera is ISubLayout;
            if (_camera.ReadyState == ReadyState.New && !(deviceLayout))
                return;

            if (NetworkStatus != NetworkStatus.Idle)
                return;

            // Credentials and the SSL flag are loaded only while Host is empty, so values set
            // earlier through Host, Port and the other setters are kept.
            if (Host == "")
            {
                Host = App.Credential.Domain;
                Port = App.Credential.Port;
                UserName = App.Credential.UserName;
                UserPwd = App.Credential.Password;

                _control.ServerSSL = App.Credential.SSLEnable ? 1 : 0;
            }

            // The flag makes NetworkStatus report Connecting until ControlOnConnect clears it. In
            // an unsupported mode it is cleared before returning.
            _isConnecting = true;
            if (PlayMode == PlayMode.MediaPlayModeLive)
            {
                _control.ServerUri = string.Format("/airvideo/media?nvr=nvr{0}&channel=channel{1}", _camera.Server.Id, _camera.Id) + GetLiveStream();
            }
            else if (PlayMode == PlayMode.MediaPlayModePlayback || PlayMode == PlayMode.MediaPlayModePlaybackQuery)
            {
                // Playback URIs take one of three forms: a device layout uses its playback GUID; a
                // sub layout adds its x, y, width and height to its parent layout's GUID; a plain
                // camera uses its channel, with the track id added when VideoTrack is "2".
                if (_deviceLayout != null)
                {
                    _control.ServerUri = "/airprovider/playback?guid=" + _deviceLayout.PlaybackGUID;
                }
                else if (_subLayout != null)
                {
                    _control.ServerUri = "/airprovider/playback?x=" + _subLayout.X + "&y=" + _subLayout.Y + "&w=" + _subLayout.Width + "&h=" + _subLayout.Height + "&guid=" + _subLayout.DeviceLayout.PlaybackGUID;
                }
                else
                {
                    string query = "/airvideo/playback?channel=channel" + _camera.Id;
                    if (((ICamera)Camera).VideoTrack == "2")
                        query = query + "&trackid=2";

                    string stream = GetPlaybackStream();
                    AutoDropFrame();

                    _control.ServerUri = query + stream;
                }
            }
            else
            {
                _isConnecting = false;
                return;
            }

            System.TimeZone topMostTimeZone = System.TimeZone.CurrentTimeZone;
            // The offset is in seconds; a machine at UTC+8 sends 28800.
            int utcOffset = (int)topMostTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds;
            _control.SetDisplayTimeZone(utcOffset);

            // Joining with three spaces after a three-space first item puts six spaces before the
            // camera name. The percent tokens and the date pattern are passed to the control as
            // they stand.
            List<string> displayInfo = new List<string>(new string[] { "   " });
            displayInfo.Add(_camera.ToString());
            displayInfo.Add("%%type");
            displayInfo.Add("%%res");
            displayInfo.Add("%%bitrate");
            displayInfo.Add("%%fps");
            displayInfo.Add("%Y-%m-%d %H:%M:%S");
            _control.SetDateTimeLayout(string.Join("   ", displayInfo.ToArray()));
            // Auto reconnect lets the control retry by itself, which ControlOnNetworkLoss and
            // ControlOnConnectionRecovery track. Audio starts muted until AudioIn turns it on.
            _control.AutoReconnect = 1;
            _control.Mute = 1;
            _control.Connect();

            // set title bar format
            string strColor = _server.Configure.TitleFormat.BgColor.Replace("#", "");
            // Colors are expected as "#RRGGBB". For "#FF8000", red "FF", green "80" and blue "00"
            // are reordered to "0080FF", which parses to 0x0080FF, putting red in the lowest byte.
            // Text shorter than six hex digits makes Substring throw.
            string red = strColor.Substring(0, 2);
            string green = strColor.Substring(2, 2);
            string blue = strColor.Substring(4, 2);
            uint bgcolor = uint.Parse(blue + green + red, System.Globalization.NumberStyles.HexNumber);

            strColor = _server.Configure.TitleFormat.FontColor.Replace("#", "");
            red = strColor.Substring(0, 2);
            green = strColor.Substring(2, 2);
            blue = strColor.Substring(4, 2);
            uint fontcolor = uint.Parse(blue + green + red, System.Globalization.NumberStyles.HexNumber);

            // The background color is passed twice; the font name and size come from the same
            // server title format.
            _control.SetTitleBarFormat(bgcolor, bgcolor, fontcolor, _server.Configure.TitleFormat.FontName, (int)_server.Configure.TitleFormat.FontSize);

            RaiseNetworkStatusChange();
        }

        /// <summary>
        /// PlayMode is reset before any early return, so even a Stop that does nothing leaves the
        /// player with no mode.
        /// </summary>
        public virtual void Stop()
        {
            PlayMode = PlayMode.MediaPlayModeNone;

            if (_control == null) return;

            if (_control.IsFullScreen() == 1)
                _control.CloseFullScreenWindow();

            // A disconnect already in progress or an Idle status needs no further action.
            if (_isDisconnecting) return;

            if (NetworkStatus == NetworkStatus.Idle)
                return;

            _isConnecting = false;
            // Only Streaming, Connected or Connecting set _isDisconnecting. A Reconnecting status
            // still disconnects, but NetworkStatus will not report Disconnecting.
            if (NetworkStatus == NetworkStatus.Streaming || NetworkStatus == NetworkStatus.Connected || NetworkStatus == NetworkStatus.Connecting)
                _isDisconnecting = true;

            SetVisible(false);

            // A brightness change is undone before disconnecting, so the next session starts at 0.
            if (_adjustBrightness != 0)
            {
                _adjustBrightness = 0;
                _control.AdjustBrightness(0);
            }
            _control.Disconnect();
            RaiseNetworkStatusChange();
        }

        ///<summary>reconnect to relive player</summary>
        public void Reconnect()
        {
            // In query playback the control's current time is saved first, so the restart
            // continues from the frame on screen. long.Parse throws if the control's time string
            // is not a number.
            if (_control == null || Camera == null) return;

            if (PlayMode == PlayMode.MediaPlayModePlaybackQuery)
                PlaybackTimecode = (ulong)long.Parse(_control.TimeCode);

            // Removing before adding keeps exactly one handler for the mode. It runs when the
            // control's disconnect arrives and starts playback again in the same mode.
            switch (PlayMode)
            {
                case PlayMode.MediaPlayModeLive:
                    _control.OnDisconnect -= ControlOnRecountToLive;
                    _control.OnDisconnect += ControlOnRecountToLive;
                    break;
                case PlayMode.MediaPlayModePlayback:
                    _control.OnDisconnect -= ControlOnRecountToGoto;
                    _control.OnDisconnect += ControlOnRecountToGoto;
                    break;
                case PlayMode.MediaPlayModePlaybackQuery:
                    _control.OnDisconnect -= ControlOnRecountToPlayback;
                    _control.OnDisconnect += ControlOnRecountToPlayback;
                    break;
            }

            // ProfileId is saved and restored around Stop, so the stream chosen before the call is
            // used for the reconnect.
            ushort id = ProfileId;
            Stop();
            ProfileId = id;
        }

        void ControlOnConnect(object sender, AxMultiNViewerLib._IMultiNViewerEvents_OnConnectEvent e)
        {
            // An event that arrives after the camera was cleared only tears the connection down.
            if (Camera == null)
            {
                Stop();
                return;
            }

            _isConnecting = false;

            // A failed attempt is marked as reconnecting, because Connect turned on the control's
            // auto reconnect and it will keep retrying.
            if (e.connectSuccessful == 1)
                _isReconnecting = false;
            else
                _isReconnecting = true;

            if (PtzMode == PTZMode.PTZModeNone)
                PtzMode = PTZMode.PTZModeDigital;

            // Recorded video is shown as soon as the connection succeeds; live video stays hidden
            // until ControlOnPlay.
            if (PlayMode != PlayMode.MediaPlayModeLive && e.connectSuccessful == 1)
            {
                SetVisible(true);
            }

            RaiseConnect(e.connectSuccessful);
            RaiseNetworkStatusChange();
            UpdateRecordStatus();
        }

        /// <summary>
        /// After the control restores a lost link, playback modes drop the pending one-shot connect
        /// handler and seek to the saved time themselves, so the seek is not done twice. Mode
        /// Playback passes 1 and mode PlaybackQuery passes 2.
        /// </summary>
        void ControlOnConnectionRecovery(object sender, AxMultiNViewerLib._IMultiNViewerEvents_OnConnectionRecoveryEvent e)
        {
            if (Camera == null)
            {
                Stop();
                return;
            }

            switch (PlayMode)
            {
                case PlayMode.MediaPlayModePlayback:
                    OnConnect -= new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);
                    SetVisible(true);
                    if (PlaybackTimecode != 0L)
                    {
                        _control.Goto(PlaybackTimecode, 1);
                    }
                    break;

                case PlayMode.MediaPlayModePlaybackQuery:
                    OnConnect -= new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);
                    SetVisible(true);
                    if (PlaybackTimecode != 0L)
                    {
                        _control.Goto(PlaybackTimecode, 2);
                    }
                    break;
            }

            _isReconnecting = false;
            // Digital PTZ is set again, because the restored stream does not keep the earlier
            // mouse PTZ setting.
            PtzMode = PTZMode.PTZModeDigital;
            RaiseNetworkStatusChange();
        }

        void ControlOnNetworkLoss(object sender, System.EventArgs e)
        {
            if (Camera == null)
            {
                Stop();
                return;
            }
  
            //if audio is transfering, stop audio transfer to avoid multi-client bug
            if (Camera.IsAudioOut)
            {
                if (_app.AudioOutChannelCount == 1)
                    Camera.StopAudioTransfer();
            }

            // The view is hidden and marked Reconnecting until ControlOnConnectionRecovery or
            // ControlOnDisconnect clears the flag.
            SetVisible(false);
            _isReconnecting = true;
            RaiseNetworkStatusChange();
        }

        void ControlOnDisconnect(object sender, System.EventArgs e)
        {
            // Clearing all three flags makes NetworkStatus fall back to the control's own status
            // string.
            _isDisconnecting = false;
            _isReconnecting = false;
            _isConnecting = false;

            //if audio is transfering, stop audio transfer to avoid multi-client bug
            if (Camera != null && Camera.IsAudioOut)
            {
                if (_app.AudioOutChannelCount == 1)
                    Camera.StopAudioTransfer();
            }

            SetVisible(false);
            // Clearing the stored mode stops ControlOnPlay from re-applying a stale PTZ mode on
            // the next connection.
            _ptzMode = PTZMode.PTZModeNone; // fix ptz back too slow on reconnect

            RaiseDisconnect(0);

            RaiseNetworkStatusChange();
        }

        #endregion

        #region control implementation

        void ControlOnMouseKeyDoubleClick(object sender, AxMultiNViewerLib._IMultiNViewerEvents_OnMouseKeyDoubleClickEvent e)
        {
            // Only a double click with button value 1 opens full screen.
            if (e.nBtn != 1) return;

            FullScreen();
        }

        void ControlOnMouseKeyDown(object sender, AxMultiNViewerLib._IMultiNViewerEvents_OnMouseKeyDownEvent e)
        {
            RaiseMouseKeyDown(e.nX, e.nY, e.nBtn);

            // Button value 3 turns digital mouse PTZ off and then on again.
            if (e.nBtn == 3)
            {
                _control.DisableMouseDigitalPTZ();
                _control.EnableMouseDigitalPTZ();
            }
        }

        /// <summary>
        /// Parses the control's time string; a missing control gives 0, and a parse failure is
        /// caught and also gives 0.
        /// </summary>
        public ulong Timecode { get { try { return (ulong)(_control != null ? long.Parse(_control.TimeCode) : 0L); } catch (Exception) { } return 0; } }

        void ControlOnTimeCode(object sender, AxMultiNViewerLib._IMultiNViewerEvents_OnTimeCodeEvent e)
        {
            _timecode = e.t;
        }

        void ControlOnUpdateBitrate(object sender, AxMultiNViewerLib._IMultiNViewerEvents_OnUpdateBitrateEvent e)
        {
            if (OnBitrateUpdate != null)
                OnBitrateUpdate(this, new EventArgs<int>(e.k_rate));
        }

        #endregion

        #region live viewer

        public virtual void Play()
        {
            if (_control == null || Camera == null) return;

            _control.Size = new System.Drawing.Size(Width, Height);
            if (PlayMode != PlayMode.MediaPlayModeLive) _control.SetPlayMode(0);
            PlayMode = PlayMode.MediaPlayModeLive;

            if (_isDisconnecting)
            {
                Reconnect();
            }
            else if (NetworkStatus != NetworkStatus.Connected && NetworkStatus != NetworkStatus.Streaming)
            {
                Connect();
            }
        }

        void ControlOnPlay(object sender, System.EventArgs e)
        {
            if (PlayMode == PlayMode.MediaPlayModeLive)
            {
                SetVisible(true);
            }

            // Applies a requested PTZ mode only to the active player; setting PtzMode runs the
            // setter's mode switch.
            if (_ptzMode != PTZMode.PTZModeNone && Active)
                PtzMode = _ptzMode;

            RaisePlay(0);

            RaiseNetworkStatusChange();
        }

        /// <summary>
        /// ProfileId 0 means the profile's default stream. With ProfileId 0 and StreamId 2 this
        /// gives "&amp;stream=2", and the custom live settings are added when enabled.
        /// </summary>
        protected virtual string GetLiveStream()
        {
            if (Camera.Profile == null) return "";
            string stream = "&stream=" + (ProfileId == 0 ? _camera.Profile.StreamId : ProfileId);
            if (App.CustomLiveSetting.Enable) stream += CustomStreamSetting(App.CustomLiveSetting);

            return stream;
        }

        /// <summary>
        /// One-shot: after Play restarts live video, the handler removes itself from the control's
        /// disconnect event.
        /// </summary>
        void ControlOnRecountToLive(object sender, System.EventArgs e)
        {
            Play();
            _control.OnDisconnect -= new EventHandler(ControlOnRecountToLive);
        }

        /// <summary>
        /// Does nothing if the control is already in full screen. When the current stream is not 1,
        /// for example when the profile default is 3, it saves 3, sets ProfileId to 1 and
        /// reconnects before entering full screen.
        /// </summary>
        void FullScreen()
        {
            // for performance, data stream is disconnected when play fullscreen to avoid drop frame
            // switch stream id to the smallest one for saving bandwidth
            // when fullscreen closed, data stream rebuild automatically

            if (_control.IsFullScreen() != 0) return;

            if (OnFullScreen != null)
                OnFullScreen(this, null);

            ushort currentStreamId = ProfileId == 0 ? _camera.Profile.StreamId : ProfileId;

            _previousFullScreenStreamId = 0;
            if (currentStreamId != 1)
            {
                _previousFullScreenStreamId = currentStreamId;
                ProfileId = 1;
                Reconnect();
            }

            BeforeFullScreen();
            _control.EnableFullScreen();
        }

        protected virtual void BeforeFullScreen()
        {
            // do nothing
        }

        /// <summary>
        /// Restores the stream saved by FullScreen and reconnects; when full screen ran on stream 1
        /// from the start, the saved id is 0 and nothing reconnects. Handlers then get the last
        /// timecode string.
        /// </summary>
        void ControlOnCloseFullScreen(object sender, System.EventArgs e)
        {
            AfterCloseFullScreen();

            if (_previousFullScreenStreamId != 0)
            {
                ProfileId = _previousFullScreenStreamId;
                _previousFullScreenStreamId = 0;
                Reconnect();
            }

            if (OnCloseFullScreen != null)
                OnCloseFullScreen(this, new EventArgs<string>(_timecode));
        }

        protected virtual void AfterCloseFullScreen()
        {
            // do nothing
        }

        public void CloseFullScreen()
        {
            _control.CloseFullScreenWindow();
        }

        #endregion

        #region playback viewer

        /// <summary>
        /// A stored value of 0 means unset; the getter then caches the control's current Timecode,
        /// so later reads return that same time.
        /// </summary>
        public ulong PlaybackTimecode
        {
            get
            {
                if (_playbackTimecode == 0)
                    _playbackTimecode = Timecode;

                return _playbackTimecode;
            }
            set
            {
                _playbackTimecode = value;
            }
        }

        public void NextFrame()
        {
        }

        public void PreviousFrame()
        {
        }

        /// <summary>
        /// The time is stored before the null checks, so it is kept for a later connect. The decode
        /// and play-mode flags are sent to the control only when entering this mode.
        /// </summary>
        public virtual void GoTo(ulong timecode)
        {
            PlaybackTimecode = timecode;

            if (_control == null || Camera == null) return;

            if (PlayMode != PlayMode.MediaPlayModePlayback)
            {
                _control.SetDecodeI(1);
                _control.SetPlayMode(1);
            }
            PlayMode = PlayMode.MediaPlayModePlayback;

            // During a pending disconnect, Reconnect parks ControlOnRecountToGoto, which calls
            // GoTo again once the old stream closes.
            if (_isDisconnecting)
            {
                Reconnect();
            }
            else if (NetworkStatus == NetworkStatus.Connected || NetworkStatus == NetworkStatus.Streaming)
            {
                if (PlaybackTimecode != 0L)
                {
                    _control.Goto(PlaybackTimecode, 1);
                }
            }
            else
            {
                // The one-shot handler seeks to PlaybackTimecode after Connect succeeds; removing
                // it before adding it prevents a double subscription.
                OnConnect -= new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);
                OnConnect += new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);
                Connect();
            }
        }

        /// <summary>
        /// Works like GoTo but sends decode flag 0 and seek mode 2 on entry, and has no
        /// pending-disconnect branch.
        /// </summary>
        public void Playback(ulong timecode)
        {
            PlaybackTimecode = timecode;

            if (_control == null || Camera == null) return;

            if (PlayMode != PlayMode.MediaPlayModePlaybackQuery)
            {
                _control.SetDecodeI(0);
                _control.SetPlayMode(1);
            }
            PlayMode = PlayMode.MediaPlayModePlaybackQuery;

            if (NetworkStatus == NetworkStatus.Connected || NetworkStatus == NetworkStatus.Streaming)
            {
                if (PlaybackTimecode != 0L)
                {
                    _control.Goto(PlaybackTimecode, 2);
                }
            }
            else
            {
                OnConnect -= new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);
                OnConnect += new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);
                Connect();
            }
        }

        /// <summary>
        /// Returns an empty string unless custom playback settings are enabled.
        /// </summary>
        protected virtual string GetPlaybackStream()
        {
            string stream = "";
            if (_app.CustomPlaybackSetting.Enable) stream = CustomStreamSetting(_app.CustomPlaybackSetting);

            return stream;
        }

        /// <summary>
        /// One-shot: restarts playback at the saved time, then removes itself from the control's
        /// disconnect event.
        /// </summary>
        void ControlOnRecountToGoto(object sender, System.EventArgs e)
        {
            GoTo(PlaybackTimecode);
            _control.OnDisconnect -= new EventHandler(ControlOnRecountToGoto);
        }

        void ControlOnRecountToPlayback(object sender, System.EventArgs e)
        {
            Playback(PlaybackTimecode);
            _control.OnDisconnect -= new EventHandler(ControlOnRecountToPlayback);
        }

        /// <summary>
        /// Unsubscribes first so it runs once per connect, then seeks using the numeric PlayMode as
        /// the second argument.
        /// </summary>
        void VideoPlayerOnPlaybackConnect(object sender, EventArgs<int> e)
        {
            OnConnect -= new EventHandler<EventArgs<int>>(VideoPlayerOnPlaybackConnect);

            if (PlaybackTimecode != 0L)
            {
                _control.Goto(PlaybackTimecode, (int)PlayMode);
            }
        }

        #endregion

        /// <summary>set visible</summary>
        public void SetVisible(bool visible)
        {
            // The host is shown before the inner control, and the inner control is hidden before
            // the host.
            if (visible)
            {
                Visible = true;
                _control.ShowControl = 1;
            }
            else
            {
                _control.ShowControl = 0;
                Visible = false;
            }
        }

        /// <summary>build custom stream string</summary>
        protected string CustomStreamSetting(CustomStreamSetting setting)
        {
            // In live mode a StreamId greater than the number of stream configs falls back to
            // stream 1. For example, 4 with three configs gives "&stream=1".
            if (!setting.Enable) return "";

            if (Camera.Profile == null) return "";
            string stream = "";
            if (PlayMode == PlayMode.MediaPlayModeLive) stream = setting.StreamId > Camera.Profile.StreamConfigs.Count ? "&stream=1" : "&stream=" + setting.StreamId;

            // calculate resolution
            ushort width = Resolutions.ToWidth(setting.Resolution);
            ushort height = Resolutions.ToHeight(setting.Resolution);
            // The height is recomputed from the active stream's resolution: ProfileId or the
            // profile default in live mode, the record stream otherwise.
            ushort id = 0;
            if (PlayMode == PlayMode.MediaPlayModeLive)
            {
                id = ProfileId == 0 ? _camera.Profile.StreamId : ProfileId;
            }
            else
            {
                id = _camera.Profile.RecordStreamId;
            }
            if (Camera.Profile.StreamConfigs.ContainsKey(id))
            {
                Resolution resolution = Camera.Profile.StreamConfigs[id].Resolution;
                // Keeps the source aspect ratio and rounds the height to a multiple of 8. Width
                // 640 from a 1920x1080 stream gives zoom 1/3 and 1080/3 = 360. Width 800 gives
                // 450, which rounds to 56 x 8 = 448. If the id has no config, the preset height is
                // used.
                double zoom = (width * 1.0 / Resolutions.ToWidth(resolution) * 1.0);
                height = Convert.ToUInt16(Math.Round(Resolutions.ToHeight(resolution) * zoom / 8.0) * 8.0);
            }

            stream += "&streamtype=" + Compressions.ToString(setting.Compression).ToLower() + "&width=" + width + "&height=" + height;

            switch (setting.Compression)
            {
                case Constant.Compression.JPEG:
                    stream += "&quality=" + setting.Quality;
                    break;
                case Constant.Compression.MJPEG:
                    // The bitrate text is parsed as an integer and multiplied by 1000; "512"
                    // becomes 512000. Non-numeric text makes Convert.ToInt32 throw.
                    int bitrate = Convert.ToInt32(Bitrates.ToString(setting.Bitrate)) * 1000;
                    stream += "&bitrate=" + bitrate;
                    break;
            }


            // A framerate of 0 or less leaves out the fps parameter.
            if(setting.Framerate > 0)
                stream += "&fps=" + setting.Framerate;

            return stream;
        }

        ///<summary>get/set Brightness value</summary>
        public int AdjustBrightness
        {
            get
            {
                return _adjustBrightness;
            }

            // Writes are accepted only in the two playback modes; the stored value is kept between
            // -255 and 255.
            set
            {
                if (PlayMode == PlayMode.MediaPlayModePlayback || PlayMode == PlayMode.MediaPlayModePlaybackQuery)
                {
                    _adjustBrightness = Math.Min(Math.Max(value, -255), 255);
                    _control.AdjustBrightness(value);
                }
            }
        }

        /// <summary>
        /// Focus goes to this control first and then to the native control inside it.
        /// </summary>
        public void Focus()
        {
            base.Focus();
            if (_control != null) _control.Focus();
        }

        public void AutoDropFrame()
        {
            if (_control != null) _control.SetDecodeI(0);
        }

        /// <summary>
        /// Turning I-frame decoding on also mutes audio through AudioIn.
        /// </summary>
        public void DecodeIframe()
        {
            if (_control != null)
            {
                _control.SetDecodeI(1);
                this.AudioIn = false;
            }
        }

        public void SwitchVideoStream(ushort streamId)
        {
        }

        /// <summary>
        /// Builds the record label and the native control, which loads its saved state from the
        /// resources. It subscribes every control event handler in this class, except the Recount
        /// handlers that Reconnect adds. The control is added before the label.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoPlayer));

            this.recordStatusLabel = new System.Windows.Forms.Label();

            this._control = new AxMultiNViewerLib.AxMultiNvrCtrl();
            ((System.ComponentModel.ISupportInitialize)(this._control)).BeginInit();
            this.SuspendLayout();

            //
            // recordStatusLabel
            //
            this.recordStatusLabel.BackColor = System.Drawing.Color.Black;
            this.recordStatusLabel.ForeColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.recordStatusLabel.Image = MelviVel.Properties.Resources.norecord;
            this.recordStatusLabel.Location = new System.Drawing.Point(0, 0);
            this.recordStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordStatusLabel.Name = "recordStatusLabel";
            this.recordStatusLabel.Size = new System.Drawing.Size(15, 15);
            this.recordStatusLabel.TabIndex = 1;
            this.recordStatusLabel.Visible = false;

            //
            // _control
            //
            this._control.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._control.Enabled = true;
            this._control.Location = new System.Drawing.Point(0, 0);
            this._control.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._control.Name = "_control";
            this._control.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_control.OcxState")));
            this._control.Size = new System.Drawing.Size(192, 192);
            this._control.TabIndex = 0;
            this._control.TabStop = false;

            this._control.OnMouseKeyDoubleClick += new AxMultiNViewerLib._IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler(this.ControlOnMouseKeyDoubleClick);
            this._control.OnMouseKeyDown += new AxMultiNViewerLib._IMultiNViewerEvents_OnMouseKeyDownEventHandler(this.ControlOnMouseKeyDown);
            this._control.OnConnect += new AxMultiNViewerLib._IMultiNViewerEvents_OnConnectEventHandler(this.ControlOnConnect);
            this._control.OnPlay += new System.EventHandler(this.ControlOnPlay);
            this._control.OnDisconnect += new System.EventHandler(this.ControlOnDisconnect);
            this._control.OnNetworkLoss += new System.EventHandler(this.ControlOnNetworkLoss);
            this._control.OnConnectionRecovery += new AxMultiNViewerLib._IMultiNViewerEvents_OnConnectionRecoveryEventHandler(this.ControlOnConnectionRecovery);
            this._control.OnTimeCode += new AxMultiNViewerLib._IMultiNViewerEvents_OnTimeCodeEventHandler(this.ControlOnTimeCode);
            this._control.OnCloseFullScreen += new System.EventHandler(this.ControlOnCloseFullScreen);
            this._control.OnUpdateBitrate += new AxMultiNViewerLib._IMultiNViewerEvents_OnUpdateBitrateEventHandler(this.ControlOnUpdateBitrate);

            //
            // VideoPlayer
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(this._control);
            this.Controls.Add(this.recordStatusLabel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Name = "VideoPlayer";
            this.Size = new System.Drawing.Size(192, 192);
            ((System.ComponentModel.ISupportInitialize)(this._control)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
