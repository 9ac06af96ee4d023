// Stand-in for FSSYSTEM.QueryDlg of the suite's shared helper library: a question with Yes and No.
using System;
using System.Windows.Forms;

namespace FSSYSTEM
{
	public class QueryDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label Question_Label;
		private System.Windows.Forms.Button Yes_Button;
		private System.Windows.Forms.Button No_Button;

		public QueryDlg(string title, string question)
		{
			InitializeComponent();

			this.Text = title;
			Question_Label.Text = question;
		}

		private void InitializeComponent()
		{
			this.Question_Label = new System.Windows.Forms.Label();
			this.Yes_Button = new System.Windows.Forms.Button();
			this.No_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Question_Label
			// 
			this.Question_Label.Location = new System.Drawing.Point(12, 12);
			this.Question_Label.Name = "Question_Label";
			this.Question_Label.Size = new System.Drawing.Size(300, 40);
			this.Question_Label.TabIndex = 0;
			// 
			// Yes_Button
			// 
			this.Yes_Button.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Yes_Button.Location = new System.Drawing.Point(156, 60);
			this.Yes_Button.Name = "Yes_Button";
			this.Yes_Button.Size = new System.Drawing.Size(75, 23);
			this.Yes_Button.TabIndex = 1;
			this.Yes_Button.Text = "Yes";
			// 
			// No_Button
			// 
			this.No_Button.DialogResult = System.Windows.Forms.DialogResult.No;
			this.No_Button.Location = new System.Drawing.Point(237, 60);
			this.No_Button.Name = "No_Button";
			this.No_Button.Size = new System.Drawing.Size(75, 23);
			this.No_Button.TabIndex = 2;
			this.No_Button.Text = "No";
			// 
			// QueryDlg
			// 
			this.AcceptButton = this.Yes_Button;
			this.CancelButton = this.No_Button;
			this.ClientSize = new System.Drawing.Size(324, 95);
			this.Controls.Add(this.Question_Label);
			this.Controls.Add(this.Yes_Button);
			this.Controls.Add(this.No_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QueryDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
