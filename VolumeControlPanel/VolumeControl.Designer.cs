namespace VolumeControlPanel
{
	partial class VolumeControl : Interface.IControl 
	{
		string Interface.IControl.Name
		{
			get
			{
				return Name;
			}

			set
			{
				Name = value;
			}
		}

		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		/// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				_reinitialTimer.Dispose();
				if (_speakerDevice != null) _speakerDevice.AudioEndpointVolume.OnVolumeNotification -= AudioEndpointVolume_OnVolumeNotification;
				if (_micDevice != null) _micDevice.AudioEndpointVolume.OnVolumeNotification -= Microphones_OnVolumeNotification;
			}
			base.Dispose(disposing);
		}

		#region 元件設計工具產生的程式碼

		/// <summary> 
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.micBar = new System.Windows.Forms.TrackBar();
            this.speakerBar = new System.Windows.Forms.TrackBar();
            this.micButton = new System.Windows.Forms.Panel();
            this.speakerButton = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.micBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speakerBar)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(107)))), ((int)(((byte)(112)))));
            this.panel1.Controls.Add(this.micBar);
            this.panel1.Controls.Add(this.speakerBar);
            this.panel1.Controls.Add(this.micButton);
            this.panel1.Controls.Add(this.speakerButton);
            this.panel1.Location = new System.Drawing.Point(5, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 54);
            this.panel1.TabIndex = 4;
            // 
            // micBar
            // 
            this.micBar.Location = new System.Drawing.Point(37, 29);
            this.micBar.Maximum = 100;
            this.micBar.Name = "micBar";
            this.micBar.Size = new System.Drawing.Size(188, 45);
            this.micBar.TabIndex = 10;
            this.micBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.micBar.Scroll += new System.EventHandler(this.MicBarScroll);
            // 
            // speakerBar
            // 
            this.speakerBar.Location = new System.Drawing.Point(37, 5);
            this.speakerBar.Maximum = 100;
            this.speakerBar.Name = "speakerBar";
            this.speakerBar.Size = new System.Drawing.Size(188, 45);
            this.speakerBar.TabIndex = 9;
            this.speakerBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.speakerBar.Scroll += new System.EventHandler(this.SpeakerBarScroll);
            // 
            // micButton
            // 
            this.micButton.BackColor = System.Drawing.Color.Transparent;
            this.micButton.BackgroundImage = global::VolumeControlPanel.Properties.Resources.mic;
            this.micButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.micButton.Location = new System.Drawing.Point(4, 26);
            this.micButton.Name = "micButton";
            this.micButton.Size = new System.Drawing.Size(27, 27);
            this.micButton.TabIndex = 8;
            this.toolTip.SetToolTip(this.micButton, "Mic");
            this.micButton.Click += new System.EventHandler(this.MicButtonClick);
            // 
            // speakerButton
            // 
            this.speakerButton.BackColor = System.Drawing.Color.Transparent;
            this.speakerButton.BackgroundImage = global::VolumeControlPanel.Properties.Resources.speaker;
            this.speakerButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.speakerButton.ForeColor = System.Drawing.Color.Black;
            this.speakerButton.Location = new System.Drawing.Point(4, 1);
            this.speakerButton.Name = "speakerButton";
            this.speakerButton.Size = new System.Drawing.Size(27, 27);
            this.speakerButton.TabIndex = 7;
            this.toolTip.SetToolTip(this.speakerButton, "Spearker");
            this.speakerButton.Click += new System.EventHandler(this.SpeakerButtonClick);
            // 
            // VolumeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "VolumeControl";
            this.Size = new System.Drawing.Size(249, 64);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.micBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speakerBar)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel micButton;
		private System.Windows.Forms.Panel speakerButton;
		private System.Windows.Forms.TrackBar speakerBar;
		private System.Windows.Forms.TrackBar micBar;
		private System.Windows.Forms.ToolTip toolTip;
	}
}
