/*
 * Runs the LanriZo control window. On load it finds the Opus FSI folder, starts fsigencom, sim
 * data, the LanriZo devices and audio enumeration, reads LANRIZO.DAT, fills three matching device
 * panels, and then starts a 100 ms supervisor timer. The supervisor's first tick applies the saved
 * enable states and selects profile 0. Later ticks poll the BKData flags and the selected profile,
 * and update the read-outs and LanriZo control when they change. Panel edits reach
 * LanriZo.BKdevice only through Get_Settings, which runs before the profile manager, before each
 * audio test and on close. On close, settings are written back to LANRIZO.DAT in the same field
 * order Load_PUP reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using FSIDATA;
using FSSYSTEM;

namespace LANRIZO
{
	/// <summary>
	/// Main window: holds the three LanriZo setups, runs the 100 ms supervisor, and loads and
	/// saves LANRIZO.DAT in the FSI folder.
	/// </summary>
	public class BKForm : Form
	{
		/// <summary>
		/// Passed to fsigencom_init as its second argument when the interface is opened.
		/// </summary>
		public const uint BUILD_NUMBER = 3232334162U;
		/// <summary>
		/// VERSION and MINOR_VERSION are written into the LANRIZO.DAT header, and Load_PUP rejects
		/// files stamped with a newer pair.
		/// </summary>
		public const float VERSION = 1.07f;
		public const uint MINOR_VERSION = 0U;

		/// <summary>
		/// Default only; Find_OpusFSI_Path overwrites it during load, and both the DLL check and
		/// the settings file path are built from it.
		/// </summary>
		public static string OpusFSI_Path = "c:\\OpusFSI_v6";
		public static bool test_flag = false;

		/// <summary>
		/// Set in BKForm_Load so that static members such as Update_Aircraft_Type can reach the
		/// form's controls; it is null before the form loads.
		/// </summary>
		public static BKForm bkform = null;

		/// <summary>
		/// Set for the length of a Supervisor tick, so a tick that arrives before the previous one
		/// returns is dropped.
		/// </summary>
		private static bool super_busy = false;
		private static bool initialised = false;
		private static bool gencom_initialised = false;
		/// <summary>
		/// Starts at 0xffffffff so the first supervisor pass after initialisation sees a change and
		/// fills the profile read-outs.
		/// </summary>
		private static uint last_selected_profile = 0xffffffff;
		private static bool last_control_enable = false;
		private static bool last_user_enable = false;
		/// <summary>
		/// Armed by Initialise_Program; Supervisor enables LanriZo control once 3 seconds have
		/// passed from delay_timetag, unless a control-flag change clears it first.
		/// </summary>
		private static bool delay_enable = false;
		static DateTime delay_timetag;

		private System.ComponentModel.IContainer components;
		private GroupBox groupBox3;
		private CheckBox BK3_Enable_CheckBox;
		private Button BK3_Test_Button;
		private ComboBox BK3_Audio_Device_ComboBox;
		private ComboBox BK3_DHM_Axis_ComboBox;
		private GroupBox groupBox2;
		private CheckBox BK2_Enable_CheckBox;
		private Button BK2_Test_Button;
		private ComboBox BK2_Audio_Device_ComboBox;
		private ComboBox BK2_DHM_Axis_ComboBox;
		private GroupBox groupBox1;
		private CheckBox BK1_Enable_CheckBox;
		private Button BK1_Test_Button;
		private ComboBox BK1_Audio_Device_ComboBox;
		private ComboBox BK1_DHM_Axis_ComboBox;
		private Button Spy_Button;
		private TextBox Control_State_TextBox;
		private TextBox User_State_TextBox;
		private TextBox Aircraft_Type_TextBox;
		private Label label21;
		private TextBox Profile_TextBox;
		private Label label1;
		private ComboBox Aircraft_List_ComboBox;
		private Label label2;
		private Button Profile_Button;

		/// <summary>
		/// Shared scratch reference to the LanriZo.BKdevice entry currently being read or edited by
		/// whichever method ran last.
		/// </summary>
		static private LanriZo.BKDevice BK;

		public BKForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns 1 on success; Gencom_Init treats any other result as a failure and leaves
		/// gencom_initialised false.
		/// </summary>
		[DllImport("fsigencom.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int fsigencom_init(byte mode, uint bn, char[] path);

		[DllImport("fsigencom.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void fsigencom_abort(ushort taskid);

		public static MonitorDlg spy = null;
		public static bool monitoring = false;
		/// <summary>
		/// The -1 defaults stand until Load_PUP reads saved values; together with the other monitor
		/// fields they are persisted by Save_PUP.
		/// </summary>
		public static int monitor_xpos = -1;
		public static int monitor_ypos = -1;
		public static int monitor_width = -1;
		public static int monitor_height = -1;
		public static bool monitor_hide_detail = true;
		public static bool monitor_hide_data = true;
		public static Font monitor_font = new Font("Courier New", 9.0f);
		public static byte monitor_opacity = 100;
		public static bool monitor_topmost = true;
		public static int bkform_xpos = -1;
		public static int bkform_ypos = -1;

		/// <summary>
		/// Seeded from the current millisecond, so the seed is always in the range 0 to 999.
		/// </summary>
		public static Random rand = new Random(DateTime.Now.Millisecond);
		public static double rand_double = 1.0;

		/// <summary>
		/// The order matters: the FSI path must be known before Gencom_Init and Load_PUP use it,
		/// and the audio devices must be counted before the saved device IDs are clamped and the
		/// device lists are filled.
		/// </summary>
		private void BKForm_Load(object sender, EventArgs e)
		{
			bkform = this;

			// initialise process flags

			initialised = false;
			gencom_initialised = false;
			last_selected_profile = 0xffffffff;
			last_control_enable = false;
			last_user_enable = false;

			// find Opus FSI v6 path

			Find_OpusFSI_Path();

			// initialise FSI interfaces

			Gencom_Init();

			// initialise access to sim data

			SimData.Initialise();

			// initialise LanriZo devices

			LanriZo.Initialise();

			// initialise audio devices

			AudioDevice.GetNumDevices();

			// load program user settings file
			// (contains all setup info for LanriZo devices and profiles)

			Load_PUP();

			// aircraft & profile read-outs

			Aircraft_Type_TextBox.Text = "Unknown";
			Profile_TextBox.Text = "Default Profile";
			Aircraft_List_ComboBox.Items.Add("All Aircraft");
			Aircraft_List_ComboBox.SelectedIndex = 0;

			// display LanriZo setups on dialog

			BK = LanriZo.BKdevice[0];

			// The axis list has three entries (indexes 0 to 2), so any stored value above 2 falls
			// back to 1, the Y axis.
			if (BK.dhm_axis > 2) BK.dhm_axis = 1;
			// Item 0 of the audio list is "No Audio Device Assigned", so deviceID is used directly
			// as the list index. For example, with 2 devices a stored ID of 5 becomes 2, which
			// selects the second device.
			if (BK.deviceID > AudioDevice.NumDevices) BK.deviceID = AudioDevice.NumDevices;

			BK1_Enable_CheckBox.Checked = BK.enabled ? true : false;

			BK1_DHM_Axis_ComboBox.Items.Add("DHM X Axis : Left/Right Motion");
			BK1_DHM_Axis_ComboBox.Items.Add("DHM Y Axis : Up/Down Motion");
			BK1_DHM_Axis_ComboBox.Items.Add("DHM Z Axis : Fwd/Bwd Motion");
			BK1_DHM_Axis_ComboBox.SelectedIndex = BK.dhm_axis;

			BK1_Audio_Device_ComboBox.Items.Add("No Audio Device Assigned");
			for (int id = 0 ; id < AudioDevice.NumDevices ; ++ id)
				BK1_Audio_Device_ComboBox.Items.Add((String)AudioDevice.DeviceName[id]);
			BK1_Audio_Device_ComboBox.SelectedIndex = (int)BK.deviceID;

			BK = LanriZo.BKdevice[1];

			if (BK.dhm_axis > 2) BK.dhm_axis = 1;
			if (BK.deviceID > AudioDevice.NumDevices) BK.deviceID = AudioDevice.NumDevices;

			BK2_Enable_CheckBox.Checked = BK.enabled ? true : false;

			BK2_DHM_Axis_ComboBox.Items.Add("DHM X Axis : Left/Right Motion");
			BK2_DHM_Axis_ComboBox.Items.Add("DHM Y Axis : Up/Down Motion");
			BK2_DHM_Axis_ComboBox.Items.Add("DHM Z Axis : Fwd/Bwd Motion");
			BK2_DHM_Axis_ComboBox.SelectedIndex = BK.dhm_axis;

			BK2_Audio_Device_ComboBox.Items.Add("No Audio Device Assigned");
			for (int id = 0 ; id < AudioDevice.NumDevices ; ++ id)
				BK2_Audio_Device_ComboBox.Items.Add((String)AudioDevice.DeviceName[id]);
			BK2_Audio_Device_ComboBox.SelectedIndex = (int)BK.deviceID;

			BK = LanriZo.BKdevice[2];

			if (BK.dhm_axis > 2) BK.dhm_axis = 1;
			if (BK.deviceID > AudioDevice.NumDevices) BK.deviceID = AudioDevice.NumDevices;

			BK3_Enable_CheckBox.Checked = BK.enabled ? true : false;

			BK3_DHM_Axis_ComboBox.Items.Add("DHM X Axis : Left/Right Motion");
			BK3_DHM_Axis_ComboBox.Items.Add("DHM Y Axis : Up/Down Motion");
			BK3_DHM_Axis_ComboBox.Items.Add("DHM Z Axis : Fwd/Bwd Motion");
			BK3_DHM_Axis_ComboBox.SelectedIndex = BK.dhm_axis;

			BK3_Audio_Device_ComboBox.Items.Add("No Audio Device Assigned");
			for (int id = 0 ; id < AudioDevice.NumDevices ; ++ id)
				BK3_Audio_Device_ComboBox.Items.Add((String)AudioDevice.DeviceName[id]);
			BK3_Audio_Device_ComboBox.SelectedIndex = (int)BK.deviceID;

			// start supervisor timer

			super_busy = false;
			// A Windows Forms timer raises Tick on the UI thread, so Supervisor can update
			// controls directly.
			System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
			timer1.Tick += new System.EventHandler(Supervisor);
			timer1.Interval = 100;
			timer1.Start();
		}

		private void BKForm_Move(object sender, EventArgs e)
		{
			// Position is recorded only while the window is not minimized, so the value saved is
			// the normal on-screen location.
			if (WindowState != FormWindowState.Minimized)
			{
				bkform_xpos = Location.X;
				bkform_ypos = Location.Y;
			}
		}

		/// <summary>
		/// LanriZo.Abort runs before Get_Settings, and fsigencom is closed before the file is
		/// saved. The monitor closes last because Save_PUP has already stored whether it was open.
		/// </summary>
		private void BKForm_FormClosing(object sender, FormClosingEventArgs e)
		{

			LanriZo.Abort();	// shutdown active LanriZo devices

			Get_Settings();		// load dialog settings for program exit

			Gencom_Abort();		// close FSI services

			Save_PUP();			// save program user data

			if (monitoring)
				spy.Close();
		}

		/// <summary>
		/// Runs only once per successful open; a failed open leaves the flag false, so a later call
		/// tries again.
		/// </summary>
		public void Gencom_Init()
		{
			if (gencom_initialised)
				return;

			char[] fsipath;

			// The DLL gets a null-terminated character array. An empty path becomes ".", the
			// current directory.
			if (OpusFSI_Path.Length == 0)
				fsipath = (".\0").ToCharArray();
			else fsipath = (OpusFSI_Path + '\0').ToCharArray();

			if (fsigencom_init(14, BUILD_NUMBER, fsipath) == 1)
				gencom_initialised = true;
		}

		public void Gencom_Abort()
		{
			if (gencom_initialised)
				fsigencom_abort(14);
		}

		/// <summary>
		/// Static and uses bkform, so it must not be called before BKForm_Load has run.
		/// </summary>
		public static void Update_Aircraft_Type()
		{
			if (SimData.sim_aircraft_folder.Length == 0)
			{
				bkform.Aircraft_Type_TextBox.Text = "Unknown";
				return;
			}

			bkform.Aircraft_Type_TextBox.Text = SimData.sim_aircraft_folder;
		}

		/// <summary>
		/// Run on the first supervisor tick, after the form is shown.
		/// </summary>
		private void Initialise_Program()
		{

			// The assignment records the current control flag in last_control_enable and tests it
			// at once, so Supervisor will only act on later changes. Control itself is not enabled
			// here; that waits for the 3-second delay armed at the end of this method.
			if (last_control_enable = BKData.bk_control_enabled)	// LanriZo Control
			{
				Control_State_TextBox.BackColor = Color.LightGreen;
				Control_State_TextBox.ForeColor = Color.Black;
				Control_State_TextBox.Text = "Control Enabled";
			} else
			{
				Control_State_TextBox.BackColor = Color.DarkRed;
				Control_State_TextBox.ForeColor = Color.White;
				Control_State_TextBox.Text = "Control Disabled";
			}

			if (last_user_enable = BKData.bk_user_enabled)			// User LanriZo Enable
			{
				User_State_TextBox.BackColor = Color.LightGreen;
				User_State_TextBox.ForeColor = Color.Black;
				User_State_TextBox.Text = "User Enabled";
			} else
			{
				User_State_TextBox.BackColor = Color.DarkRed;
				User_State_TextBox.ForeColor = Color.White;
				User_State_TextBox.Text = "User Disabled";
			}

			BK = LanriZo.BKdevice[0];						// LanriZo No.1
			if (!BK.enabled)
				LanriZo.Disable(0);
			else LanriZo.Enable(0);

			BK = LanriZo.BKdevice[1];						// LanriZo No.2
			if (!BK.enabled)
				LanriZo.Disable(1);
			else LanriZo.Enable(1);

			BK = LanriZo.BKdevice[2];						// LanriZo No.3
			if (!BK.enabled)
				LanriZo.Disable(2);
			else LanriZo.Enable(2);

			// Starts the 3-second countdown that Supervisor checks before enabling control.
			delay_enable = true;
			delay_timetag = DateTime.Now;

		}

		/// <summary>
		/// Search order: the folder this assembly runs from, if its upper-cased path is not
		/// C:\OPUSFSI_V6_DEV and FindSubString finds OPUSFSI_V6 in it. Next comes the program's own
		/// drive with \OpusFSI_v6, then drives c, d and e, then every other letter from a to z. A
		/// candidate is accepted only if Validate_OpusFSI_Path finds FSIGENCOM.DLL in it.
		/// </summary>
		private bool Find_OpusFSI_Path()
		{
			string exec = System.Reflection.Assembly.GetExecutingAssembly().Location;
			exec = Path.GetDirectoryName(exec).ToUpper();
			if (exec != "C:\\OPUSFSI_V6_DEV")
				if (FSSystem.FindSubString("OPUSFSI_V6", exec) >= 0)
				{
					// Because the directory was upper-cased, a match here stores the path in upper
					// case, such as D:\APPS\OPUSFSI_V6.
					OpusFSI_Path = exec;
					if (Validate_OpusFSI_Path()) return true;
				}
		
			exec = Path.GetDirectoryName(Application.ExecutablePath);

			string substr = ":\\OpusFSI_v6";
			char pathchar = exec[0];
			// Only a drive-letter path qualifies: for example, E:\Tools gives E:\OpusFSI_v6. A
			// path like \\server\share skips this step.
			if (exec[1] == ':')
				if ((pathchar >= 'a' && pathchar <= 'z') ||
					(pathchar >= 'A' && pathchar <= 'Z'))
				{
					OpusFSI_Path = pathchar + substr;
					if (Validate_OpusFSI_Path()) return true;
				}

			OpusFSI_Path = "c" + substr;
			if (Validate_OpusFSI_Path()) return true;

			OpusFSI_Path = "d" + substr;
			if (Validate_OpusFSI_Path()) return true;

			OpusFSI_Path = "e" + substr;
			if (Validate_OpusFSI_Path()) return true;

			for (char substitute = 'a' ; substitute <= 'z' ; ++substitute)
			{
				if (substitute == 'c' || substitute == 'd' || substitute == 'e')
					continue;

				OpusFSI_Path = substitute + substr;
				if (Validate_OpusFSI_Path()) return true;
			}

			// When no drive holds the DLL, the method returns false and the path falls back to
			// drive c.
			OpusFSI_Path = "c" + substr;
			return false;
		}

		private bool Validate_OpusFSI_Path()
		{
			try
			{
				// Exceptions from the file check are treated the same as a missing file.
				if (File.Exists(OpusFSI_Path + "\\FSIGENCOM.DLL"))
					return true;
			} catch {}
			return false;
		}

		/// <summary>
		/// Defaults are set first, so a missing, unreadable or newer file leaves them in place. Any
		/// exception stops reading at that point, and values already read are kept.
		/// </summary>
		private void Load_PUP()		// load program user settings
		{
			FileStream iostr = null;

			BKProfile.Initialise_BKDefaultData();	// set configuration defaults

			FormWindowState fswindow = FormWindowState.Normal;
			BinaryReader fpin = null;

			try { iostr = new FileStream(OpusFSI_Path + "\\LANRIZO.DAT",
										FileMode.Open, FileAccess.Read, FileShare.Read);

				try { fpin = new BinaryReader(iostr);

				// 205 is the header byte written by Save_PUP; a file starting with any other byte
				// is ignored.
				if (fpin.ReadByte() == 205) 	// data header check
				{
					float version = fpin.ReadSingle();
					UInt32 minor_version = fpin.ReadUInt32();

					// Files from a newer program are rejected. For example, a file stamped 1.08,
					// or 1.07 with minor version 1, is skipped by this 1.07/0 build.
					if (version > VERSION || (version == VERSION && minor_version > MINOR_VERSION))
					{
						iostr.Close();
						return;
					}

					// Every read from here on must follow the exact order and types of the writes
					// in Save_PUP, or all later fields will be misread.
					fswindow = (FormWindowState)fpin.ReadInt32();

					bkform_xpos = fpin.ReadInt32();
					bkform_ypos = fpin.ReadInt32();

					monitoring = fpin.ReadBoolean();
					monitor_xpos = fpin.ReadInt32();
					monitor_ypos = fpin.ReadInt32();
					monitor_hide_data = fpin.ReadBoolean();
					monitor_hide_detail = fpin.ReadBoolean();
					monitor_width = fpin.ReadInt32();
					monitor_height = fpin.ReadInt32();
					monitor_opacity = fpin.ReadByte();
					monitor_topmost = fpin.ReadBoolean();

					String mfontname = fpin.ReadString();
					float mfontsize = fpin.ReadSingle();
					// The saved font is used only when it has a name and a size from 8 to 72
					// points; otherwise the Courier New 9 default stays.
					if (mfontname.Length > 0 && mfontsize >= 8.0f && mfontsize <= 72.0f)
						monitor_font = new Font(mfontname, mfontsize);

					if (monitoring)
					{
						// Spy_Button_Click toggles the monitor, so the flag is cleared first to
						// make the call open it.
						monitoring = false;
						Spy_Button_Click(this, null);
					}

					LanriZo.master_volume = fpin.ReadByte();
					LanriZo.user_warning_flag = fpin.ReadBoolean();

					// Version numbers are passed on so the device and profile loaders can read
					// older layouts.
					LanriZo.Load_BKDevices(fpin, version, minor_version);

					BKProfile.Load_Profiles(fpin, version, minor_version);
				}} catch {}
				if (fpin != null)
					fpin.Close();
			} catch {}
			if (iostr != null)
				iostr.Close();

			// A saved Maximized state is turned into Minimized; only Normal and Minimized are
			// restored.
			if (fswindow != FormWindowState.Normal && fswindow != FormWindowState.Minimized)
				fswindow = FormWindowState.Minimized;

			FSSystem.PositionForm(this, ref bkform_xpos, ref bkform_ypos);

			WindowState = fswindow;
		}

		/// <summary>
		/// FileMode.Create replaces the whole file, and any exception during writing is swallowed,
		/// which can leave a truncated file that Load_PUP will stop reading partway.
		/// </summary>
		public void Save_PUP()			// save program user settings
		{
			FileStream iostr = null;
			try { iostr = new FileStream(OpusFSI_Path + "\\LANRIZO.DAT",
										FileMode.Create, FileAccess.Write, FileShare.Read);
				BinaryWriter fpout = null;
				try { fpout = new BinaryWriter(iostr);

				fpout.Write((byte)205);							// data header
				fpout.Write(VERSION);
				fpout.Write(MINOR_VERSION);

				// The window state is stored as an int, to be cast back to FormWindowState by
				// Load_PUP.
				fpout.Write((int)WindowState);					// program form positioning
				fpout.Write(bkform_xpos);
				fpout.Write(bkform_ypos);

				fpout.Write(monitoring);						// monitor dialog parameters
				fpout.Write(monitor_xpos);
				fpout.Write(monitor_ypos);
				fpout.Write(monitor_hide_data);
				fpout.Write(monitor_hide_detail);
				fpout.Write(monitor_width);
				fpout.Write(monitor_height);
				fpout.Write(monitor_opacity);
				fpout.Write(monitor_topmost);
				// The font is saved as a name string followed by a float size, which Load_PUP
				// reads back and checks against its 8 to 72 point range.
				fpout.Write(monitor_font.Name);
				fpout.Write(monitor_font.Size);

				fpout.Write(LanriZo.master_volume);			// audio volume index
				fpout.Write((bool)LanriZo.user_warning_flag);// user warning mode state

				LanriZo.Save_BKDevices(fpout);				// LanriZos setup

				BKProfile.Save_Profiles(fpout);					// profile data

				} catch {}
				if (fpout != null)
					fpout.Close();
			} catch {}
			if (iostr != null)
				iostr.Close();
		}

		/// <summary>
		/// Each tick is dropped while another is running. The first tick only runs initialisation
		/// and selects profile 0; later ticks poll the BKData flags and the profile number and
		/// refresh the display when they change.
		/// </summary>
		private void Supervisor(Object obj, EventArgs ea)	// main program supervisor
		{
			if (super_busy)
				return;
			super_busy = true;

			if (!initialised)
			{
				Initialise_Program();

				BKProfile.Select_Profile(0U, true);

				initialised = true;
				super_busy = false;
				return;
			}

			// The sim data is read here only when the LanriZo device thread does not exist.
			if (LanriZo.bk_thread == null)
			{
				BKData.Read_BKComData();

				FSSystem.Sleep(0);
			}

			if (last_control_enable != BKData.bk_control_enabled)
			{
				// The assignment stores the new flag and branches on it. Any control change also
				// cancels the pending delayed enable.
				if (last_control_enable = BKData.bk_control_enabled)
					LanriZo.Enable_Control();
				else LanriZo.Disable_Control();

				if (BKData.bk_control_enabled)
				{
					Control_State_TextBox.BackColor = Color.LightGreen;
					Control_State_TextBox.ForeColor = Color.Black;
					Control_State_TextBox.Text = "Control Enabled";
				} else
				{
					Control_State_TextBox.BackColor = Color.DarkRed;
					Control_State_TextBox.ForeColor = Color.White;
					Control_State_TextBox.Text = "Control Disabled";
				}
				delay_enable = false;
			}

			if (last_user_enable != BKData.bk_user_enabled)
			{
				last_user_enable = BKData.bk_user_enabled;
				if (BKData.bk_user_enabled)
				{
					User_State_TextBox.BackColor = Color.LightGreen;
					User_State_TextBox.ForeColor = Color.Black;
					User_State_TextBox.Text = "User Enabled";
				} else
				{
					User_State_TextBox.BackColor = Color.DarkRed;
					User_State_TextBox.ForeColor = Color.White;
					User_State_TextBox.Text = "User Disabled";
				}
			}

			// A profile change reloads the name and aircraft list. A profile with no aircraft
			// types shows "All Aircraft", and the first entry is always selected.
			if (last_selected_profile != BKProfile.selected_profile)
			{
				last_selected_profile = BKProfile.selected_profile;
				BKProfile.BKProfileData pdata = (BKProfile.BKProfileData)BKProfile.BKprofiledata[(int)BKProfile.selected_profile];
				Profile_TextBox.Text = pdata.Name;
				Aircraft_List_ComboBox.Items.Clear();
				if (pdata.NAircraftTypes == 0)
					Aircraft_List_ComboBox.Items.Add("All Aircraft");
				else
				{
					for (Int32 jj = 0 ; jj < pdata.NAircraftTypes ; ++ jj)
						Aircraft_List_ComboBox.Items.Add((String)pdata.AircraftTypes[jj]);
				}
				Aircraft_List_ComboBox.SelectedIndex = 0;
				Profile_Button.Focus();
			}

			if (delay_enable && FSSystem.Secout(delay_timetag, 3))	// control enable delayed 3 seconds after program start
			{
				if (BKData.bk_control_enabled)
					LanriZo.Enable_Control();
				delay_enable = false;
			}

			super_busy = false;
		}

		/// <summary>
		/// Copies the three LanriZo panels into LanriZo.BKdevice and starts or stops only the
		/// units whose setup changed.
		/// </summary>
		private void Get_Settings()	// load dialog settings (call in all spots where they need to be read)
		{
			bool enable_flag = false;

			BK = LanriZo.BKdevice[0];				// LanriZo No.1
			BK.dhm_axis = (byte)BK1_DHM_Axis_ComboBox.SelectedIndex;
			int id = BK1_Audio_Device_ComboBox.SelectedIndex;
			if (id > 0 && id <= AudioDevice.NumDevices)
				BK.deviceName = (String)AudioDevice.DeviceName[id-1];
			else
			{
				id = 0;
				BK.deviceName = "";
			}
			if (BK.deviceID != id)
			{
				BK.deviceID = (UInt32)id;
				enable_flag = true;
			}
			if (BK.enabled != BK1_Enable_CheckBox.Checked)
			{
				BK.enabled = BK1_Enable_CheckBox.Checked;
				enable_flag = true;
			}
			// The edited copy is stored back into the device table before Enable or Disable runs.
			LanriZo.BKdevice[0] = BK;
			if (enable_flag)
			{
				if (!BK.enabled)
					LanriZo.Disable(0);
				else LanriZo.Enable(0);
			}

			enable_flag = false;							// LanriZo No.2
			BK = LanriZo.BKdevice[1];
			BK.dhm_axis = (byte)BK2_DHM_Axis_ComboBox.SelectedIndex;
			id = BK2_Audio_Device_ComboBox.SelectedIndex;
			if (id > 0 && id <= AudioDevice.NumDevices)
				BK.deviceName = (String)AudioDevice.DeviceName[id-1];
			else
			{
				id = 0;
				BK.deviceName = "";
			}
			if (BK.deviceID != id)
			{
				BK.deviceID = (UInt32)id;
				enable_flag = true;
			}
			if (BK.enabled != BK2_Enable_CheckBox.Checked)
			{
				BK.enabled = BK2_Enable_CheckBox.Checked;
				enable_flag = true;
			}
			LanriZo.BKdevice[1] = BK;
			if (enable_flag)
			{
				if (!BK.enabled)
					LanriZo.Disable(1);
				else LanriZo.Enable(1);
			}

			enable_flag = false;							// LanriZo No.3
			BK = LanriZo.BKdevice[2];
			BK.dhm_axis = (byte)BK3_DHM_Axis_ComboBox.SelectedIndex;
			id = BK3_Audio_Device_ComboBox.SelectedIndex;
			if (id > 0 && id <= AudioDevice.NumDevices)
				BK.deviceName = (String)AudioDevice.DeviceName[id-1];
			else
			{
				id = 0;
				BK.deviceName = "";
			}
			if (BK.deviceID != id)
			{
				BK.deviceID = (UInt32)id;
				enable_flag = true;
			}
			if (BK.enabled != BK3_Enable_CheckBox.Checked)
			{
				BK.enabled = BK3_Enable_CheckBox.Checked;
				enable_flag = true;
			}
			LanriZo.BKdevice[2] = BK;
			if (enable_flag)
			{
				if (!BK.enabled)
					LanriZo.Disable(2);
				else LanriZo.Enable(2);
			}
		}

		/// <summary>
		/// Panel edits are saved to the device table first, so the profile manager dialog sees
		/// them.
		/// </summary>
		private void Profile_Button_Click(object sender, EventArgs e)
		{
			Get_Settings();					// load panel

			BKManagementDlg pdlg = new BKManagementDlg();
			pdlg.ShowDialog();				// do the thing
		}

		/// <summary>
		/// LanriZo.Suspend and LanriZo.Release are paired on every exit path. The test dialog opens
		/// only when unit 1 is enabled and has an audio device assigned.
		/// </summary>
		private void BK1_Test_Button_Click(object sender, EventArgs e)
		{
			LanriZo.Suspend();

			Get_Settings();

			BK = LanriZo.BKdevice[0];
			if (!BK.enabled || BK.deviceID == 0)
			{
				LanriZo.Release();
				return;
			}

			BKTestDlg tdlg = new BKTestDlg(0);
			tdlg.ShowDialog();

			LanriZo.Release();
		}

		/// <summary>
		/// Same sequence as the unit 1 test, for device index 1.
		/// </summary>
		private void BK2_Test_Button_Click(object sender, EventArgs e)
		{
			LanriZo.Suspend();

			Get_Settings();

			BK = LanriZo.BKdevice[1];
			if (!BK.enabled || BK.deviceID == 0)
			{
				LanriZo.Release();
				return;
			}

			BKTestDlg tdlg = new BKTestDlg(1);
			tdlg.ShowDialog();

			LanriZo.Release();
		}

		/// <summary>
		/// Same sequence as the unit 1 test, for device index 2.
		/// </summary>
		private void BK3_Test_Button_Click(object sender, EventArgs e)
		{
			LanriZo.Suspend();

			Get_Settings();

			BK = LanriZo.BKdevice[2];
			if (!BK.enabled || BK.deviceID == 0)
			{
				LanriZo.Release();
				return;
			}

			BKTestDlg tdlg = new BKTestDlg(2);
			tdlg.ShowDialog();

			LanriZo.Release();
		}

		/// <summary>
		/// Works as a toggle. An open monitor is stopped with Abort; otherwise a new MonitorDlg is
		/// created with Monitor_Abort as its dispose callback, which clears monitoring when the
		/// window goes away.
		/// </summary>
		private void Spy_Button_Click(object sender, EventArgs e)
		{
			if (monitoring)
			{
				spy.Abort();
				monitoring = false;
				return;
			}

			spy = new MonitorDlg("", new MonitorDlg.Dispose_Delegate(Monitor_Abort));
			spy.Show();

			FSSystem.Sleep(200);

			spy.Display_Msg(MonitorDlg.Type.Default, "LanriZo monitoring has been enabled ...", "", "");

			if (BKData.bk_control_enabled)
				spy.Display_Msg(MonitorDlg.Type.Default, "LanriZo Control Enabled", "", "");
			else spy.Display_Msg(MonitorDlg.Type.Default, "LanriZo Control Disabled", "", "");

			if (BKData.bk_user_enabled)
				spy.Display_Msg(MonitorDlg.Type.Default, "LanriZo User Enabled", "", "");
			else spy.Display_Msg(MonitorDlg.Type.Default, "LanriZo User Disabled", "", "");

			if (SimData.sim_aircraft_folder.Length > 0)
				spy.Display_Msg(MonitorDlg.Type.Default, "Aircraft Type = " + SimData.sim_aircraft_folder, "", "");
			else spy.Display_Msg(MonitorDlg.Type.Default, "Aircraft Type = Unknown", "", "");

			monitoring = true;
			FSSystem.Sleep(100);
			LanriZo.last_bk_mode = 255;

			// The profile is shown only after the first supervisor tick, because before that no
			// profile has been selected.
			if (initialised)
				BKProfile.Display_Selected_Profile();
		}

		/// <summary>
		/// Callback passed to MonitorDlg; it keeps the monitoring flag correct when the monitor
		/// window closes by itself.
		/// </summary>
		void Monitor_Abort()
		{
			monitoring = false;
		}


		/// <summary>
		/// Releases the designer's component container before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Besides placing controls, it wires the Load, Move and FormClosing
		/// handlers and the click handlers for the three test buttons, Spy and the profile manager;
		/// the timer is wired separately in BKForm_Load.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BKForm));
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.BK3_Enable_CheckBox = new System.Windows.Forms.CheckBox();
			this.BK3_Test_Button = new System.Windows.Forms.Button();
			this.BK3_Audio_Device_ComboBox = new System.Windows.Forms.ComboBox();
			this.BK3_DHM_Axis_ComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.BK2_Enable_CheckBox = new System.Windows.Forms.CheckBox();
			this.BK2_Test_Button = new System.Windows.Forms.Button();
			this.BK2_Audio_Device_ComboBox = new System.Windows.Forms.ComboBox();
			this.BK2_DHM_Axis_ComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BK1_Enable_CheckBox = new System.Windows.Forms.CheckBox();
			this.BK1_Test_Button = new System.Windows.Forms.Button();
			this.BK1_Audio_Device_ComboBox = new System.Windows.Forms.ComboBox();
			this.BK1_DHM_Axis_ComboBox = new System.Windows.Forms.ComboBox();
			this.Spy_Button = new System.Windows.Forms.Button();
			this.Control_State_TextBox = new System.Windows.Forms.TextBox();
			this.User_State_TextBox = new System.Windows.Forms.TextBox();
			this.Aircraft_Type_TextBox = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.Profile_TextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Aircraft_List_ComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Profile_Button = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.BK3_Enable_CheckBox);
			this.groupBox3.Controls.Add(this.BK3_Test_Button);
			this.groupBox3.Controls.Add(this.BK3_Audio_Device_ComboBox);
			this.groupBox3.Controls.Add(this.BK3_DHM_Axis_ComboBox);
			this.groupBox3.Location = new System.Drawing.Point(12, 434);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(353, 133);
			this.groupBox3.TabIndex = 41;
			this.groupBox3.TabStop = false;
			// 
			// BK3_Enable_CheckBox
			// 
			this.BK3_Enable_CheckBox.AutoSize = true;
			this.BK3_Enable_CheckBox.Location = new System.Drawing.Point(15, 19);
			this.BK3_Enable_CheckBox.Name = "BK3_Enable_CheckBox";
			this.BK3_Enable_CheckBox.Size = new System.Drawing.Size(137, 17);
			this.BK3_Enable_CheckBox.TabIndex = 1;
			this.BK3_Enable_CheckBox.TabStop = false;
			this.BK3_Enable_CheckBox.Text = "Enable LanriZo No.3";
			this.BK3_Enable_CheckBox.UseVisualStyleBackColor = true;
			// 
			// BK3_Test_Button
			// 
			this.BK3_Test_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BK3_Test_Button.Location = new System.Drawing.Point(15, 96);
			this.BK3_Test_Button.Name = "BK3_Test_Button";
			this.BK3_Test_Button.Size = new System.Drawing.Size(320, 22);
			this.BK3_Test_Button.TabIndex = 0;
			this.BK3_Test_Button.Text = "Test Audio";
			this.BK3_Test_Button.Click += new System.EventHandler(this.BK3_Test_Button_Click);
			// 
			// BK3_Audio_Device_ComboBox
			// 
			this.BK3_Audio_Device_ComboBox.FormattingEnabled = true;
			this.BK3_Audio_Device_ComboBox.Location = new System.Drawing.Point(15, 69);
			this.BK3_Audio_Device_ComboBox.Name = "BK3_Audio_Device_ComboBox";
			this.BK3_Audio_Device_ComboBox.Size = new System.Drawing.Size(320, 21);
			this.BK3_Audio_Device_ComboBox.TabIndex = 3;
			// 
			// BK3_DHM_Axis_ComboBox
			// 
			this.BK3_DHM_Axis_ComboBox.FormattingEnabled = true;
			this.BK3_DHM_Axis_ComboBox.Location = new System.Drawing.Point(15, 42);
			this.BK3_DHM_Axis_ComboBox.Name = "BK3_DHM_Axis_ComboBox";
			this.BK3_DHM_Axis_ComboBox.Size = new System.Drawing.Size(200, 21);
			this.BK3_DHM_Axis_ComboBox.TabIndex = 2;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.BK2_Enable_CheckBox);
			this.groupBox2.Controls.Add(this.BK2_Test_Button);
			this.groupBox2.Controls.Add(this.BK2_Audio_Device_ComboBox);
			this.groupBox2.Controls.Add(this.BK2_DHM_Axis_ComboBox);
			this.groupBox2.Location = new System.Drawing.Point(12, 295);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(353, 133);
			this.groupBox2.TabIndex = 40;
			this.groupBox2.TabStop = false;
			// 
			// BK2_Enable_CheckBox
			// 
			this.BK2_Enable_CheckBox.AutoSize = true;
			this.BK2_Enable_CheckBox.Location = new System.Drawing.Point(15, 19);
			this.BK2_Enable_CheckBox.Name = "BK2_Enable_CheckBox";
			this.BK2_Enable_CheckBox.Size = new System.Drawing.Size(137, 17);
			this.BK2_Enable_CheckBox.TabIndex = 1;
			this.BK2_Enable_CheckBox.TabStop = false;
			this.BK2_Enable_CheckBox.Text = "Enable LanriZo No.2";
			this.BK2_Enable_CheckBox.UseVisualStyleBackColor = true;
			// 
			// BK2_Test_Button
			// 
			this.BK2_Test_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BK2_Test_Button.Location = new System.Drawing.Point(15, 96);
			this.BK2_Test_Button.Name = "BK2_Test_Button";
			this.BK2_Test_Button.Size = new System.Drawing.Size(320, 22);
			this.BK2_Test_Button.TabIndex = 0;
			this.BK2_Test_Button.Text = "Test Audio";
			this.BK2_Test_Button.Click += new System.EventHandler(this.BK2_Test_Button_Click);
			// 
			// BK2_Audio_Device_ComboBox
			// 
			this.BK2_Audio_Device_ComboBox.FormattingEnabled = true;
			this.BK2_Audio_Device_ComboBox.Location = new System.Drawing.Point(15, 69);
			this.BK2_Audio_Device_ComboBox.Name = "BK2_Audio_Device_ComboBox";
			this.BK2_Audio_Device_ComboBox.Size = new System.Drawing.Size(320, 21);
			this.BK2_Audio_Device_ComboBox.TabIndex = 3;
			// 
			// BK2_DHM_Axis_ComboBox
			// 
			this.BK2_DHM_Axis_ComboBox.FormattingEnabled = true;
			this.BK2_DHM_Axis_ComboBox.Location = new System.Drawing.Point(15, 42);
			this.BK2_DHM_Axis_ComboBox.Name = "BK2_DHM_Axis_ComboBox";
			this.BK2_DHM_Axis_ComboBox.Size = new System.Drawing.Size(200, 21);
			this.BK2_DHM_Axis_ComboBox.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.BK1_Enable_CheckBox);
			this.groupBox1.Controls.Add(this.BK1_Test_Button);
			this.groupBox1.Controls.Add(this.BK1_Audio_Device_ComboBox);
			this.groupBox1.Controls.Add(this.BK1_DHM_Axis_ComboBox);
			this.groupBox1.Location = new System.Drawing.Point(12, 156);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(353, 133);
			this.groupBox1.TabIndex = 39;
			this.groupBox1.TabStop = false;
			// 
			// BK1_Enable_CheckBox
			// 
			this.BK1_Enable_CheckBox.AutoSize = true;
			this.BK1_Enable_CheckBox.Location = new System.Drawing.Point(15, 19);
			this.BK1_Enable_CheckBox.Name = "BK1_Enable_CheckBox";
			this.BK1_Enable_CheckBox.Size = new System.Drawing.Size(137, 17);
			this.BK1_Enable_CheckBox.TabIndex = 1;
			this.BK1_Enable_CheckBox.TabStop = false;
			this.BK1_Enable_CheckBox.Text = "Enable LanriZo No.1";
			this.BK1_Enable_CheckBox.UseVisualStyleBackColor = true;
			// 
			// BK1_Test_Button
			// 
			this.BK1_Test_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BK1_Test_Button.Location = new System.Drawing.Point(15, 96);
			this.BK1_Test_Button.Name = "BK1_Test_Button";
			this.BK1_Test_Button.Size = new System.Drawing.Size(320, 22);
			this.BK1_Test_Button.TabIndex = 0;
			this.BK1_Test_Button.Text = "Test Audio";
			this.BK1_Test_Button.Click += new System.EventHandler(this.BK1_Test_Button_Click);
			// 
			// BK1_Audio_Device_ComboBox
			// 
			this.BK1_Audio_Device_ComboBox.FormattingEnabled = true;
			this.BK1_Audio_Device_ComboBox.Location = new System.Drawing.Point(15, 69);
			this.BK1_Audio_Device_ComboBox.Name = "BK1_Audio_Device_ComboBox";
			this.BK1_Audio_Device_ComboBox.Size = new System.Drawing.Size(320, 21);
			this.BK1_Audio_Device_ComboBox.TabIndex = 3;
			// 
			// BK1_DHM_Axis_ComboBox
			// 
			this.BK1_DHM_Axis_ComboBox.FormattingEnabled = true;
			this.BK1_DHM_Axis_ComboBox.Location = new System.Drawing.Point(15, 42);
			this.BK1_DHM_Axis_ComboBox.Name = "BK1_DHM_Axis_ComboBox";
			this.BK1_DHM_Axis_ComboBox.Size = new System.Drawing.Size(200, 21);
			this.BK1_DHM_Axis_ComboBox.TabIndex = 2;
			// 
			// Spy_Button
			// 
			this.Spy_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Spy_Button.Location = new System.Drawing.Point(27, 599);
			this.Spy_Button.Name = "Spy_Button";
			this.Spy_Button.Size = new System.Drawing.Size(320, 22);
			this.Spy_Button.TabIndex = 1;
			this.Spy_Button.Text = "Spy";
			this.Spy_Button.Click += new System.EventHandler(this.Spy_Button_Click);
			// 
			// Control_State_TextBox
			// 
			this.Control_State_TextBox.Location = new System.Drawing.Point(27, 573);
			this.Control_State_TextBox.Name = "Control_State_TextBox";
			this.Control_State_TextBox.ReadOnly = true;
			this.Control_State_TextBox.Size = new System.Drawing.Size(140, 20);
			this.Control_State_TextBox.TabIndex = 77;
			this.Control_State_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// User_State_TextBox
			// 
			this.User_State_TextBox.Location = new System.Drawing.Point(207, 573);
			this.User_State_TextBox.Name = "User_State_TextBox";
			this.User_State_TextBox.ReadOnly = true;
			this.User_State_TextBox.Size = new System.Drawing.Size(140, 20);
			this.User_State_TextBox.TabIndex = 78;
			this.User_State_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Aircraft_Type_TextBox
			// 
			this.Aircraft_Type_TextBox.BackColor = System.Drawing.Color.LightGreen;
			this.Aircraft_Type_TextBox.Location = new System.Drawing.Point(27, 25);
			this.Aircraft_Type_TextBox.Name = "Aircraft_Type_TextBox";
			this.Aircraft_Type_TextBox.ReadOnly = true;
			this.Aircraft_Type_TextBox.Size = new System.Drawing.Size(320, 20);
			this.Aircraft_Type_TextBox.TabIndex = 79;
			this.Aircraft_Type_TextBox.TabStop = false;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(24, 9);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(116, 13);
			this.label21.TabIndex = 80;
			this.label21.Text = "Current Aircraft Type ...";
			// 
			// Profile_TextBox
			// 
			this.Profile_TextBox.BackColor = System.Drawing.Color.Wheat;
			this.Profile_TextBox.Location = new System.Drawing.Point(27, 64);
			this.Profile_TextBox.Name = "Profile_TextBox";
			this.Profile_TextBox.ReadOnly = true;
			this.Profile_TextBox.Size = new System.Drawing.Size(320, 20);
			this.Profile_TextBox.TabIndex = 81;
			this.Profile_TextBox.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 13);
			this.label1.TabIndex = 82;
			this.label1.Text = "Current Profile ...";
			// 
			// Aircraft_List_ComboBox
			// 
			this.Aircraft_List_ComboBox.BackColor = System.Drawing.Color.Wheat;
			this.Aircraft_List_ComboBox.FormattingEnabled = true;
			this.Aircraft_List_ComboBox.ItemHeight = 13;
			this.Aircraft_List_ComboBox.Location = new System.Drawing.Point(27, 103);
			this.Aircraft_List_ComboBox.MaxDropDownItems = 16;
			this.Aircraft_List_ComboBox.Name = "Aircraft_List_ComboBox";
			this.Aircraft_List_ComboBox.Size = new System.Drawing.Size(320, 21);
			this.Aircraft_List_ComboBox.TabIndex = 83;
			this.Aircraft_List_ComboBox.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 87);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(108, 13);
			this.label2.TabIndex = 84;
			this.label2.Text = "Current Aircraft List ...";
			// 
			// Profile_Button
			// 
			this.Profile_Button.BackColor = System.Drawing.SystemColors.Control;
			this.Profile_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Profile_Button.Location = new System.Drawing.Point(27, 130);
			this.Profile_Button.Name = "Profile_Button";
			this.Profile_Button.Size = new System.Drawing.Size(320, 22);
			this.Profile_Button.TabIndex = 0;
			this.Profile_Button.Text = "LanriZo Profile Manager";
			this.Profile_Button.UseVisualStyleBackColor = true;
			this.Profile_Button.Click += new System.EventHandler(this.Profile_Button_Click);
			// 
			// BKForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(379, 630);
			this.Controls.Add(this.Profile_Button);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Aircraft_List_ComboBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Profile_TextBox);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.Aircraft_Type_TextBox);
			this.Controls.Add(this.User_State_TextBox);
			this.Controls.Add(this.Control_State_TextBox);
			this.Controls.Add(this.Spy_Button);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "BKForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Opus FSI - LanriZo Control";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BKForm_FormClosing);
			this.Load += new System.EventHandler(this.BKForm_Load);
			this.Move += new System.EventHandler(this.BKForm_Move);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
