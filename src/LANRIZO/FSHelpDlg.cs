/*
 * Dialog that shows a text file from the folder in BKForm.OpusFSI_Path, read-only, under the
 * caller's title; the OK button sets DialogResult.OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LANRIZO
{
	/// <summary>
	/// Shows a help text from the FSI folder, read-only.
	/// </summary>
	public class FSHelpDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox Help_TextBox;
		private System.Windows.Forms.Button OK_Button;

		public FSHelpDlg(string title, string file)
		{
			InitializeComponent();

			this.Text = title;

			string fspec = BKForm.OpusFSI_Path + "\\" + file;

			try
			{
				// Line ends are first reduced to bare \n and then all widened to \r\n, so Unix or
				// mixed endings also break into lines; for example "a\nb\r\n" becomes
				// "a\r\nb\r\n".
				Help_TextBox.Text = File.ReadAllText(fspec).Replace("\r\n", "\n").Replace("\n", "\r\n");
			}
			catch (IOException)
			{
				Help_TextBox.Text = "Could not find the help file " + fspec;
			}

			Help_TextBox.Select(0, 0);
		}

		private void InitializeComponent()
		{
			this.Help_TextBox = new System.Windows.Forms.TextBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Help_TextBox
			// 
			this.Help_TextBox.Location = new System.Drawing.Point(12, 12);
			this.Help_TextBox.Multiline = true;
			this.Help_TextBox.Name = "Help_TextBox";
			this.Help_TextBox.ReadOnly = true;
			this.Help_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.Help_TextBox.Size = new System.Drawing.Size(560, 340);
			this.Help_TextBox.TabIndex = 1;
			this.Help_TextBox.TabStop = false;
			// 
			// OK_Button
			// 
			this.OK_Button.BackColor = System.Drawing.Color.Gold;
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Location = new System.Drawing.Point(497, 362);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 23);
			this.OK_Button.TabIndex = 0;
			this.OK_Button.Text = "OK";
			// 
			// FSHelpDlg
			// 
			this.AcceptButton = this.OK_Button;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 397);
			this.Controls.Add(this.Help_TextBox);
			this.Controls.Add(this.OK_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FSHelpDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
