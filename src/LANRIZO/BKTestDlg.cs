/*
 * Lets the user pick a frequency percentage and a volume for one unit on two 0–100 track bars.
 * Each label shows the value that will be sent, with the frequency converted through
 * ConvertPercentToFreq. Play sends one tone, optionally ending with a bump. Sweep covers MIN_FREQ
 * to MAX_FREQ, passing the chosen volume as both volume arguments.
 */
using System;
using System.Windows.Forms;

namespace LANRIZO
{
	/// <summary>
	/// Test Audio: plays test tones on one LanriZo unit through LanriZo.Test_Sound and
	/// LanriZo.Test_Sound_Range.
	/// </summary>
	public class BKTestDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label Freq_Label;
		private System.Windows.Forms.TrackBar Freq_TrackBar;
		private System.Windows.Forms.Label Volume_Label;
		private System.Windows.Forms.TrackBar Volume_TrackBar;
		private System.Windows.Forms.CheckBox End_Bump_CheckBox;
		private System.Windows.Forms.Button Play_Button;
		private System.Windows.Forms.Button Sweep_Button;
		private System.Windows.Forms.Button Close_Button;

		private byte unit;

		public BKTestDlg(byte unit)
		{
			InitializeComponent();

			this.unit = unit;
			this.Text = "LanriZo No." + (unit + 1).ToString() + " Test";

			// Called by hand once so the labels show the starting values of 35 and 50, since
			// setting Value in InitializeComponent happens before the handlers are attached.
			Freq_TrackBar_ValueChanged(this, null);
			Volume_TrackBar_ValueChanged(this, null);
		}

		private void Freq_TrackBar_ValueChanged(object sender, EventArgs e)
		{
			Freq_Label.Text = "Frequency: " + LanriZo.ConvertPercentToFreq((byte)Freq_TrackBar.Value).ToString() + " Hz";
		}

		private void Volume_TrackBar_ValueChanged(object sender, EventArgs e)
		{
			Volume_Label.Text = "Volume: " + Volume_TrackBar.Value.ToString();
		}

		private void Play_Button_Click(object sender, EventArgs e)
		{
			// The wait cursor stays up for as long as the call runs on the UI thread.
			Cursor = Cursors.WaitCursor;
			LanriZo.Test_Sound(unit, LanriZo.ConvertPercentToFreq((byte)Freq_TrackBar.Value), (byte)Volume_TrackBar.Value, End_Bump_CheckBox.Checked, 2000);
			Cursor = Cursors.Default;
		}

		private void Sweep_Button_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			LanriZo.Test_Sound_Range(unit, LanriZo.MIN_FREQ, LanriZo.MAX_FREQ, (byte)Volume_TrackBar.Value, (byte)Volume_TrackBar.Value);
			Cursor = Cursors.Default;
		}

		private void InitializeComponent()
		{
			this.Freq_Label = new System.Windows.Forms.Label();
			this.Freq_TrackBar = new System.Windows.Forms.TrackBar();
			this.Volume_Label = new System.Windows.Forms.Label();
			this.Volume_TrackBar = new System.Windows.Forms.TrackBar();
			this.End_Bump_CheckBox = new System.Windows.Forms.CheckBox();
			this.Play_Button = new System.Windows.Forms.Button();
			this.Sweep_Button = new System.Windows.Forms.Button();
			this.Close_Button = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.Freq_TrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Volume_TrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// Freq_Label
			// 
			this.Freq_Label.AutoSize = true;
			this.Freq_Label.Location = new System.Drawing.Point(12, 9);
			this.Freq_Label.Name = "Freq_Label";
			// 
			// Freq_TrackBar
			// 
			this.Freq_TrackBar.Location = new System.Drawing.Point(12, 27);
			this.Freq_TrackBar.Maximum = 100;
			this.Freq_TrackBar.Name = "Freq_TrackBar";
			this.Freq_TrackBar.Size = new System.Drawing.Size(320, 45);
			this.Freq_TrackBar.TabIndex = 0;
			this.Freq_TrackBar.TickFrequency = 10;
			this.Freq_TrackBar.Value = 35;
			this.Freq_TrackBar.ValueChanged += new System.EventHandler(this.Freq_TrackBar_ValueChanged);
			// 
			// Volume_Label
			// 
			this.Volume_Label.AutoSize = true;
			this.Volume_Label.Location = new System.Drawing.Point(12, 75);
			this.Volume_Label.Name = "Volume_Label";
			// 
			// Volume_TrackBar
			// 
			this.Volume_TrackBar.Location = new System.Drawing.Point(12, 93);
			this.Volume_TrackBar.Maximum = 100;
			this.Volume_TrackBar.Name = "Volume_TrackBar";
			this.Volume_TrackBar.Size = new System.Drawing.Size(320, 45);
			this.Volume_TrackBar.TabIndex = 1;
			this.Volume_TrackBar.TickFrequency = 10;
			this.Volume_TrackBar.Value = 50;
			this.Volume_TrackBar.ValueChanged += new System.EventHandler(this.Volume_TrackBar_ValueChanged);
			// 
			// End_Bump_CheckBox
			// 
			this.End_Bump_CheckBox.AutoSize = true;
			this.End_Bump_CheckBox.Location = new System.Drawing.Point(15, 144);
			this.End_Bump_CheckBox.Name = "End_Bump_CheckBox";
			this.End_Bump_CheckBox.TabIndex = 2;
			this.End_Bump_CheckBox.Text = "End with bump";
			// 
			// Play_Button
			// 
			this.Play_Button.ForeColor = System.Drawing.Color.DarkGreen;
			this.Play_Button.Location = new System.Drawing.Point(12, 172);
			this.Play_Button.Name = "Play_Button";
			this.Play_Button.Size = new System.Drawing.Size(100, 23);
			this.Play_Button.TabIndex = 3;
			this.Play_Button.Text = "Play Tone";
			this.Play_Button.Click += new System.EventHandler(this.Play_Button_Click);
			// 
			// Sweep_Button
			// 
			this.Sweep_Button.ForeColor = System.Drawing.Color.DarkGreen;
			this.Sweep_Button.Location = new System.Drawing.Point(122, 172);
			this.Sweep_Button.Name = "Sweep_Button";
			this.Sweep_Button.Size = new System.Drawing.Size(100, 23);
			this.Sweep_Button.TabIndex = 4;
			this.Sweep_Button.Text = "Sweep";
			this.Sweep_Button.Click += new System.EventHandler(this.Sweep_Button_Click);
			// 
			// Close_Button
			// 
			this.Close_Button.BackColor = System.Drawing.Color.Gold;
			this.Close_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close_Button.Location = new System.Drawing.Point(232, 172);
			this.Close_Button.Name = "Close_Button";
			this.Close_Button.Size = new System.Drawing.Size(100, 23);
			this.Close_Button.TabIndex = 5;
			this.Close_Button.Text = "Close";
			// 
			// BKTestDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Close_Button;
			this.ClientSize = new System.Drawing.Size(344, 207);
			this.Controls.Add(this.Freq_Label);
			this.Controls.Add(this.Freq_TrackBar);
			this.Controls.Add(this.Volume_Label);
			this.Controls.Add(this.Volume_TrackBar);
			this.Controls.Add(this.End_Bump_CheckBox);
			this.Controls.Add(this.Play_Button);
			this.Controls.Add(this.Sweep_Button);
			this.Controls.Add(this.Close_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BKTestDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.Freq_TrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Volume_TrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
