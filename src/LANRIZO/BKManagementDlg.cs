/*
 * A modal dialog that lists the profiles held in BKProfile's static collections and lets the user
 * reorder, create, clone, rename and delete them, and edit each device's settings for a profile.
 * Loading fills the list and calls LanriZo.Suspend. Closing reselects the profile for the current
 * sim aircraft folder and calls LanriZo.Release, so the two calls bracket the dialog's life. List
 * row i stands for BKprofiledata[i], and row 0 is the default profile, which cannot be deleted,
 * renamed or moved. Changes to profile data are saved with BKForm.bkform.Save_PUP and then redrawn
 * with Update_Profile_List.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANRIZO
{
	public class BKManagementDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shows one fixed-width row per profile, and its SelectedIndex is used directly as the
		/// BKprofiledata index.
		/// </summary>
		private System.Windows.Forms.ListBox Select_ListBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Button Down_Button;
		private System.Windows.Forms.Button Up_Button;
		private System.Windows.Forms.Button Delete_Button;
		private System.Windows.Forms.Button Create_Button;
		private System.Windows.Forms.Button Clone_Button;
		private System.Windows.Forms.Button Edit_BK1_Button;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Edit_BK2_Button;
		private System.Windows.Forms.Button Edit_BK3_Button;
		private System.Windows.Forms.Button Rename_Button;
		private System.Windows.Forms.Button Help_Button;

		private System.ComponentModel.IContainer components = null;

		// Local variables

		private static LanriZo.BKDevice BK;

		// Public methods
		public BKManagementDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		// Private methods
		private void BKManagementDlg_Load(object sender, System.EventArgs e)
		{
			// Filling the list sets SelectedIndex, which normally raises
			// Select_ListBox_SelectedIndexChanged, so the buttons are enabled and a profile
			// selected before the form shows.
			Update_Profile_List();

			Refresh();

			// Suspend any BK activity

			LanriZo.Suspend();
		}

		private void BKManagementDlg_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) 
		{
			// Replaces the profile chosen while browsing the list with the one matched to the
			// sim's current aircraft folder.
			BKProfile.Select_Profile( FSIDATA.SimData.sim_aircraft_folder );
			LanriZo.Release();
		}

		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void Edit_BK1_Button_Click(object sender, System.EventArgs e)
		{
			// Get device

			BK = LanriZo.BKdevice[0];

			// The same enabled and nonzero deviceID test that greys out this button in
			// Select_ListBox_SelectedIndexChanged, checked again here.
			if ( !BK.enabled || BK.deviceID == 0)
				return;

			// Display form

			BKOptionsDlg options_dlg;
			
			// The argument is the device slot and matches the BKdevice index read above.
			options_dlg = new BKOptionsDlg( 0 );

			if ( options_dlg.ShowDialog() == DialogResult.OK )
			{
				// Check for startup warning

				if ( !LanriZo.user_warning_flag && !BKForm.test_flag )
				{
					// The flag is set before the warning is shown, so this dialog shows the
					// warning only while the flag is still false and test_flag is off.
					LanriZo.user_warning_flag = true;

					FSHelpDlg help_dlg = new FSHelpDlg( "LanriZo Power Amp Warning", "LanriZo_Warning.txt" );

					help_dlg.ShowDialog();
				}

				// Update_Profile runs before Save_PUP, so the save sees the profile after the
				// edit.
				BKProfile.Update_Profile();

				BKForm.bkform.Save_PUP();
			}

			return;
		}

		/// <summary>
		/// Same flow as the first device button, for slot 1.
		/// </summary>
		private void Edit_BK2_Button_Click(object sender, System.EventArgs e)
		{
			// Get device

			BK = LanriZo.BKdevice[1];

			if ( !BK.enabled || BK.deviceID == 0)
				return;

			// Display form

			BKOptionsDlg options_dlg = new BKOptionsDlg( 1 );

			if ( options_dlg.ShowDialog() == DialogResult.OK )
			{
				// Check for startup warning

				if ( !LanriZo.user_warning_flag && !BKForm.test_flag )
				{
					LanriZo.user_warning_flag = true;

					FSHelpDlg help_dlg = new FSHelpDlg( "LanriZo Power Amp Warning", "LanriZo_Warning.txt" );

					help_dlg.ShowDialog();
				}

				BKProfile.Update_Profile();

				BKForm.bkform.Save_PUP();
			}

			return;
		}

		/// <summary>
		/// Same flow as the first device button, for slot 2.
		/// </summary>
		private void Edit_BK3_Button_Click(object sender, System.EventArgs e)
		{
			// Get device

			BK = LanriZo.BKdevice[2];

			if ( !BK.enabled || BK.deviceID == 0)
				return;

			// Display form

			BKOptionsDlg options_dlg = new BKOptionsDlg( 2 );

			if ( options_dlg.ShowDialog() == DialogResult.OK )
			{
				// Check for startup warning

				if ( !LanriZo.user_warning_flag && !BKForm.test_flag )
				{
					LanriZo.user_warning_flag = true;

					FSHelpDlg help_dlg = new FSHelpDlg( "LanriZo Power Amp Warning", "LanriZo_Warning.txt" );

					help_dlg.ShowDialog();
				}

				BKProfile.Update_Profile();

				BKForm.bkform.Save_PUP();
			}

			return;
		}

		/// <summary>
		/// Works on BKProfile.selected_profile rather than on the list index, and the two are kept
		/// in step by the selection handler.
		/// </summary>
		private void Rename_Button_Click(object sender, System.EventArgs e)
		{
			// Display form

			BKProfile.BKProfileData profile_data = (BKProfile.BKProfileData)BKProfile.BKprofiledata[(int)BKProfile.selected_profile];
			
			string profile_name = profile_data.Name;

			FSSYSTEM.QueryStringDlg query_dlg = new FSSYSTEM.QueryStringDlg( "LanriZo Profile Name", profile_name );

			if ( query_dlg.ShowDialog() == DialogResult.OK )
			{
				string new_name = query_dlg.Get_Result();

                // An empty or unchanged name leaves the data alone, with no save and no redraw.
                if (new_name.Length > 0 && new_name != profile_name)
                {
                    profile_data.Name = new_name;

                    // Stores the edited entry back into BKprofiledata at the same index.
                    BKProfile.BKprofiledata[(int)BKProfile.selected_profile] = profile_data;

                    // Save profile parameters

                    BKForm.bkform.Save_PUP();

                    Update_Profile_List();
                }
			}

			return;
		}

		private void Delete_Button_Click(object sender, System.EventArgs e)
		{
			// Rejects no selection (-1), the default row 0 and any index past the last profile.
			if ( Select_ListBox.SelectedIndex <= 0 || Select_ListBox.SelectedIndex >= (int)BKProfile.nprofiles )
				return;
	
			// Display form

			FSSYSTEM.QueryDlg confirm_dlg = new FSSYSTEM.QueryDlg( "Confirm Delete", "Confirm you want to delete the selected profile" );

			if ( confirm_dlg.ShowDialog() == DialogResult.Yes )
			{
				// Delete selected profile

				if ( BKProfile.Delete_Profile( (uint)Select_ListBox.SelectedIndex ) )
					Update_Profile_List();
			}

			return;
		}

		/// <summary>
		/// Builds the new profile's aircraft-type names from the rows picked in the selection
		/// dialog.
		/// </summary>
		private void Create_Button_Click(object sender, System.EventArgs e)
		{
			// Initialize select aircraft list

			FSIDATA.FSIData.Load_Aircraft_Log();

			// Display form

			FSSYSTEM.SelectListBoxDlg select_dlg = new FSSYSTEM.SelectListBoxDlg( "Select Associated Aircraft Types", false, FSIDATA.FSIData.FS_Aircraft_List, null );

			if ( select_dlg.ShowDialog() == DialogResult.OK )
			{
				// Create profile

				ArrayList select_list = select_dlg.Get_List_Result( false );

				ArrayList names = new ArrayList( select_list.Count );

				for ( int i = 0; i < select_list.Count; i++ )
				{
					int select_index = (int)select_list[i];

					int ifsl = select_index;

					// Indices of 0 or less are dropped. For a selection of {0, 2, 5}, the names
					// come from FS_Aircraft_List[2] and [5].
					if ( select_index > 0 && ifsl > 0 && ifsl <= (int)FSIDATA.FSIData.FS_Aircraft_List.Count )
						names.Add( (string)FSIDATA.FSIData.FS_Aircraft_List[ifsl] );
				}

				// The list is redrawn only when Create_Profile reports success.
				if ( BKProfile.Create_Profile( names ) )
					Update_Profile_List();
			}

			return;
		}

		private void Clone_Button_Click(object sender, System.EventArgs e)
		{
			// Unlike delete, row 0 is allowed here, so the default profile can serve as the source
			// of a clone.
			if ( Select_ListBox.SelectedIndex < 0 || Select_ListBox.SelectedIndex >= (int)BKProfile.nprofiles )
				return;
	
			// Initialize select aircraft list

			FSIDATA.FSIData.Load_Aircraft_Log();

			// Display form

			FSSYSTEM.SelectListBoxDlg select_dlg = new FSSYSTEM.SelectListBoxDlg( "Select Associated Aircraft Types", false, FSIDATA.FSIData.FS_Aircraft_List, null );

			if ( select_dlg.ShowDialog() == DialogResult.OK )
			{
				// Clone profile

				ArrayList select_list = select_dlg.Get_List_Result( false );

				ArrayList names = new ArrayList( select_list.Count );

				for ( int i = 0; i < select_list.Count; i++ )
				{
					int select_index = (int)select_list[i];

					int ifsl = select_index;

					if ( select_index > 0 && ifsl > 0 && ifsl <= (int)FSIDATA.FSIData.FS_Aircraft_List.Count )
						names.Add( (string)FSIDATA.FSIData.FS_Aircraft_List[ifsl] );
				}

				// The profile at the highlighted list row is the source, and the picked aircraft
				// names go to the copy.
				if ( BKProfile.Clone_Profile( (uint)Select_ListBox.SelectedIndex, names ) )
					Update_Profile_List();
			}

			return;
		}

		private void Help_Button_Click(object sender, System.EventArgs e)
		{
			// Display Profile Help

			FSHelpDlg help_dlg = new FSHelpDlg( "LanriZo Profile Management", "LanriZo_Profiles.txt" );
			
			help_dlg.ShowDialog();

			// Moves focus back to OK after the modal help window closes.
			OK_Button.Focus();
		}

		private void Up_Button_Click(object sender, System.EventArgs e)
		{
			// Row 1 cannot move up because that would swap it with the default at row 0. With five
			// profiles, rows 2 to 4 can move up.
			if ( Select_ListBox.SelectedIndex <= 1 || Select_ListBox.SelectedIndex >= (int)BKProfile.nprofiles )
				return;
	
			// Update profile to new order 

			int from_index = Select_ListBox.SelectedIndex;

			int to_index = from_index - 1;

			BKProfile.BKProfileData from_data = (BKProfile.BKProfileData)BKProfile.BKprofiledata[from_index];

			BKProfile.BKProfileData to_data = (BKProfile.BKProfileData)BKProfile.BKprofiledata[to_index];

			// Set before the redraw because Update_Profile_List highlights selected_profile, so
			// the highlight follows the moved row. Example: row 3 moves up and row 2 is then
			// highlighted.
			BKProfile.selected_profile = (uint)to_index;

			BKProfile.BKprofiledata[from_index] = to_data;

			BKProfile.BKprofiledata[to_index] = from_data;

			// Saves the new order before the list is rebuilt from it.
			BKForm.bkform.Save_PUP();

			Update_Profile_List();
		}


		private void Down_Button_Click(object sender, System.EventArgs e)
		{
			// With five profiles, only rows 1 to 3 can move down. Row 4 is last and row 0 is the
			// default.
			if (Select_ListBox.SelectedIndex <= 0 || Select_ListBox.SelectedIndex >= (int)(BKProfile.nprofiles - 1) )
				return;
	
			// Update profile to new order 

			int from_index = Select_ListBox.SelectedIndex;

			int to_index = from_index + 1;

			BKProfile.BKProfileData from_data = (BKProfile.BKProfileData)BKProfile.BKprofiledata[from_index];

			BKProfile.BKProfileData to_data = (BKProfile.BKProfileData)BKProfile.BKprofiledata[to_index];

			// As in the up move, the highlight follows the moved profile to its new row.
			BKProfile.selected_profile = (uint)to_index;

			BKProfile.BKprofiledata[from_index] = to_data;

			BKProfile.BKprofiledata[to_index] = from_data;

			BKForm.bkform.Save_PUP();

			Update_Profile_List();
		}


		/// <summary>
		/// Builds each row from columns padded to a fixed width: a 3-digit index, the name padded
		/// to 34 or cut to 32 plus two spaces, a 2-digit count of aircraft types and the first
		/// type. For example, profile 7 named "Cub" with 3 types starts "007  Cub".
		/// </summary>
		private void Update_Profile_List()
		{
			// Fill the profile list box

			Select_ListBox.Items.Clear();

			// Add default profile

			string s = "000  ";

			s += "Default Profile".PadRight(34);

			s += "00  ";

			s += "All Aircraft".PadRight(34);

			Select_ListBox.Items.Add( s );

			// Add associated profiles

			for ( int i = 1; i < (int)BKProfile.nprofiles; i++ )
			{
				BKProfile.BKProfileData profile_data = (BKProfile.BKProfileData)BKProfile.BKprofiledata[i];

				s = i.ToString( "D3" ) + "  ";

				if ( profile_data.Name.Length <= 32 )
					s += profile_data.Name.PadRight(34);
				else
					s += profile_data.Name.Substring( 0, 32 ) + "  ";

				s += profile_data.NAircraftTypes.ToString("D2") + "  ";

				// Expects every non-default profile to hold at least one aircraft type entry.
				string name = (string)profile_data.AircraftTypes[0];

				if ( name.Length <= 32 )
					s += name.PadRight(34);
				else
					s += name.Substring( 0, 32 );

				Select_ListBox.Items.Add( s );
			}

			// Highlight the selected profile

			Select_ListBox.SelectedIndex = (int)BKProfile.selected_profile;

			return;
		}

		/// <summary>
		/// Keeps the button states and the selected profile in step with the highlighted row.
		/// </summary>
		private void Select_ListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Check for valid range

			if ( Select_ListBox.SelectedIndex >= (int)BKProfile.nprofiles )
				Select_ListBox.SelectedIndex = 0;

			// Bound default profile

			if ( Select_ListBox.SelectedIndex == 0 )
			{
				Delete_Button.Enabled = false;
				Rename_Button.Enabled = false;
			}
			else
			{
				Delete_Button.Enabled = true;
				Rename_Button.Enabled = true;
			}

			// Enable edit buttons for available devices

			BK = LanriZo.BKdevice[0];

			if ( !BK.enabled || BK.deviceID == 0)
				Edit_BK1_Button.Enabled = false;
			else
				Edit_BK1_Button.Enabled = true;

			BK = LanriZo.BKdevice[1];

			if ( !BK.enabled || BK.deviceID == 0)
				Edit_BK2_Button.Enabled = false;
			else
				Edit_BK2_Button.Enabled = true;

			BK = LanriZo.BKdevice[2];

			if ( !BK.enabled || BK.deviceID == 0)
				Edit_BK3_Button.Enabled = false;
			else
				Edit_BK3_Button.Enabled = true;

			// Select profile

			BKProfile.Select_Profile( (uint)Select_ListBox.SelectedIndex, true );

			return;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The list uses Courier New so the padded columns from Update_Profile_List line up.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BKManagementDlg));
			this.Select_ListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.Down_Button = new System.Windows.Forms.Button();
			this.Up_Button = new System.Windows.Forms.Button();
			this.Delete_Button = new System.Windows.Forms.Button();
			this.Create_Button = new System.Windows.Forms.Button();
			this.Clone_Button = new System.Windows.Forms.Button();
			this.Edit_BK1_Button = new System.Windows.Forms.Button();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Edit_BK2_Button = new System.Windows.Forms.Button();
			this.Edit_BK3_Button = new System.Windows.Forms.Button();
			this.Rename_Button = new System.Windows.Forms.Button();
			this.Help_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Select_ListBox
			// 
			this.Select_ListBox.BackColor = System.Drawing.Color.Gainsboro;
			this.Select_ListBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Select_ListBox.FormattingEnabled = true;
			this.Select_ListBox.HorizontalScrollbar = true;
			this.Select_ListBox.ItemHeight = 16;
			this.Select_ListBox.Location = new System.Drawing.Point(12, 12);
			this.Select_ListBox.Name = "Select_ListBox";
			this.Select_ListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.Select_ListBox.Size = new System.Drawing.Size(560, 340);
			this.Select_ListBox.TabIndex = 65;
			this.Select_ListBox.TabStop = false;
			this.Select_ListBox.UseTabStops = false;
			this.Select_ListBox.SelectedIndexChanged += new System.EventHandler(this.Select_ListBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(587, 155);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 73;
			this.label1.Text = "Order";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(582, 140);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(44, 13);
			this.label18.TabIndex = 72;
			this.label18.Text = "Change";
			// 
			// Down_Button
			// 
			this.Down_Button.Image = global::LANRIZO.Properties.Resources.ArrowDown;
			this.Down_Button.Location = new System.Drawing.Point(579, 78);
			this.Down_Button.Name = "Down_Button";
			this.Down_Button.Size = new System.Drawing.Size(48, 60);
			this.Down_Button.TabIndex = 71;
			this.Down_Button.UseVisualStyleBackColor = false;
			this.Down_Button.Click += new System.EventHandler(this.Down_Button_Click);
			// 
			// Up_Button
			// 
			this.Up_Button.Image = global::LANRIZO.Properties.Resources.ArrowUp;
			this.Up_Button.Location = new System.Drawing.Point(578, 12);
			this.Up_Button.Name = "Up_Button";
			this.Up_Button.Size = new System.Drawing.Size(48, 60);
			this.Up_Button.TabIndex = 70;
			this.Up_Button.UseVisualStyleBackColor = false;
			this.Up_Button.Click += new System.EventHandler(this.Up_Button_Click);
			// 
			// Delete_Button
			// 
			this.Delete_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Delete_Button.ForeColor = System.Drawing.Color.DarkRed;
			this.Delete_Button.Location = new System.Drawing.Point(12, 358);
			this.Delete_Button.Name = "Delete_Button";
			this.Delete_Button.Size = new System.Drawing.Size(62, 24);
			this.Delete_Button.TabIndex = 84;
			this.Delete_Button.Text = "Delete";
			this.Delete_Button.Click += new System.EventHandler(this.Delete_Button_Click);
			// 
			// Create_Button
			// 
			this.Create_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Create_Button.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Create_Button.Location = new System.Drawing.Point(80, 358);
			this.Create_Button.Name = "Create_Button";
			this.Create_Button.Size = new System.Drawing.Size(62, 24);
			this.Create_Button.TabIndex = 83;
			this.Create_Button.Text = "Create";
			this.Create_Button.Click += new System.EventHandler(this.Create_Button_Click);
			// 
			// Clone_Button
			// 
			this.Clone_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Clone_Button.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Clone_Button.Location = new System.Drawing.Point(148, 358);
			this.Clone_Button.Name = "Clone_Button";
			this.Clone_Button.Size = new System.Drawing.Size(62, 24);
			this.Clone_Button.TabIndex = 82;
			this.Clone_Button.Text = "Clone";
			this.Clone_Button.Click += new System.EventHandler(this.Clone_Button_Click);
			// 
			// Edit_BK1_Button
			// 
			this.Edit_BK1_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Edit_BK1_Button.ForeColor = System.Drawing.Color.DarkGreen;
			this.Edit_BK1_Button.Location = new System.Drawing.Point(296, 358);
			this.Edit_BK1_Button.Name = "Edit_BK1_Button";
			this.Edit_BK1_Button.Size = new System.Drawing.Size(88, 24);
			this.Edit_BK1_Button.TabIndex = 81;
			this.Edit_BK1_Button.Text = "Edit BK No.1";
			this.Edit_BK1_Button.Click += new System.EventHandler(this.Edit_BK1_Button_Click);
			// 
			// OK_Button
			// 
			this.OK_Button.BackColor = System.Drawing.Color.Gold;
			this.OK_Button.ForeColor = System.Drawing.SystemColors.ControlText;
			this.OK_Button.Location = new System.Drawing.Point(578, 358);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(49, 24);
			this.OK_Button.TabIndex = 80;
			this.OK_Button.Text = "OK";
			this.OK_Button.UseVisualStyleBackColor = false;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Edit_BK2_Button
			// 
			this.Edit_BK2_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Edit_BK2_Button.ForeColor = System.Drawing.Color.DarkGreen;
			this.Edit_BK2_Button.Location = new System.Drawing.Point(390, 358);
			this.Edit_BK2_Button.Name = "Edit_BK2_Button";
			this.Edit_BK2_Button.Size = new System.Drawing.Size(88, 24);
			this.Edit_BK2_Button.TabIndex = 85;
			this.Edit_BK2_Button.Text = "Edit BK No.2";
			this.Edit_BK2_Button.Click += new System.EventHandler(this.Edit_BK2_Button_Click);
			// 
			// Edit_BK3_Button
			// 
			this.Edit_BK3_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Edit_BK3_Button.ForeColor = System.Drawing.Color.DarkGreen;
			this.Edit_BK3_Button.Location = new System.Drawing.Point(484, 358);
			this.Edit_BK3_Button.Name = "Edit_BK3_Button";
			this.Edit_BK3_Button.Size = new System.Drawing.Size(88, 24);
			this.Edit_BK3_Button.TabIndex = 86;
			this.Edit_BK3_Button.Text = "Edit BK No.3";
			this.Edit_BK3_Button.Click += new System.EventHandler(this.Edit_BK3_Button_Click);
			// 
			// Rename_Button
			// 
			this.Rename_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Rename_Button.ForeColor = System.Drawing.Color.DarkGreen;
			this.Rename_Button.Location = new System.Drawing.Point(216, 358);
			this.Rename_Button.Name = "Rename_Button";
			this.Rename_Button.Size = new System.Drawing.Size(74, 24);
			this.Rename_Button.TabIndex = 87;
			this.Rename_Button.Text = "Rename";
			this.Rename_Button.Click += new System.EventHandler(this.Rename_Button_Click);
			// 
			// Help_Button
			// 
			this.Help_Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Help_Button.BackgroundImage")));
			this.Help_Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Help_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Help_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Help_Button.ForeColor = System.Drawing.SystemColors.Control;
			this.Help_Button.Location = new System.Drawing.Point(586, 191);
			this.Help_Button.Name = "Help_Button";
			this.Help_Button.Size = new System.Drawing.Size(32, 32);
			this.Help_Button.TabIndex = 94;
			this.Help_Button.TabStop = false;
			this.Help_Button.Click += new System.EventHandler(this.Help_Button_Click);
			// 
			// BKManagementDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(636, 389);
			this.Controls.Add(this.Help_Button);
			this.Controls.Add(this.Rename_Button);
			this.Controls.Add(this.Edit_BK3_Button);
			this.Controls.Add(this.Edit_BK2_Button);
			this.Controls.Add(this.Delete_Button);
			this.Controls.Add(this.Create_Button);
			this.Controls.Add(this.Clone_Button);
			this.Controls.Add(this.Edit_BK1_Button);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.Down_Button);
			this.Controls.Add(this.Up_Button);
			this.Controls.Add(this.Select_ListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BKManagementDlg";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fabrikam FSI - LanriZo Profile Management";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BKManagementDlg_FormClosing);
			this.Load += new System.EventHandler(this.BKManagementDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
