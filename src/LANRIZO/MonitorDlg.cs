using System;
using System.Drawing;
using System.Windows.Forms;
using FSSYSTEM;

namespace LANRIZO
{
	/// <summary>
	/// The Spy window: one line for each message that the program writes while BKForm.monitoring is
	/// set. Its place, size, font, opacity and top-most state are the monitor settings that BKForm
	/// keeps in LANRIZO.DAT.
	/// </summary>
	public class MonitorDlg : System.Windows.Forms.Form
	{
		public delegate void Dispose_Delegate();

		public enum Type { Default, INFO, EXCEPTION, BK, BK0, BK1, BK2 }

		private System.Windows.Forms.ListBox Monitor_ListBox;

		private Dispose_Delegate on_close;

		public MonitorDlg(string title, Dispose_Delegate on_close)
		{
			InitializeComponent();

			this.Text = title.Length > 0 ? title : "LanriZo Monitor";
			this.on_close = on_close;
		}

		//
		//	Called from any thread: the line is handed to the window's own thread.
		//
		public void Display_Msg(Type type, string msg, string detail, string data)
		{
			string line = DateTime.Now.ToString("HH:mm:ss.fff") + "  " + type.ToString().PadRight(9) + " " + msg;

			if (!BKForm.monitor_hide_detail && detail.Length > 0) line += "  " + detail;
			if (!BKForm.monitor_hide_data && data.Length > 0) line += "  " + data;

			try
			{
				BeginInvoke(new MethodInvoker(delegate
				{
					Monitor_ListBox.TopIndex = Monitor_ListBox.Items.Add(line);
				}));
			}
			catch
			{
				// The window is closing: the line is dropped.
			}
		}

		public void Abort()
		{
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(Close));
			else Close();
		}

		private void MonitorDlg_Load(object sender, EventArgs e)
		{
			FSSystem.PositionForm(this, ref BKForm.monitor_xpos, ref BKForm.monitor_ypos);

			if (BKForm.monitor_width > 0 && BKForm.monitor_height > 0)
				Size = new Size(BKForm.monitor_width, BKForm.monitor_height);

			Monitor_ListBox.Font = BKForm.monitor_font;
			Opacity = BKForm.monitor_opacity / 100.0;
			TopMost = BKForm.monitor_topmost;

			// Only from now on: the window moves while it is being created, before it is placed.
			Move += new EventHandler(MonitorDlg_Move_Resize);
			Resize += new EventHandler(MonitorDlg_Move_Resize);
		}

		//
		//	Place and size are written back for Save_PUP, except while minimised.
		//
		private void MonitorDlg_Move_Resize(object sender, EventArgs e)
		{
			if (WindowState != FormWindowState.Normal) return;

			BKForm.monitor_xpos = Location.X;
			BKForm.monitor_ypos = Location.Y;
			BKForm.monitor_width = Width;
			BKForm.monitor_height = Height;
		}

		private void MonitorDlg_FormClosed(object sender, FormClosedEventArgs e)
		{
			on_close();
		}

		private void InitializeComponent()
		{
			this.Monitor_ListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// Monitor_ListBox
			// 
			this.Monitor_ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Monitor_ListBox.HorizontalScrollbar = true;
			this.Monitor_ListBox.IntegralHeight = false;
			this.Monitor_ListBox.Name = "Monitor_ListBox";
			this.Monitor_ListBox.TabIndex = 0;
			// 
			// MonitorDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.Monitor_ListBox);
			this.Name = "MonitorDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MonitorDlg_FormClosed);
			this.Load += new System.EventHandler(this.MonitorDlg_Load);
			this.ResumeLayout(false);
		}
	}
}
