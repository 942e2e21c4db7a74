using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Constant;
using Interface;
using SetupLog;
using VolumeControlPanel;

namespace ControlsHost
{
    /// <summary>
    /// Does the host's part for the controls: a window holding a Save and a VolumeControl, each
    /// initialized, the export click shown to the user, and the volume control told when the
    /// number of layouts shown changes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var form = new Form { Text = "Controls", Width = 480, Height = 200 };
            var status = new Label { Dock = DockStyle.Top, Text = "Layouts: 1" };
            var layouts = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            layouts.Items.AddRange(new object[] { 1, 4, 9 });

            var save = new Save();
            save.Initialize();
            save.OnExportClicked += (sender, e) => status.Text = "Export clicked";

            var volume = new VolumeControl();
            volume.Initialize();
            layouts.SelectedIndexChanged += (sender, e) =>
            {
                int count = (int)layouts.SelectedItem;
                status.Text = "Layouts: " + count;
                volume.LayoutChange(form, new EventArgs<List<WindowLayout>>(
                    Enumerable.Range(0, count).Select(i => new WindowLayout()).ToList()));
            };

            form.Controls.AddRange(new Control[] { volume, save, layouts, status });
            layouts.SelectedIndex = 0;
            Application.Run(form);
        }
    }
}
