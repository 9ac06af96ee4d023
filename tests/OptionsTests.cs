/*
 * Checks the options dialog of unit No.1, reached from the Profile button's manager: OK stores the
 * edited values in the selected profile and shows the power amp warning, Cancel leaves them as
 * they were, and a new start reads them back. Modal dialogs are opened with Ui.Press and awaited
 * with Ui.End so the test thread is not blocked.
 */
using System.Windows.Forms;
using Xunit;

namespace LANRIZO.Tests
{
	public class OptionsTests : ProgramTest
	{
		/// <summary>
		/// Unit No.1's options in the selected profile, looked up again on each call so each assert
		/// sees what the dialogs stored.
		/// </summary>
		private static LanriZo.BKOptions Unit1()
		{
			return ((BKProfile.BKProfileData)BKProfile.BKprofiledata[(int)BKProfile.selected_profile]).BKoptions[0];
		}

		[Fact]
		public void Edit_BK_No1_keeps_OK_values_in_the_chosen_profile_and_Cancel_changes_nothing()
		{
			Ui.Fresh();
			BKForm form = Ui.Start_With_Unit();
			Ui.WaitFor(() => Ui.Field<bool>(typeof(LanriZo), "bk_initialised"), "the effects thread");
			var managing = Ui.Press(form, "Profile_Button");
			BKManagementDlg manager = Ui.Find<BKManagementDlg>();

			// The profile help is not the power amp warning
			var helping = Ui.Press(manager, "Help_Button");
			Ui.Press(Ui.Find<FSHelpDlg>(), "OK_Button");
			Ui.End(helping);

			// OK: the values, and the power amp warning once
			var editing = Ui.Press(manager, "Edit_BK1_Button");
			BKOptionsDlg options = Ui.Find<BKOptionsDlg>();
			Ui.Run(() =>
			{
				// 45 is the taxi frequency the fresh profile starts with.
				Assert.Equal(45m, Ui.Field<NumericUpDown>(options, "Taxi_Freq_L_NumericUpDown").Value);
				Ui.Field<NumericUpDown>(options, "Taxi_Freq_L_NumericUpDown").Value = 70;
				Ui.Field<NumericUpDown>(options, "Flaps_Duration_H_NumericUpDown").Value = 3000;
				Ui.Field<CheckBox>(options, "Gear_Enable_CheckBox").Checked = false;
			});
			Ui.Press(options, "OK_Button");
			FSHelpDlg warning = Ui.Find<FSHelpDlg>();
			Assert.Contains("power", Ui.Run(() => Ui.Field<TextBox>(warning, "Help_TextBox").Text));
			Ui.Press(warning, "OK_Button");
			Ui.End(editing);
			Assert.Equal(70u, Unit1().taxi_freq_L);
			Assert.Equal(3000u, Unit1().flaps_duration_H);
			Assert.False(Unit1().enable_gear);

			// Cancel
			editing = Ui.Press(manager, "Edit_BK1_Button");
			options = Ui.Find<BKOptionsDlg>();
			Ui.Run(() => Ui.Field<NumericUpDown>(options, "Taxi_Freq_L_NumericUpDown").Value = 90);
			Ui.Press(options, "Cancel_Button");
			Ui.End(editing);
			// Still 70: the 90 typed before Cancel was not stored.
			Assert.Equal(70u, Unit1().taxi_freq_L);

			Ui.Press(manager, "OK_Button");
			Ui.End(managing);

			// Saved with the profiles
			Ui.Exit(form);
			form = Ui.Start();
			Assert.Equal(70u, Unit1().taxi_freq_L);
			Assert.Equal(3000u, Unit1().flaps_duration_H);
			Assert.False(Unit1().enable_gear);
			Ui.Exit(form);
		}
	}
}
