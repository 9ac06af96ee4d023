/*
 * Drives the program as the host would, rewriting name=value lines of FSICOM.TXT through Ui.Sim,
 * and polls static state or read-out boxes until the program follows. Each test starts fresh with
 * unit No.1 enabled, then checks the control switch, the tones set on unit No.1's channels, and
 * profile choice by aircraft folder.
 */
using System.IO;
using System.Windows.Forms;
using FSIDATA;
using Xunit;

namespace LANRIZO.Tests
{
	//	The supervisor and the effects thread, driven by the host's com data in FSICOM.TXT
	public class FsiLinkTests : ProgramTest
	{
		/// <summary>
		/// Waits for the thread reference and the private bk_initialised flag, so com changes come
		/// only once the effects thread is up.
		/// </summary>
		private static BKForm Start_Effects()
		{
			Ui.Fresh();
			BKForm form = Ui.Start_With_Unit();
			Ui.WaitFor(() => LanriZo.bk_thread != null && Ui.Field<bool>(typeof(LanriZo), "bk_initialised"), "the effects thread");
			return form;
		}

		[Fact]
		public void Control_switch_stops_and_starts_the_effects_thread()
		{
			BKForm form = Start_Effects();
			TextBox state = Ui.Field<TextBox>(form, "Control_State_TextBox");

			Ui.Sim("bk_control_enabled=0");
			// Off shows as bk_thread back at null and as the read-out text, which is read on the
			// UI thread.
			Ui.WaitFor(() => LanriZo.bk_thread == null && Ui.Run(() => state.Text) == "Control Disabled", "control off");

			Ui.Sim("bk_control_enabled=1");
			Ui.WaitFor(() => LanriZo.bk_thread != null && Ui.Run(() => state.Text) == "Control Enabled", "control on");

			Ui.Exit(form);
		}

		[Fact]
		public void Effects_follow_the_sim()
		{
			BKForm form = Start_Effects();

			// Taxiing at 20 knots, piston: 45 Hz at 8 + (50 - 8) * 19 / 59, rounded
			Ui.Sim("sim_on_ground=1", "sim_piston_engine=1", "sim_ground_speed=20", "dhm_mode=1");
			// Traced: 8 + 42 * 19 / 59 = 8 + 13.53 = 21.53, which rounds to the volume 22 asserted
			// here.
			Ui.WaitFor(() => Ui.Channel(0, 2).playing && Ui.Channel(0, 2).frequency == 45 && Ui.Channel(0, 2).volume == 22, "the taxi tone");

			// Throttle 51 %: 60 Hz at 10 + (60 - 10) * 0.5^3, rounded
			Ui.Sim("sim_throttle=5100");
			// Traced: 10 + 50 * 0.125 = 16.25, which rounds to the volume 16 on channel 0.
			Ui.WaitFor(() => Ui.Channel(0, 0).playing && Ui.Channel(0, 0).frequency == 60 && Ui.Channel(0, 0).volume == 16, "the engine tone");

			// Landing: the bump event plays 20 Hz at the landing volume and is written back as 0
			Ui.Sim("dhm_mode=2", "bk_landing_reset=0", "bk_landing_volume=70", "bk_landing_bump=1");
			Ui.WaitFor(() => Ui.Channel(0, 2).playing && Ui.Channel(0, 2).frequency == 20 && Ui.Channel(0, 2).volume == 70, "the landing bump");
			// The bump is read back from FSICOM.TXT itself, after the tone shows that the program
			// has handled it.
			Assert.Contains("bk_landing_bump=0", File.ReadAllLines(Path.Combine(Ui.Dir, "FSICOM.TXT")));

			// The user switch off stops all
			Ui.Sim("bk_user_enabled=0");
			Ui.WaitFor(() => !Ui.Channel(0, 0).playing && !Ui.Channel(0, 1).playing && !Ui.Channel(0, 2).playing, "all stopped");
			Assert.Equal("User Disabled", Ui.Run(() => Ui.Field<TextBox>(form, "User_State_TextBox").Text));

			Ui.Exit(form);
		}

		[Fact]
		public void A_new_aircraft_selects_its_profile()
		{
			BKForm form = Start_Effects();
			Ui.Run(() => BKProfile.Create_Profile(new System.Collections.ArrayList { "Boeing 737-800" }));
			Ui.Run(() => BKProfile.Select_Profile(0U, true));

			Ui.Sim("sim_aircraft_folder=BOEING 737-800", "sim_aircraft_count=2");
			Ui.WaitFor(() => BKProfile.selected_profile == 1 && Ui.Run(() => Ui.Field<TextBox>(form, "Aircraft_Type_TextBox").Text) == "BOEING 737-800", "the aircraft read-out");
			Ui.WaitFor(() => Ui.Run(() => Ui.Field<TextBox>(form, "Profile_TextBox").Text) == "New Profile", "the profile read-out");

			Ui.Sim("sim_aircraft_folder=Beech Baron 58", "sim_aircraft_count=3");
			// No profile lists this folder, so the selection falls back to row 0.
			Ui.WaitFor(() => BKProfile.selected_profile == 0 && SimData.sim_aircraft_folder == "Beech Baron 58", "the default profile");

			Ui.Exit(form);
		}
	}
}
