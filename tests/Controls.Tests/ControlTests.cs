/*
 * Builds Save and VolumeControl on their own, reads their private fields by reflection and calls
 * their protected On* methods to stand in for pointer input. The volume tests first set the
 * machine's real default playback and capture endpoints through CoreAudioApi, so they change
 * system volume and mute and need audio devices present. The assembly attribute runs tests one at
 * a time, so they do not race on those shared endpoints or on the static Localizations table.
 * Images are compared by reference against the control's own cached image fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Constant;
using CoreAudioApi;
using Interface;
using SetupLog;
using VolumeControlPanel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Controls.Tests
{
    /// <summary>
    /// Save and VolumeControl as a host joins them; user input is raised through the
    /// controls' own event methods, as Windows Forms does for a pointer.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// GetField with these flags finds only fields declared on the runtime type, not private
        /// fields of base classes; an unknown name gives null, and GetValue on that throws.
        /// </summary>
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// With these flags GetMethod also finds protected methods inherited from Control, such as
        /// OnClick or OnScroll, and calls them as the framework would.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Each call creates a new enumerator and looks up the current default console device
        /// again.
        /// </summary>
        static AudioEndpointVolume Endpoint(EDataFlow flow)
        {
            return new MMDeviceEnumerator().GetDefaultAudioEndpoint(flow, ERole.eConsole).AudioEndpointVolume;
        }

        /// <summary>
        /// The endpoints are set before the control is built so that Initialize reads these values.
        /// </summary>
        static VolumeControl Volume(float speaker, float mic, bool speakerMuted = false, bool micMuted = false)
        {
            Endpoint(EDataFlow.eRender).MasterVolumeLevelScalar = speaker;
            Endpoint(EDataFlow.eRender).Mute = speakerMuted;
            Endpoint(EDataFlow.eCapture).MasterVolumeLevelScalar = mic;
            Endpoint(EDataFlow.eCapture).Mute = micMuted;
            var volume = new VolumeControl();
            volume.Initialize();
            return volume;
        }

        [Fact]
        public void SaveIsAnExportButtonThatRaisesOnExportClicked()
        {
            var save = new Save();
            save.Initialize();
            var button = (Panel)save.Controls["saveButton"];
            object sender = null;
            save.OnExportClicked += (s, e) => sender = s;

            Assert.Equal(DockStyle.Bottom, save.Dock);
            Assert.Equal("Export", ((ToolTip)Field(save, "_toolTip")).GetToolTip(button));
            // The click is raised on the inner panel, yet the sender seen by the handler must be
            // the Save itself.
            Raise(button, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Same(save, sender);

            save.HideControl();
            Assert.False(save.Visible);
        }

        [Fact]
        public void SaveTakesTheProgramsStringForItsTooltip()
        {
            // Localizations.Strings is static and shared, so the finally block removes the key to
            // let the other tests see the default "Export".
            Localizations.Strings["Export_Button"] = "Exportieren";
            try
            {
                var save = new Save();
                save.Initialize();
                Assert.Equal("Exportieren", ((ToolTip)Field(save, "_toolTip")).GetToolTip(save.Controls["saveButton"]));
            }
            finally
            {
                Localizations.Strings.Remove("Export_Button");
            }
        }

        [Fact]
        public void SaveSwapsItsImagesOnHoverAndLeave()
        {
            var save = new Save();
            save.Initialize();
            var button = (Panel)save.Controls["saveButton"];

            Assert.Same(Field(save, "_statusOFF"), button.BackgroundImage);
            Raise(button, "OnMouseHover", EventArgs.Empty);
            Assert.Same(Field(save, "_statusOver"), button.BackgroundImage);
            Raise(button, "OnMouseLeave", EventArgs.Empty);
            Assert.Same(Field(save, "_statusOFF"), button.BackgroundImage);
        }

        [Fact]
        public void SpeakerBarFollowsAndSetsTheEndpointVolume()
        {
            VolumeControl volume = Volume(0.42f, 0.1f);
            var bar = (TrackBar)Field(volume, "speakerBar");
            // The bar shows the endpoint scalar times 100: 0.42 becomes 42.
            Assert.Equal(42, bar.Value);
            Assert.True(bar.Enabled);

            Endpoint(EDataFlow.eRender).MasterVolumeLevelScalar = 0.7f;
            // The check comes right after the endpoint change with no wait, so the bar must follow
            // it without any call on the control.
            Assert.Equal(70, bar.Value);

            // Setting Value raises no Scroll event, so OnScroll is raised by hand; 30 is written
            // back as 0.3, compared to three decimal places.
            bar.Value = 30;
            Raise(bar, "OnScroll", EventArgs.Empty);
            Assert.Equal(0.3f, Endpoint(EDataFlow.eRender).MasterVolumeLevelScalar, 3);
        }

        [Fact]
        public void MicBarFollowsAndSetsTheEndpointVolume()
        {
            VolumeControl volume = Volume(0.5f, 0.25f);
            var bar = (TrackBar)Field(volume, "micBar");
            Assert.Equal(25, bar.Value);

            Endpoint(EDataFlow.eCapture).MasterVolumeLevelScalar = 0.9f;
            Assert.Equal(90, bar.Value);

            bar.Value = 60;
            Raise(bar, "OnScroll", EventArgs.Empty);
            Assert.Equal(0.6f, Endpoint(EDataFlow.eCapture).MasterVolumeLevelScalar, 3);
        }

        [Fact]
        public void ButtonClicksToggleMuteAndTheirBars()
        {
            VolumeControl volume = Volume(0.5f, 0.5f);
            var speakerButton = (Panel)Field(volume, "speakerButton");
            var micButton = (Panel)Field(volume, "micButton");

            // Each click flips mute and sets bar enablement and button image to match; the second
            // click restores all three.
            Raise(speakerButton, "OnClick", EventArgs.Empty);
            Assert.True(Endpoint(EDataFlow.eRender).Mute);
            Assert.False(((TrackBar)Field(volume, "speakerBar")).Enabled);
            Assert.Same(Field(volume, "_speakerDisable"), speakerButton.BackgroundImage);

            Raise(speakerButton, "OnClick", EventArgs.Empty);
            Assert.False(Endpoint(EDataFlow.eRender).Mute);
            Assert.True(((TrackBar)Field(volume, "speakerBar")).Enabled);
            Assert.Same(Field(volume, "_speakerEnable"), speakerButton.BackgroundImage);

            Raise(micButton, "OnClick", EventArgs.Empty);
            Assert.True(Endpoint(EDataFlow.eCapture).Mute);
            Assert.False(((TrackBar)Field(volume, "micBar")).Enabled);
            Assert.Same(Field(volume, "_micDisable"), micButton.BackgroundImage);
        }

        [Fact]
        public void MutedAtStartKeepsTheMutedImageOnHover()
        {
            // With both endpoints muted at start, the bars start disabled and hovering keeps the
            // disabled image. After unmuting, hover shows the over image and leave shows the
            // enabled one.
            VolumeControl volume = Volume(0.5f, 0.5f, speakerMuted: true, micMuted: true);
            var speakerButton = (Panel)Field(volume, "speakerButton");
            var micButton = (Panel)Field(volume, "micButton");

            Assert.False(((TrackBar)Field(volume, "speakerBar")).Enabled);
            Assert.False(((TrackBar)Field(volume, "micBar")).Enabled);
            Raise(speakerButton, "OnMouseHover", EventArgs.Empty);
            Raise(micButton, "OnMouseHover", EventArgs.Empty);
            Assert.Same(Field(volume, "_speakerDisable"), speakerButton.BackgroundImage);
            Assert.Same(Field(volume, "_micDisable"), micButton.BackgroundImage);

            Raise(micButton, "OnClick", EventArgs.Empty);
            Raise(micButton, "OnMouseHover", EventArgs.Empty);
            Assert.Same(Field(volume, "_micOver"), micButton.BackgroundImage);
            Raise(micButton, "OnMouseLeave", EventArgs.Empty);
            Assert.Same(Field(volume, "_micEnable"), micButton.BackgroundImage);
        }

        [Fact]
        public void SpeakerIsEnabledOnlyWhenOneLayoutIsShown()
        {
            VolumeControl volume = Volume(0.5f, 0.5f);
            var speakerButton = (Panel)Field(volume, "speakerButton");
            var layouts = new List<WindowLayout> { new WindowLayout(), new WindowLayout() };

            // Two layouts disable both the speaker button and its bar.
            volume.LayoutChange(this, new EventArgs<List<WindowLayout>>(layouts));
            Assert.False(speakerButton.Enabled);
            Assert.False(((TrackBar)Field(volume, "speakerBar")).Enabled);

            // A null layout list also leaves the speaker disabled.
            volume.LayoutChange(this, new EventArgs<List<WindowLayout>>(null));
            Assert.False(speakerButton.Enabled);

            layouts.RemoveAt(1);
            // With exactly one layout the speaker button and bar are enabled again.
            volume.LayoutChange(this, new EventArgs<List<WindowLayout>>(layouts));
            Assert.True(speakerButton.Enabled);
            Assert.True(((TrackBar)Field(volume, "speakerBar")).Enabled);
        }
    }
}
