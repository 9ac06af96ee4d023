/*
 * Shows and edits the options of one LanriZo unit, which is the slot of the shared
 * LanriZo.BKoptions array picked by the constructor's index. InitializeComponent builds the layout
 * through three helpers that size, place and tab-order each group, check box and numeric field.
 * The Load handler then copies the unit's stored options into the controls, clamping each numeric
 * value through Set_Value. Only OK writes the control values back into the same slot, narrowing
 * each decimal to its field's type, and Cancel leaves the array as it was. Each option appears in
 * three places (field creation, Load and OK), and all three must be kept in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANRIZO
{
	public class BKOptionsDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox Taxi_GroupBox;
		private System.Windows.Forms.GroupBox Bump_GroupBox;
		private System.Windows.Forms.GroupBox Engines_GroupBox;
		private System.Windows.Forms.GroupBox Gear_GroupBox;
		private System.Windows.Forms.GroupBox Flaps_GroupBox;
		private System.Windows.Forms.GroupBox Spoilers_GroupBox;
		private System.Windows.Forms.GroupBox Turbulence_GroupBox;
		private System.Windows.Forms.CheckBox Taxi_Enable_CheckBox;
		private System.Windows.Forms.CheckBox Landing_Enable_CheckBox;
		private System.Windows.Forms.CheckBox Engines_Enable_CheckBox;
		private System.Windows.Forms.CheckBox Gear_Enable_CheckBox;
		private System.Windows.Forms.CheckBox Flaps_Enable_CheckBox;
		private System.Windows.Forms.CheckBox Spoilers_Enable_CheckBox;
		private System.Windows.Forms.CheckBox Turbulence_Enable_CheckBox;
		/// <summary>
		/// Each NumericUpDown below is filled in BKOptionsDlg_Load and read back in
		/// OK_Button_Click, so adding an option means adding a New_Field call and a line in both
		/// handlers.
		/// </summary>
		private System.Windows.Forms.NumericUpDown Taxi_Freq_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Taxi_Min_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Taxi_Max_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Taxi_Freq_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Taxi_Min_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Taxi_Max_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Min_Freq_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Min_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Max_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Min_Power_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Min_Freq_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Min_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Max_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Engine_Min_Power_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Gear_Freq_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Gear_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Gear_Freq_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Gear_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Flaps_Freq_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Flaps_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Flaps_Duration_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Flaps_Freq_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Flaps_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Flaps_Duration_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Spoilers_Freq_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Spoilers_Volume_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Spoilers_Duration_L_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Spoilers_Freq_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Spoilers_Volume_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Spoilers_Duration_H_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Bump_Freq_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Bump_Duration_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Bump_Min_Volume_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Bump_Max_Volume_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Turbulence_Freq_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Turbulence_Threshold_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Turbulence_Min_Volume_NumericUpDown;
		private System.Windows.Forms.NumericUpDown Turbulence_Max_Volume_NumericUpDown;
		private System.Windows.Forms.Label Note_Label;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;

		/// <summary>
		/// Nothing in this class assigns it, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// Control ranges

		private const decimal MIN_VOLUME = 0;
		/// <summary>
		/// OK_Button_Click casts volumes and percents to byte (engine power to short), so these
		/// maximums must stay at or below 255 for the casts to keep their value.
		/// </summary>
		private const decimal MAX_VOLUME = 100;
		private const decimal MIN_PERCENT = 0;
		private const decimal MAX_PERCENT = 100;
		private const decimal MIN_DURATION = 0;
		/// <summary>
		/// New_Field recognises a duration field by its maximum equalling this constant and steps
		/// it by 100, so duration fields must be created with MAX_DURATION as their maximum.
		/// </summary>
		private const decimal MAX_DURATION = 60000;		//	ms

		// Local variables

		private int unit;		//	Index into LanriZo.BKoptions (0, 1 or 2)

		// Public methods
		public BKOptionsDlg( int unit )
		{
			this.unit = unit;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set after InitializeComponent, which assigns a generic title that would otherwise
			// replace this one; unit 0 gives "LanriZo No.1 Options".
			this.Text = "LanriZo No." + ( unit + 1 ).ToString() + " Options";
		}

		// Private methods
		private void BKOptionsDlg_Load(object sender, System.EventArgs e)
		{
			// Show the current options of this unit

			LanriZo.BKOptions opt = LanriZo.BKoptions[unit];

			// The controls are filled on Load rather than in the constructor, so they show the
			// unit's options as they stand when the dialog is first shown.
			Taxi_Enable_CheckBox.Checked = opt.enable_taxiing;
			Landing_Enable_CheckBox.Checked = opt.enable_landing;
			Engines_Enable_CheckBox.Checked = opt.enable_engines;
			Gear_Enable_CheckBox.Checked = opt.enable_gear;
			Flaps_Enable_CheckBox.Checked = opt.enable_flaps;
			Spoilers_Enable_CheckBox.Checked = opt.enable_spoilers;
			Turbulence_Enable_CheckBox.Checked = opt.enable_turbulence;

			// A stored value outside a field's range shows as the nearest limit, and pressing OK
			// then saves that clamped value, not the original.
			Set_Value( Taxi_Freq_L_NumericUpDown, opt.taxi_freq_L );
			Set_Value( Taxi_Min_Volume_L_NumericUpDown, opt.min_taxi_volume_L );
			Set_Value( Taxi_Max_Volume_L_NumericUpDown, opt.max_taxi_volume_L );
			Set_Value( Taxi_Freq_H_NumericUpDown, opt.taxi_freq_H );
			Set_Value( Taxi_Min_Volume_H_NumericUpDown, opt.min_taxi_volume_H );
			Set_Value( Taxi_Max_Volume_H_NumericUpDown, opt.max_taxi_volume_H );

			Set_Value( Engine_Min_Freq_L_NumericUpDown, opt.min_engine_freq_L );
			Set_Value( Engine_Min_Volume_L_NumericUpDown, opt.min_engine_volume_L );
			Set_Value( Engine_Max_Volume_L_NumericUpDown, opt.max_engine_volume_L );
			Set_Value( Engine_Min_Power_L_NumericUpDown, opt.min_engine_power_L );
			Set_Value( Engine_Min_Freq_H_NumericUpDown, opt.min_engine_freq_H );
			Set_Value( Engine_Min_Volume_H_NumericUpDown, opt.min_engine_volume_H );
			Set_Value( Engine_Max_Volume_H_NumericUpDown, opt.max_engine_volume_H );
			Set_Value( Engine_Min_Power_H_NumericUpDown, opt.min_engine_power_H );

			Set_Value( Gear_Freq_L_NumericUpDown, opt.gear_freq_L );
			Set_Value( Gear_Volume_L_NumericUpDown, opt.gear_volume_L );
			Set_Value( Gear_Freq_H_NumericUpDown, opt.gear_freq_H );
			Set_Value( Gear_Volume_H_NumericUpDown, opt.gear_volume_H );

			Set_Value( Flaps_Freq_L_NumericUpDown, opt.flaps_freq_L );
			Set_Value( Flaps_Volume_L_NumericUpDown, opt.flaps_volume_L );
			Set_Value( Flaps_Duration_L_NumericUpDown, opt.flaps_duration_L );
			Set_Value( Flaps_Freq_H_NumericUpDown, opt.flaps_freq_H );
			Set_Value( Flaps_Volume_H_NumericUpDown, opt.flaps_volume_H );
			Set_Value( Flaps_Duration_H_NumericUpDown, opt.flaps_duration_H );

			Set_Value( Spoilers_Freq_L_NumericUpDown, opt.spoilers_freq_L );
			Set_Value( Spoilers_Volume_L_NumericUpDown, opt.spoilers_volume_L );
			Set_Value( Spoilers_Duration_L_NumericUpDown, opt.spoilers_duration_L );
			Set_Value( Spoilers_Freq_H_NumericUpDown, opt.spoilers_freq_H );
			Set_Value( Spoilers_Volume_H_NumericUpDown, opt.spoilers_volume_H );
			Set_Value( Spoilers_Duration_H_NumericUpDown, opt.spoilers_duration_H );

			Set_Value( Bump_Freq_NumericUpDown, opt.bump_freq );
			Set_Value( Bump_Duration_NumericUpDown, opt.bump_duration );
			Set_Value( Bump_Min_Volume_NumericUpDown, opt.min_bump_volume );
			Set_Value( Bump_Max_Volume_NumericUpDown, opt.max_bump_volume );

			Set_Value( Turbulence_Freq_NumericUpDown, opt.turbulence_freq );
			Set_Value( Turbulence_Threshold_NumericUpDown, opt.turbulence_threshold );
			Set_Value( Turbulence_Min_Volume_NumericUpDown, opt.min_turbulence_volume );
			Set_Value( Turbulence_Max_Volume_NumericUpDown, opt.max_turbulence_volume );
		}

		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			// Copy the options out, update every field and store them back

			LanriZo.BKOptions opt = LanriZo.BKoptions[unit];

			// Every field of opt is overwritten from the controls, so nothing from the stored copy
			// survives except what the dialog shows.
			opt.enable_taxiing = Taxi_Enable_CheckBox.Checked;
			opt.enable_landing = Landing_Enable_CheckBox.Checked;
			opt.enable_engines = Engines_Enable_CheckBox.Checked;
			opt.enable_gear = Gear_Enable_CheckBox.Checked;
			opt.enable_flaps = Flaps_Enable_CheckBox.Checked;
			opt.enable_spoilers = Spoilers_Enable_CheckBox.Checked;
			opt.enable_turbulence = Turbulence_Enable_CheckBox.Checked;

			// Each Value lies within its control's Minimum and Maximum. Volumes (0 to 100) fit
			// byte, power (0 to 100) fits short and durations (0 to 60000) fit uint.
			opt.taxi_freq_L = (uint)Taxi_Freq_L_NumericUpDown.Value;
			opt.min_taxi_volume_L = (byte)Taxi_Min_Volume_L_NumericUpDown.Value;
			opt.max_taxi_volume_L = (byte)Taxi_Max_Volume_L_NumericUpDown.Value;
			opt.taxi_freq_H = (uint)Taxi_Freq_H_NumericUpDown.Value;
			opt.min_taxi_volume_H = (byte)Taxi_Min_Volume_H_NumericUpDown.Value;
			opt.max_taxi_volume_H = (byte)Taxi_Max_Volume_H_NumericUpDown.Value;

			opt.min_engine_freq_L = (uint)Engine_Min_Freq_L_NumericUpDown.Value;
			opt.min_engine_volume_L = (byte)Engine_Min_Volume_L_NumericUpDown.Value;
			opt.max_engine_volume_L = (byte)Engine_Max_Volume_L_NumericUpDown.Value;
			opt.min_engine_power_L = (short)Engine_Min_Power_L_NumericUpDown.Value;
			opt.min_engine_freq_H = (uint)Engine_Min_Freq_H_NumericUpDown.Value;
			opt.min_engine_volume_H = (byte)Engine_Min_Volume_H_NumericUpDown.Value;
			opt.max_engine_volume_H = (byte)Engine_Max_Volume_H_NumericUpDown.Value;
			opt.min_engine_power_H = (short)Engine_Min_Power_H_NumericUpDown.Value;

			opt.gear_freq_L = (uint)Gear_Freq_L_NumericUpDown.Value;
			opt.gear_volume_L = (byte)Gear_Volume_L_NumericUpDown.Value;
			opt.gear_freq_H = (uint)Gear_Freq_H_NumericUpDown.Value;
			opt.gear_volume_H = (byte)Gear_Volume_H_NumericUpDown.Value;

			opt.flaps_freq_L = (uint)Flaps_Freq_L_NumericUpDown.Value;
			opt.flaps_volume_L = (byte)Flaps_Volume_L_NumericUpDown.Value;
			opt.flaps_duration_L = (uint)Flaps_Duration_L_NumericUpDown.Value;
			opt.flaps_freq_H = (uint)Flaps_Freq_H_NumericUpDown.Value;
			opt.flaps_volume_H = (byte)Flaps_Volume_H_NumericUpDown.Value;
			opt.flaps_duration_H = (uint)Flaps_Duration_H_NumericUpDown.Value;

			opt.spoilers_freq_L = (uint)Spoilers_Freq_L_NumericUpDown.Value;
			opt.spoilers_volume_L = (byte)Spoilers_Volume_L_NumericUpDown.Value;
			opt.spoilers_duration_L = (uint)Spoilers_Duration_L_NumericUpDown.Value;
			opt.spoilers_freq_H = (uint)Spoilers_Freq_H_NumericUpDown.Value;
			opt.spoilers_volume_H = (byte)Spoilers_Volume_H_NumericUpDown.Value;
			opt.spoilers_duration_H = (uint)Spoilers_Duration_H_NumericUpDown.Value;

			opt.bump_freq = (uint)Bump_Freq_NumericUpDown.Value;
			opt.bump_duration = (uint)Bump_Duration_NumericUpDown.Value;
			opt.min_bump_volume = (byte)Bump_Min_Volume_NumericUpDown.Value;
			opt.max_bump_volume = (byte)Bump_Max_Volume_NumericUpDown.Value;

			opt.turbulence_freq = (uint)Turbulence_Freq_NumericUpDown.Value;
			opt.turbulence_threshold = (byte)Turbulence_Threshold_NumericUpDown.Value;
			opt.min_turbulence_volume = (byte)Turbulence_Min_Volume_NumericUpDown.Value;
			opt.max_turbulence_volume = (byte)Turbulence_Max_Volume_NumericUpDown.Value;

			// This stores the edited options in this unit's slot. Cancel never reaches this line,
			// so only OK changes LanriZo.BKoptions.
			LanriZo.BKoptions[unit] = opt;

			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void Cancel_Button_Click(object sender, System.EventArgs e)
		{
			// Nothing is written back

			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// A stored value outside the control's range is clamped, since setting Value out of
		/// range throws.
		/// </summary>
		private static void Set_Value( System.Windows.Forms.NumericUpDown control, decimal value )
		{
			// For example, a stored volume of 150 on a field with Maximum 100 becomes 100, and a
			// negative value becomes the Minimum.
			if ( value < control.Minimum )
				value = control.Minimum;
			else if ( value > control.Maximum )
				value = control.Maximum;

			control.Value = value;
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
		/// Creates a group box for one effect, with room for the enable check box and the given
		/// number of rows of fields.
		/// </summary>
		private System.Windows.Forms.GroupBox New_GroupBox( string name, string text, int x, int y, int rows, int tab_index )
		{
			System.Windows.Forms.GroupBox group = new System.Windows.Forms.GroupBox();
			group.Location = new System.Drawing.Point(x, y);
			group.Name = name;
			// The height holds the check box row, the field rows and a small margin. For 3 rows
			// this is 44 + 78 + 4 = 126, so a group at y 12 ends at 138.
			group.Size = new System.Drawing.Size(390, 44 + rows * 26 + 4);
			group.TabIndex = tab_index;
			// The box itself takes no focus; Tab moves through the controls inside it.
			group.TabStop = false;
			group.Text = text;
			this.Controls.Add(group);
			return group;
		}

		/// <summary>
		/// Creates the enable check box at the top of an effect's group box.
		/// </summary>
		private System.Windows.Forms.CheckBox New_CheckBox( System.Windows.Forms.GroupBox group, string name, string text )
		{
			System.Windows.Forms.CheckBox check = new System.Windows.Forms.CheckBox();
			// Sits above row 0 of the fields, which starts at y 44.
			check.Location = new System.Drawing.Point(10, 18);
			check.Name = name;
			check.Size = new System.Drawing.Size(250, 20);
			// The control count before Add is used as the index, so the check box, added first,
			// gets 0 and each later control gets the next number.
			check.TabIndex = group.Controls.Count;
			check.Text = text;
			group.Controls.Add(check);
			return check;
		}

		/// <summary>
		/// Creates a label and its NumericUpDown in a group box. Column 0 holds the piston (L)
		/// fields and column 1 the jet (H) fields. Tab order follows the order of the calls.
		/// </summary>
		private System.Windows.Forms.NumericUpDown New_Field( System.Windows.Forms.GroupBox group, string name, string text, int column, int row, decimal minimum, decimal maximum )
		{
			int x = 8 + column * 192;
			// Columns are 192 apart and rows 26 apart. Column 1, row 2 gives x = 200 and y = 96,
			// and the field then sits at x 326, ending at 382 inside the 390-wide box.
			int y = 44 + row * 26;

			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			// The label is moved down 3 pixels to line its text up with the taller NumericUpDown.
			label.Location = new System.Drawing.Point(x, y + 3);
			label.Name = name + "_Label";
			label.Size = new System.Drawing.Size(124, 16);
			// The label takes the next tab index and its field the one after, because each is
			// numbered just before it is added.
			label.TabIndex = group.Controls.Count;
			label.Text = text;
			group.Controls.Add(label);

			System.Windows.Forms.NumericUpDown field = new System.Windows.Forms.NumericUpDown();
			field.Location = new System.Drawing.Point(x + 126, y);
			field.Maximum = maximum;
			field.Minimum = minimum;
			field.Name = name + "_NumericUpDown";
			field.Size = new System.Drawing.Size(56, 20);
			field.TabIndex = group.Controls.Count;
			// Only fields whose maximum is MAX_DURATION step by 100; all others step by 1.
			field.Increment = ( maximum == MAX_DURATION ) ? 100 : 1;		//	Durations step by 100 ms
			group.Controls.Add(field);
			return field;
		}

		/// <summary>
		/// Places two columns of effect groups at x 12 and x 414, each group starting 6 pixels
		/// below the bottom of the one above it. For example, Taxi at y 12 with 3 rows ends at 138,
		/// so Bump starts at 144, and Bump's 2 rows end at 244, so Engines starts at 250. Adding a
		/// row to a group therefore means moving the groups below it. Enter runs OK through
		/// AcceptButton and Escape runs Cancel through CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			decimal min_freq = LanriZo.MIN_FREQ;
			decimal max_freq = LanriZo.MAX_FREQ;

			this.SuspendLayout();
			// Taxi_GroupBox
			this.Taxi_GroupBox = New_GroupBox("Taxi_GroupBox", "Taxiing", 12, 12, 3, 0);
			this.Taxi_Enable_CheckBox = New_CheckBox(this.Taxi_GroupBox, "Taxi_Enable_CheckBox", "Enable taxiing");
			this.Taxi_Freq_L_NumericUpDown = New_Field(this.Taxi_GroupBox, "Taxi_Freq_L", "Frequency Hz (piston)", 0, 0, min_freq, max_freq);
			this.Taxi_Min_Volume_L_NumericUpDown = New_Field(this.Taxi_GroupBox, "Taxi_Min_Volume_L", "Min volume (piston)", 0, 1, MIN_VOLUME, MAX_VOLUME);
			this.Taxi_Max_Volume_L_NumericUpDown = New_Field(this.Taxi_GroupBox, "Taxi_Max_Volume_L", "Max volume (piston)", 0, 2, MIN_VOLUME, MAX_VOLUME);
			this.Taxi_Freq_H_NumericUpDown = New_Field(this.Taxi_GroupBox, "Taxi_Freq_H", "Frequency Hz (jet)", 1, 0, min_freq, max_freq);
			this.Taxi_Min_Volume_H_NumericUpDown = New_Field(this.Taxi_GroupBox, "Taxi_Min_Volume_H", "Min volume (jet)", 1, 1, MIN_VOLUME, MAX_VOLUME);
			this.Taxi_Max_Volume_H_NumericUpDown = New_Field(this.Taxi_GroupBox, "Taxi_Max_Volume_H", "Max volume (jet)", 1, 2, MIN_VOLUME, MAX_VOLUME);
			// Bump_GroupBox (landing and turbulent bumps)
			this.Bump_GroupBox = New_GroupBox("Bump_GroupBox", "Landing Bump", 12, 144, 2, 1);
			this.Landing_Enable_CheckBox = New_CheckBox(this.Bump_GroupBox, "Landing_Enable_CheckBox", "Enable landing");
			this.Bump_Freq_NumericUpDown = New_Field(this.Bump_GroupBox, "Bump_Freq", "Frequency Hz", 0, 0, min_freq, max_freq);
			this.Bump_Duration_NumericUpDown = New_Field(this.Bump_GroupBox, "Bump_Duration", "Duration ms", 0, 1, MIN_DURATION, MAX_DURATION);
			this.Bump_Min_Volume_NumericUpDown = New_Field(this.Bump_GroupBox, "Bump_Min_Volume", "Min volume", 1, 0, MIN_VOLUME, MAX_VOLUME);
			this.Bump_Max_Volume_NumericUpDown = New_Field(this.Bump_GroupBox, "Bump_Max_Volume", "Max volume", 1, 1, MIN_VOLUME, MAX_VOLUME);
			// Engines_GroupBox
			this.Engines_GroupBox = New_GroupBox("Engines_GroupBox", "Engines", 12, 250, 4, 2);
			this.Engines_Enable_CheckBox = New_CheckBox(this.Engines_GroupBox, "Engines_Enable_CheckBox", "Enable engines");
			this.Engine_Min_Freq_L_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Min_Freq_L", "Min freq. Hz (piston)", 0, 0, min_freq, max_freq);
			this.Engine_Min_Volume_L_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Min_Volume_L", "Min volume (piston)", 0, 1, MIN_VOLUME, MAX_VOLUME);
			this.Engine_Max_Volume_L_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Max_Volume_L", "Max volume (piston)", 0, 2, MIN_VOLUME, MAX_VOLUME);
			this.Engine_Min_Power_L_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Min_Power_L", "Min power % (piston)", 0, 3, MIN_PERCENT, MAX_PERCENT);
			this.Engine_Min_Freq_H_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Min_Freq_H", "Min freq. Hz (jet)", 1, 0, min_freq, max_freq);
			this.Engine_Min_Volume_H_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Min_Volume_H", "Min volume (jet)", 1, 1, MIN_VOLUME, MAX_VOLUME);
			this.Engine_Max_Volume_H_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Max_Volume_H", "Max volume (jet)", 1, 2, MIN_VOLUME, MAX_VOLUME);
			this.Engine_Min_Power_H_NumericUpDown = New_Field(this.Engines_GroupBox, "Engine_Min_Power_H", "Min power % (jet)", 1, 3, MIN_PERCENT, MAX_PERCENT);
			// Gear_GroupBox
			this.Gear_GroupBox = New_GroupBox("Gear_GroupBox", "Gear", 414, 12, 2, 3);
			this.Gear_Enable_CheckBox = New_CheckBox(this.Gear_GroupBox, "Gear_Enable_CheckBox", "Enable gear");
			this.Gear_Freq_L_NumericUpDown = New_Field(this.Gear_GroupBox, "Gear_Freq_L", "Frequency Hz (piston)", 0, 0, min_freq, max_freq);
			this.Gear_Volume_L_NumericUpDown = New_Field(this.Gear_GroupBox, "Gear_Volume_L", "Volume (piston)", 0, 1, MIN_VOLUME, MAX_VOLUME);
			this.Gear_Freq_H_NumericUpDown = New_Field(this.Gear_GroupBox, "Gear_Freq_H", "Frequency Hz (jet)", 1, 0, min_freq, max_freq);
			this.Gear_Volume_H_NumericUpDown = New_Field(this.Gear_GroupBox, "Gear_Volume_H", "Volume (jet)", 1, 1, MIN_VOLUME, MAX_VOLUME);
			// Flaps_GroupBox
			this.Flaps_GroupBox = New_GroupBox("Flaps_GroupBox", "Flaps", 414, 118, 3, 4);
			this.Flaps_Enable_CheckBox = New_CheckBox(this.Flaps_GroupBox, "Flaps_Enable_CheckBox", "Enable flaps");
			this.Flaps_Freq_L_NumericUpDown = New_Field(this.Flaps_GroupBox, "Flaps_Freq_L", "Frequency Hz (piston)", 0, 0, min_freq, max_freq);
			this.Flaps_Volume_L_NumericUpDown = New_Field(this.Flaps_GroupBox, "Flaps_Volume_L", "Volume (piston)", 0, 1, MIN_VOLUME, MAX_VOLUME);
			this.Flaps_Duration_L_NumericUpDown = New_Field(this.Flaps_GroupBox, "Flaps_Duration_L", "Duration ms (piston)", 0, 2, MIN_DURATION, MAX_DURATION);
			this.Flaps_Freq_H_NumericUpDown = New_Field(this.Flaps_GroupBox, "Flaps_Freq_H", "Frequency Hz (jet)", 1, 0, min_freq, max_freq);
			this.Flaps_Volume_H_NumericUpDown = New_Field(this.Flaps_GroupBox, "Flaps_Volume_H", "Volume (jet)", 1, 1, MIN_VOLUME, MAX_VOLUME);
			this.Flaps_Duration_H_NumericUpDown = New_Field(this.Flaps_GroupBox, "Flaps_Duration_H", "Duration ms (jet)", 1, 2, MIN_DURATION, MAX_DURATION);
			// Spoilers_GroupBox
			this.Spoilers_GroupBox = New_GroupBox("Spoilers_GroupBox", "Spoilers", 414, 250, 3, 5);
			this.Spoilers_Enable_CheckBox = New_CheckBox(this.Spoilers_GroupBox, "Spoilers_Enable_CheckBox", "Enable spoilers");
			this.Spoilers_Freq_L_NumericUpDown = New_Field(this.Spoilers_GroupBox, "Spoilers_Freq_L", "Frequency Hz (piston)", 0, 0, min_freq, max_freq);
			this.Spoilers_Volume_L_NumericUpDown = New_Field(this.Spoilers_GroupBox, "Spoilers_Volume_L", "Volume (piston)", 0, 1, MIN_VOLUME, MAX_VOLUME);
			this.Spoilers_Duration_L_NumericUpDown = New_Field(this.Spoilers_GroupBox, "Spoilers_Duration_L", "Duration ms (piston)", 0, 2, MIN_DURATION, MAX_DURATION);
			this.Spoilers_Freq_H_NumericUpDown = New_Field(this.Spoilers_GroupBox, "Spoilers_Freq_H", "Frequency Hz (jet)", 1, 0, min_freq, max_freq);
			this.Spoilers_Volume_H_NumericUpDown = New_Field(this.Spoilers_GroupBox, "Spoilers_Volume_H", "Volume (jet)", 1, 1, MIN_VOLUME, MAX_VOLUME);
			this.Spoilers_Duration_H_NumericUpDown = New_Field(this.Spoilers_GroupBox, "Spoilers_Duration_H", "Duration ms (jet)", 1, 2, MIN_DURATION, MAX_DURATION);
			// Turbulence_GroupBox
			this.Turbulence_GroupBox = New_GroupBox("Turbulence_GroupBox", "Turbulence", 414, 382, 2, 6);
			this.Turbulence_Enable_CheckBox = New_CheckBox(this.Turbulence_GroupBox, "Turbulence_Enable_CheckBox", "Enable turbulence");
			this.Turbulence_Freq_NumericUpDown = New_Field(this.Turbulence_GroupBox, "Turbulence_Freq", "Frequency Hz", 0, 0, min_freq, max_freq);
			this.Turbulence_Threshold_NumericUpDown = New_Field(this.Turbulence_GroupBox, "Turbulence_Threshold", "Threshold %", 0, 1, MIN_PERCENT, MAX_PERCENT);
			this.Turbulence_Min_Volume_NumericUpDown = New_Field(this.Turbulence_GroupBox, "Turbulence_Min_Volume", "Min volume", 1, 0, MIN_VOLUME, MAX_VOLUME);
			this.Turbulence_Max_Volume_NumericUpDown = New_Field(this.Turbulence_GroupBox, "Turbulence_Max_Volume", "Max volume", 1, 1, MIN_VOLUME, MAX_VOLUME);
			// 
			// Note_Label
			// 
			this.Note_Label = new System.Windows.Forms.Label();
			this.Note_Label.Location = new System.Drawing.Point(12, 412);
			this.Note_Label.Name = "Note_Label";
			this.Note_Label.Size = new System.Drawing.Size(390, 30);
			this.Note_Label.TabIndex = 9;
			this.Note_Label.Text = "Piston settings apply to piston aircraft, jet settings to jets. Volumes are 0 - 100.";
			this.Controls.Add(this.Note_Label);
			// 
			// OK_Button
			// 
			this.OK_Button = new System.Windows.Forms.Button();
			this.OK_Button.BackColor = System.Drawing.Color.Gold;
			this.OK_Button.Location = new System.Drawing.Point(642, 494);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 24);
			this.OK_Button.TabIndex = 7;
			this.OK_Button.Text = "OK";
			this.OK_Button.UseVisualStyleBackColor = false;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			this.Controls.Add(this.OK_Button);
			// 
			// Cancel_Button
			// 
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(729, 494);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(75, 24);
			this.Cancel_Button.TabIndex = 8;
			this.Cancel_Button.Text = "Cancel";
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			this.Controls.Add(this.Cancel_Button);
			// 
			// BKOptionsDlg
			// 
			this.AcceptButton = this.OK_Button;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(816, 530);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BKOptionsDlg";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LanriZo Options";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.BKOptionsDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
