using System.Collections;
using System.Linq;
using System.Windows.Forms;
using FSSYSTEM;
using Xunit;

namespace LANRIZO.Tests
{
	public class ProfileTests : ProgramTest
	{
		private static BKProfile.BKProfileData Profile(int row)
		{
			return (BKProfile.BKProfileData)BKProfile.BKprofiledata[row];
		}

		//	Picks rows of the aircraft list (0 is "All Aircraft") in the dialog that the button opens
		private static void Pick_Aircraft(BKManagementDlg manager, string button, params int[] rows)
		{
			var handler = Ui.Press(manager, button);
			SelectListBoxDlg pick = Ui.Find<SelectListBoxDlg>();
			Ui.Run(() =>
			{
				ListBox list = Ui.Field<ListBox>(pick, "Select_ListBox");
				Assert.Equal(new object[] { "All Aircraft", "Cessna 172SP", "Beech Baron 58", "Boeing 737-800" }, list.Items.Cast<object>());
				foreach (int row in rows) list.SetSelected(row, true);
			});
			Ui.Press(pick, "OK_Button");
			Ui.End(handler);
		}

		[Fact]
		public void Profile_Manager_creates_clones_renames_moves_and_deletes_profiles()
		{
			Ui.Fresh();
			BKForm form = Ui.Start();
			var managing = Ui.Press(form, "Profile_Button");
			BKManagementDlg manager = Ui.Find<BKManagementDlg>();
			ListBox rows = Ui.Field<ListBox>(manager, "Select_ListBox");
			string[] Rows() => Ui.Run(() => rows.Items.Cast<string>().ToArray());

			// Create: "All Aircraft" is never taken as a name, and alone it makes no profile
			Pick_Aircraft(manager, "Create_Button", 0);
			Assert.Equal(1u, BKProfile.nprofiles);
			Pick_Aircraft(manager, "Create_Button", 0, 2, 3);
			Assert.Equal(new[] { "000  " + "Default Profile".PadRight(34) + "00  " + "All Aircraft".PadRight(34), "001  " + "New Profile".PadRight(34) + "02  " + "Beech Baron 58".PadRight(34) }, Rows());
			Assert.Equal(new ArrayList { "Beech Baron 58", "Boeing 737-800" }, Profile(1).AircraftTypes);
			Assert.Equal(1u, BKProfile.selected_profile);

			// Rename
			var renaming = Ui.Press(manager, "Rename_Button");
			QueryStringDlg query = Ui.Find<QueryStringDlg>();
			Ui.Run(() => Ui.Field<TextBox>(query, "Query_TextBox").Text = "Twins");
			Ui.Press(query, "OK_Button");
			Ui.End(renaming);
			Assert.Equal("Twins", Profile(1).Name);

			// Clone row 1 for the Cessna: its name and a copy of its options
			Ui.Run(() => rows.SelectedIndex = 1);
			Pick_Aircraft(manager, "Clone_Button", 1);
			Assert.Equal(3u, BKProfile.nprofiles);
			Assert.Equal(2u, BKProfile.selected_profile);
			Assert.StartsWith("002  Twins", Rows()[2]);
			Assert.Equal(new ArrayList { "Cessna 172SP" }, Profile(2).AircraftTypes);
			Assert.NotSame(Profile(1).BKoptions, Profile(2).BKoptions);

			// Up and Down; row 1 cannot move up, past row 0
			Ui.Click(manager, "Up_Button");
			Assert.Equal(new ArrayList { "Cessna 172SP" }, Profile(1).AircraftTypes);
			Assert.Equal(1, Ui.Run(() => rows.SelectedIndex));
			Ui.Click(manager, "Up_Button");
			Assert.Equal("Default Profile", Profile(0).Name);
			Ui.Click(manager, "Down_Button");
			Assert.Equal(new ArrayList { "Cessna 172SP" }, Profile(2).AircraftTypes);

			// Choosing a row applies its options
			BKProfile.BKProfileData twins = Profile(1);
			twins.BKoptions[0].taxi_freq_L = 77;
			Ui.Run(() => rows.SelectedIndex = 1);
			Assert.Equal(77u, LanriZo.BKoptions[0].taxi_freq_L);

			// Delete after Yes only; row 0 is never deleted
			foreach (string answer in new[] { "No_Button", "Yes_Button" })
			{
				var deleting = Ui.Press(manager, "Delete_Button");
				Ui.Press(Ui.Find<QueryDlg>(), answer);
				Ui.End(deleting);
			}
			Assert.Equal(2u, BKProfile.nprofiles);
			Assert.Equal(new ArrayList { "Cessna 172SP" }, Profile(1).AircraftTypes);
			Ui.Run(() => rows.SelectedIndex = 0);
			Ui.Click(manager, "Delete_Button");
			Assert.Equal(2u, BKProfile.nprofiles);

			// Help shows the profiles help text
			var helping = Ui.Press(manager, "Help_Button");
			FSHelpDlg help = Ui.Find<FSHelpDlg>();
			Assert.Contains("Default Profile", Ui.Run(() => Ui.Field<TextBox>(help, "Help_TextBox").Text));
			Ui.Press(help, "OK_Button");
			Ui.End(helping);

			// Closing reselects the profile of the current aircraft
			Ui.Run(() => rows.SelectedIndex = 1);
			Ui.Press(manager, "OK_Button");
			Ui.End(managing);
			Assert.Equal(0u, BKProfile.selected_profile);

			// The profiles come back at the next start
			Ui.Exit(form);
			form = Ui.Start();
			Assert.Equal(2u, BKProfile.nprofiles);
			Assert.Equal("Twins", Profile(1).Name);
			Assert.Equal(new ArrayList { "Cessna 172SP" }, Profile(1).AircraftTypes);
			Ui.Exit(form);
		}

		[Fact]
		public void Profile_rules()
		{
			Ui.Fresh();
			BKForm form = Ui.Start();
			Ui.Run(() =>
			{
				// Empty names and a clone past the list are refused
				Assert.False(BKProfile.Create_Profile(new ArrayList()));
				Assert.False(BKProfile.Clone_Profile(0, new ArrayList()));
				Assert.False(BKProfile.Clone_Profile(1, new ArrayList { "Cessna 172SP" }));

				Assert.True(BKProfile.Create_Profile(new ArrayList { "Cessna 172SP" }));
				Assert.True(BKProfile.Create_Profile(new ArrayList { "Beech Baron 58", "cessna 172sp" }));
				Assert.True(BKProfile.Create_Profile(new ArrayList { "Boeing 737-800" }));

				// By aircraft: the first row that lists it, letter case ignored, else the default
				BKProfile.Select_Profile("CESSNA 172SP");
				Assert.Equal(1u, BKProfile.selected_profile);
				BKProfile.Select_Profile("Beech Baron 58");
				Assert.Equal(2u, BKProfile.selected_profile);
				BKProfile.Select_Profile("Unknown Jet");
				Assert.Equal(0u, BKProfile.selected_profile);
				BKProfile.Select_Profile(9U, false);
				Assert.Equal(0u, BKProfile.selected_profile);

				// Deleting: row 0 and rows past the list stay; a later selection moves up; the deleted one selects 0
				Assert.False(BKProfile.Delete_Profile(0));
				Assert.False(BKProfile.Delete_Profile(4));
				BKProfile.Select_Profile(3U, false);
				Assert.True(BKProfile.Delete_Profile(1));
				Assert.Equal(2u, BKProfile.selected_profile);
				Assert.Equal("Boeing 737-800", (string)((BKProfile.BKProfileData)BKProfile.BKprofiledata[2]).AircraftTypes[0]);
				Assert.True(BKProfile.Delete_Profile(2));
				Assert.Equal(0u, BKProfile.selected_profile);
				Assert.Equal(2u, BKProfile.nprofiles);
			});
			Ui.Exit(form);
		}
	}
}
