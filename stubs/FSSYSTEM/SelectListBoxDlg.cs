// Stand-in for FSSYSTEM.SelectListBoxDlg of the suite's shared helper library: a list of items of
// which one or several rows are chosen, OK and Cancel.
using System;
using System.Collections;
using System.Windows.Forms;

namespace FSSYSTEM
{
	public class SelectListBoxDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox Select_ListBox;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;

		//	single_select: only one row can be chosen; selected: indices of rows chosen at the
		//	start (null for none)
		public SelectListBoxDlg(string title, bool single_select, ArrayList items, ArrayList selected)
		{
			InitializeComponent();

			this.Text = title;

			if (single_select)
				Select_ListBox.SelectionMode = SelectionMode.One;

			foreach (object item in items)
				Select_ListBox.Items.Add(item);

			if (selected != null)
			{
				foreach (int index in selected)
					Select_ListBox.SetSelected(index, true);
			}
		}

		//	The chosen rows' indices; first_only keeps only the first of them.
		public ArrayList Get_List_Result(bool first_only)
		{
			ArrayList result = new ArrayList();

			foreach (int index in Select_ListBox.SelectedIndices)
			{
				result.Add(index);
				if (first_only) break;
			}

			return result;
		}

		private void InitializeComponent()
		{
			this.Select_ListBox = new System.Windows.Forms.ListBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Select_ListBox
			// 
			this.Select_ListBox.FormattingEnabled = true;
			this.Select_ListBox.HorizontalScrollbar = true;
			this.Select_ListBox.Location = new System.Drawing.Point(12, 12);
			this.Select_ListBox.Name = "Select_ListBox";
			this.Select_ListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.Select_ListBox.Size = new System.Drawing.Size(360, 264);
			this.Select_ListBox.TabIndex = 0;
			// 
			// OK_Button
			// 
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Location = new System.Drawing.Point(216, 286);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 23);
			this.OK_Button.TabIndex = 1;
			this.OK_Button.Text = "OK";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(297, 286);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
			this.Cancel_Button.TabIndex = 2;
			this.Cancel_Button.Text = "Cancel";
			// 
			// SelectListBoxDlg
			// 
			this.AcceptButton = this.OK_Button;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(384, 321);
			this.Controls.Add(this.Select_ListBox);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectListBoxDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
