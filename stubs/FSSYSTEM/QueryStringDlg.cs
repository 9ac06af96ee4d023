// Stand-in for FSSYSTEM.QueryStringDlg of the suite's shared helper library: a text box holding
// the given text, OK and Cancel.
using System;
using System.Windows.Forms;

namespace FSSYSTEM
{
	public class QueryStringDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox Query_TextBox;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;

		public QueryStringDlg(string title, string text)
		{
			InitializeComponent();

			this.Text = title;
			Query_TextBox.Text = text;
		}

		public string Get_Result()
		{
			return Query_TextBox.Text;
		}

		private void InitializeComponent()
		{
			this.Query_TextBox = new System.Windows.Forms.TextBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Query_TextBox
			// 
			this.Query_TextBox.Location = new System.Drawing.Point(12, 12);
			this.Query_TextBox.Name = "Query_TextBox";
			this.Query_TextBox.Size = new System.Drawing.Size(300, 20);
			this.Query_TextBox.TabIndex = 0;
			// 
			// OK_Button
			// 
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Location = new System.Drawing.Point(156, 44);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 23);
			this.OK_Button.TabIndex = 1;
			this.OK_Button.Text = "OK";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(237, 44);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
			this.Cancel_Button.TabIndex = 2;
			this.Cancel_Button.Text = "Cancel";
			// 
			// QueryStringDlg
			// 
			this.AcceptButton = this.OK_Button;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(324, 79);
			this.Controls.Add(this.Query_TextBox);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QueryStringDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
