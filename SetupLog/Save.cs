/*
 * Shows a bottom-docked 64x64 WinForms control holding a single image panel that raises
 * OnExportClicked when clicked. The constructor only passes the localization table to
 * Localizations.Update; the child panel does not exist until Initialize runs InitializeComponent,
 * so Initialize must be called before the control is shown. Hover and leave handlers swap the
 * panel's background image, and Activate and Deactivate do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Constant;
using Interface;
using SetupLog.Properties;

namespace SetupLog
{
    //Save Panel class
    public class Save : UserControl, IControl, IAppUse
    {
        readonly ToolTip _toolTip = new ToolTip();
        readonly Image _statusON = Constant.Resources.GetResources(Properties.Resources.save_activate, Properties.Resources.IMGSave_Activate);
        readonly Image _statusOFF = Constant.Resources.GetResources(Properties.Resources.save, Properties.Resources.IMGSave);
        readonly Image _statusOver = Constant.Resources.GetResources(Properties.Resources.save_over, Properties.Resources.IMGSave_Over);

        private IContainer components = null;
        private Panel saveButton;

        public event EventHandler OnExportClicked;

        /// <summary>
        /// Initialize reads the Export_Button key for the tooltip, so removing that key makes the
        /// lookup throw KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> Localization = new Dictionary<string, string>
        {
            { "Export_Button", "Export" }
        };

        public Save()
        {
            Localizations.Update(Localization);
        }

        string _titleName;
        public string TitleName
        {
            get => _titleName;
            set => _titleName = value;
        }

        IApp _app;
        public IApp App
        {
            get => _app;
            set => _app = value;
        }

        string IControl.Name
        {
            get => Name;
            set => Name = value;
        }

        /// <summary>
        /// saveButton is null until InitializeComponent runs here, so the tooltip and handler
        /// wiring must follow it.
        /// </summary>
        public virtual void Initialize()
        {
            InitializeComponent();
            Dock = DockStyle.Bottom;  
            _toolTip.SetToolTip(saveButton, Localization["Export_Button"]);
            // Replaces the image set in InitializeComponent with the one resolved through
            // Constant.Resources.
            saveButton.BackgroundImage = _statusOFF;         
            saveButton.MouseHover += buttonSave_MouseHover;
            saveButton.MouseLeave += buttonSave_MouseLeave;
        }

        void buttonSave_MouseLeave(object sender, EventArgs e)
        {
            saveButton.BackgroundImage = _statusOFF;
        }

        void buttonSave_MouseHover(object sender, EventArgs e)
        {
            saveButton.BackgroundImage = _statusOver;
        }

        public virtual void HideControl()
        {
            Visible = false;
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        void SaveButtonMouseClick(object sender, MouseEventArgs e)
        {
            // EventArgs is passed as null, so subscribers must not dereference their second
            // argument.
            OnExportClicked?.Invoke(this, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }      

        /// <summary>
        /// The panel fills the 64x64 control from y=3, and the control's 7-pixel top padding is
        /// applied when the layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveButton = new Panel();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.BackgroundImage = Properties.Resources.save;
            this.saveButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.saveButton.Cursor = Cursors.Hand;
            this.saveButton.Location = new Point(0, 3);
            this.saveButton.Margin = new Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(64, 64);
            this.saveButton.TabIndex = 0;
            this.saveButton.MouseClick += new MouseEventHandler(this.SaveButtonMouseClick);
            // 
            // Save
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.saveButton);
            this.Cursor = Cursors.Hand;
            this.DoubleBuffered = true;
            this.Margin = new Padding(0);
            this.Name = "Save";
            this.Padding = new Padding(3, 7, 3, 3);
            this.Size = new Size(64, 64);
            this.ResumeLayout(false);
        }
    }
}
