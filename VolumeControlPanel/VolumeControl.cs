/*
 * A WinForms user control offers speaker and microphone volume sliders and mute buttons, bound to
 * the default Core Audio endpoints. Initialize must run after construction: it builds the child
 * controls, creates the device enumerator, binds each endpoint and starts a retry timer if either
 * binding failed. Slider scrolls and button clicks write volume and mute to the endpoint, and
 * endpoint volume notifications flow back to the sliders on the UI thread. When a device operation
 * throws, that device is marked unbound, its controls are disabled and the timer is restarted so
 * only the failed device is bound again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using CoreAudioApi;

namespace VolumeControlPanel
{
	public partial class VolumeControl : UserControl , Interface.IControl
	{ 
		/// <summary>
		/// Initialize reads both keys to set the button tooltips, so removing either key makes
		/// Initialize throw KeyNotFoundException.
		/// </summary>
		public Dictionary<String, String> Localization = new Dictionary<string, string>() 
		{
			{ "VolumeControlPanel_Speaker","Speaker"},
			{ "VolumeControlPanel_Mic","Mic"}
		};

		[DllImport("winmm.dll")]
		private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);
		[DllImport("winmm.dll")]
		private static extern uint waveOutGetVolume(IntPtr device, out uint volume);

		/// <summary>
		/// Stays null if the enumerator could not be created. The Initial methods then throw, fall
		/// into their catch, and leave the controls disabled for the timer to retry, which creates
		/// the enumerator again first.
		/// </summary>
		private MMDeviceEnumerator _devEnum = null;
		private MMDevice _speakerDevice = null;
		private MMDevice _micDevice = null;

		/// <summary>
		/// Each device has three images (normal, muted or unavailable, and hover), each built from
		/// an embedded bitmap and the matching path string in the resources.
		/// </summary>
		private Image _speakerEnable = Constant.Resources.GetResources(Properties.Resources.speaker, Properties.Resources.IMGSpeaker);
		private Image _speakerDisable = Constant.Resources.GetResources(Properties.Resources.speaker_disable, Properties.Resources.IMGSpeaker_Disable);
		private Image _speakerOver = Constant.Resources.GetResources(Properties.Resources.speaker_over, Properties.Resources.IMGSpeaker_Over);
		private Image _micEnable = Constant.Resources.GetResources(Properties.Resources.mic, Properties.Resources.IMGMic);
		private Image _micDisable = Constant.Resources.GetResources(Properties.Resources.mic_disable, Properties.Resources.IMGMic_Disable);
		private Image _micOver = Constant.Resources.GetResources(Properties.Resources.mic_over, Properties.Resources.IMGMic_Over);
		/// <summary>
		/// Set true only when the Initial method finishes without throwing, and set false again
		/// when a scroll or click on that device throws; the timer rebinds only devices whose flag
		/// is false.
		/// </summary>
		private bool _speakerInitial = false;
		private bool _micInitial = false;
		private Timer _reinitialTimer = new Timer();

		/// <summary>
		/// Mute flags, where true means muted; InitialSpeaker and InitialMic replace them with the
		/// endpoint's Mute value once the device binds.
		/// </summary>
		private bool _speakerStatus = false;
		private bool _micStatus = true;

		private string _titleName;
		public string TitleName
		{
			get
			{
				return _titleName;
			}
			set
			{
				_titleName = value;
			}
		}

		/// <summary>
		/// Child controls do not exist until Initialize calls InitializeComponent, so Initialize
		/// must be called before the control is used.
		/// </summary>
		public VolumeControl()
		{
			Constant.Localizations.Update(Localization);
		}

		public virtual void Initialize()
		{
			InitializeComponent();

			//Initial all controller
			Dock = DockStyle.Right;

			// A failure here is swallowed on purpose; the _devEnum field comment describes the
			// recovery path.
			try
			{
				_devEnum = new MMDeviceEnumerator();
			}
			catch (Exception e) { }

			InitialSpeaker();
			speakerButton.MouseHover += new EventHandler(speakerButton_MouseHover);
			speakerButton.MouseLeave += new EventHandler(speakerButton_MouseLeave);

			InitialMic();
			micButton.MouseHover += new EventHandler(micButton_MouseHover);
			micButton.MouseLeave += new EventHandler(micButton_MouseLeave);

			// 60000 ms, so a failed device is retried once a minute.
			_reinitialTimer.Interval = 60000;
			_reinitialTimer.Tick += new EventHandler(_reinitialTimer_Tick);

			if (!_micInitial || !_speakerInitial)
			{
				// Turning Enabled off and then on restarts the interval, so the next retry comes a
				// full minute after the most recent failure; the same pair is used after every
				// failure below.
				_reinitialTimer.Enabled = false;
				_reinitialTimer.Enabled = true;
			}

			toolTip.SetToolTip(speakerButton, Localization["VolumeControlPanel_Speaker"]);
			toolTip.SetToolTip(micButton, Localization["VolumeControlPanel_Mic"]);
		}

		/// <summary>
		/// The hover image appears only while the button is enabled and unmuted; a muted button
		/// keeps its disabled image through hover and leave.
		/// </summary>
		private void speakerButton_MouseLeave(object sender, EventArgs e)
		{
			if (!speakerButton.Enabled)
				return;

			if (_speakerStatus)
				return;

			speakerButton.BackgroundImage = _speakerEnable;
		}

		private void speakerButton_MouseHover(object sender, EventArgs e)
		{
			if (!speakerButton.Enabled)
				return;

			if (_speakerStatus)
				return;

			speakerButton.BackgroundImage = _speakerOver;
		}

		private void micButton_MouseLeave(object sender, EventArgs e)
		{
			if (!micButton.Enabled)
				return;

			if (_micStatus)
				return;

			micButton.BackgroundImage = _micEnable;
		}

		private void micButton_MouseHover(object sender, EventArgs e)
		{
			if (!micButton.Enabled)
				return;

			if (_micStatus)
				return;

			micButton.BackgroundImage = _micOver;
		}

		private void _reinitialTimer_Tick(object sender, EventArgs e)
		{
			// The timer stops on each tick and is restarted only if a device is still unbound, so
			// it stops for good once both bind.
			_reinitialTimer.Enabled = false;
			try
			{
				if (_devEnum == null) _devEnum = new MMDeviceEnumerator();
			}
			catch (Exception) { }
			if (!_micInitial)
				InitialMic();
			if (!_speakerInitial)
				InitialSpeaker();

			if (!_micInitial || !_speakerInitial)
			{
				_reinitialTimer.Enabled = false;
				_reinitialTimer.Enabled = true;
			}
		}

		private void InitialMic()
		{
			try
			{
				// Unhooks the previously bound device before replacing it, so a rebind does not
				// leave the old endpoint calling into this control.
				if (_micDevice != null) _micDevice.AudioEndpointVolume.OnVolumeNotification -= Microphones_OnVolumeNotification;
				// The microphone is the default capture endpoint for the console role, while the
				// speaker uses the default render endpoint for the multimedia role.
				_micDevice = _devEnum.GetDefaultAudioEndpoint(EDataFlow.eCapture, ERole.eConsole);
				_micDevice.AudioEndpointVolume.OnVolumeNotification += new AudioEndpointVolumeNotificationDelegate(Microphones_OnVolumeNotification);

				micBar.Enabled = true;
				micButton.Enabled = true;

				// The 0.0 to 1.0 scalar is scaled and truncated to the 0 to 100 bar range; for
				// example 0.375 becomes 37.
				micBar.Value = (int)(_micDevice.AudioEndpointVolume.MasterVolumeLevelScalar * 100);
				_micStatus = _micDevice.AudioEndpointVolume.Mute;
				micButton.BackgroundImage = _micStatus ? _micDisable : _micEnable;
				// The bar is enabled first so the value can be set, then disabled again while the
				// device is muted.
				micBar.Enabled = !_micStatus;
				_micInitial = true;
			}
			catch (Exception e)
			{
				// Reached when the enumerator is null, no default device exists or any endpoint
				// call fails; _micInitial stays false, so the timer retries.
				micBar.Enabled = false;
				micButton.Enabled = false;
				micButton.BackgroundImage = _micDisable;
			}
		}

		private void InitialSpeaker()
		{
			try
			{
				if (_speakerDevice != null) _speakerDevice.AudioEndpointVolume.OnVolumeNotification -= AudioEndpointVolume_OnVolumeNotification;
				_speakerDevice = _devEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
				_speakerDevice.AudioEndpointVolume.OnVolumeNotification += new AudioEndpointVolumeNotificationDelegate(AudioEndpointVolume_OnVolumeNotification);

				speakerBar.Enabled = true;
				speakerButton.Enabled = true;

				speakerBar.Value = (int)(_speakerDevice.AudioEndpointVolume.MasterVolumeLevelScalar * 100);
				_speakerStatus = _speakerDevice.AudioEndpointVolume.Mute;
				speakerButton.BackgroundImage = _speakerStatus ? _speakerDisable : _speakerEnable;
				speakerBar.Enabled = !_speakerStatus;
				_speakerInitial = true;
			}
			catch (Exception e)
			{
				speakerBar.Enabled = false;
				speakerButton.Enabled = false;
				speakerButton.BackgroundImage = _speakerDisable;
			}
		}

		/// <summary>
		/// Core Audio can raise notifications off the UI thread, so the handler re-enters itself
		/// through Invoke before touching the bar.
		/// </summary>
		void Microphones_OnVolumeNotification(AudioVolumeNotificationData data)
		{
			if (InvokeRequired)
			{
				Invoke(new AudioEndpointVolumeNotificationDelegate(Microphones_OnVolumeNotification), new object[] { data });
			}
			else
			{
				micBar.Value = (int)(data.MasterVolume * 100);
			}
		}

		void AudioEndpointVolume_OnVolumeNotification(AudioVolumeNotificationData data)
		{

			if (InvokeRequired)
			{
				Invoke(new AudioEndpointVolumeNotificationDelegate(AudioEndpointVolume_OnVolumeNotification), new object[] { data });
			}
			else
			{
				speakerBar.Value = (int)(data.MasterVolume * 100);
			}
		}

		/// <summary>
		/// Activate and Deactivate do nothing for this control.
		/// </summary>
		public void Activate()
		{
		}

		public void Deactivate()
		{
		}

		/// <summary>
		/// Speaker controls are enabled only when exactly one layout is shown, and then only for a
		/// ready device, with the bar off while muted. A null list leaves them unchanged.
		/// </summary>
		public void LayoutChange(object sender, Interface.EventArgs<List<Constant.WindowLayout>> e)
		{
			if (e.Value == null)
				return;

			if (e.Value.Count == 1)
			{
				speakerButton.Enabled = _speakerInitial;
				speakerBar.Enabled = _speakerInitial && !_speakerStatus;
			}
			else
			{
				speakerButton.Enabled = false;
				speakerBar.Enabled = false;
			}
		}

		/// <summary>
		/// Converts the bar position to a scalar, for example 65 to 0.65f. A throw, including when
		/// the device was never bound and is null, disables the speaker controls and schedules a
		/// retry.
		/// </summary>
		private void SpeakerBarScroll(object sender, EventArgs e)
		{
			try
			{
				_speakerDevice.AudioEndpointVolume.MasterVolumeLevelScalar = (float)speakerBar.Value / 100f;
			}
			catch (Exception ex)
			{
				_speakerInitial = false;
				speakerBar.Enabled = false;
				speakerButton.Enabled = false;
				speakerButton.BackgroundImage = _speakerDisable;
				_reinitialTimer.Enabled = false;
				_reinitialTimer.Enabled = true;
			}
		}

		private void MicBarScroll(object sender, EventArgs e)
		{
			try
			{
				_micDevice.AudioEndpointVolume.MasterVolumeLevelScalar = (float)micBar.Value / 100f;
			}
			catch (Exception ex)
			{
				_micInitial = false;
				micBar.Enabled = false;
				micButton.Enabled = false;
				micButton.BackgroundImage = _micDisable;
				_reinitialTimer.Enabled = false;
				_reinitialTimer.Enabled = true;
			}
		} 
		

		/// <summary>
		/// The flag flips before the write; if the write throws, the flag stays flipped until
		/// InitialSpeaker reads the real mute state on a later retry.
		/// </summary>
		private void SpeakerButtonClick(object sender, EventArgs e)
		{
			_speakerStatus = !_speakerStatus;
			try
			{
				_speakerDevice.AudioEndpointVolume.Mute = _speakerStatus;
				if (_speakerStatus)
				{
					speakerButton.BackgroundImage = _speakerDisable;
					speakerBar.Enabled = false;
				}
				else
				{
					speakerButton.BackgroundImage = _speakerEnable;
					speakerBar.Enabled = true;
				}
					
			}
			catch (Exception ex)
			{
				_speakerInitial = false;
				speakerBar.Enabled = false;
				speakerButton.Enabled = false;
				speakerButton.BackgroundImage = _speakerDisable;
				_reinitialTimer.Enabled = false;
				_reinitialTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors SpeakerButtonClick for the microphone: toggles mute, swaps the image, enables or
		/// disables the bar, and on failure marks the microphone unbound and restarts the timer.
		/// </summary>
		private void MicButtonClick(object sender, EventArgs e)
		{
			_micStatus = !_micStatus;
			try
			{
				_micDevice.AudioEndpointVolume.Mute = _micStatus;
				if (_micStatus)
				{
					micButton.BackgroundImage = _micDisable;
					micBar.Enabled = false;
				}
				else
				{ 
					micButton.BackgroundImage = _micEnable;
					micBar.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				_micInitial = false;
				micBar.Enabled = false;
				micButton.Enabled = false;
				micButton.BackgroundImage = _micDisable;
				_reinitialTimer.Enabled = false;
				_reinitialTimer.Enabled = true;
			}
		}
	}
}
