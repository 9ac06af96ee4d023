/*
 * Checks unit No.1's test dialog: the effects thread is suspended while it is open, Play sounds
 * the slider tone on channel 0 and releases it, and the output log records each call; unit No.2,
 * disabled, leaves nothing suspended.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LANRIZO.Tests
{
	public class TestAudioTests : ProgramTest
	{
		[Fact]
		public void Play_Tone_plays_on_channel_0_and_a_disabled_unit_stays_released()
		{
			Ui.Fresh();
			BKForm form = Ui.Start_With_Unit();
			Ui.WaitFor(() => Ui.Field<bool>(typeof(LanriZo), "bk_initialised"), "the effects thread");

			var test = Ui.Press(form, "BK1_Test_Button");
			BKTestDlg dialog = Ui.Find<BKTestDlg>();
			Assert.Equal("LanriZo No.1 Test", Ui.Run(() => dialog.Text));
			Assert.True(LanriZo.bk_suspended);
			Ui.Run(() =>
			{
				Ui.Field<TrackBar>(dialog, "Freq_TrackBar").Value = 50;
				Ui.Field<TrackBar>(dialog, "Volume_TrackBar").Value = 40;
			});
			// Clearing the log leaves only the calls of this Play in it.
			File.Delete(Ui.WaveLog);

			var play = Ui.Press(dialog, "Play_Button");
			Ui.WaitFor(() => Ui.Channel(0, 0).playing && Ui.Channel(0, 0).frequency == 60 && Ui.Channel(0, 0).volume == 40, "the test tone");
			Ui.End(play);
			Assert.False(Ui.Channel(0, 0).playing);
			// After End, channel 0 is stopped and closed; in the log, 59.8 Hz is 60000 / 1004 =
			// 59.76 rounded, and the device prefix of each line is cut off before comparing.
			Assert.False(Ui.Channel(0, 0).opened);
			// 60 Hz is one period of 1000 samples, held as 1004 bytes
			Assert.Equal(new[] { "open 60000 samples/s", "volume 0%", "play 1004 bytes, 59.8 Hz", "volume 40%", "volume 0%", "stop", "close" },
				File.ReadAllLines(Ui.WaveLog).Select(line => line.Substring("waveOut 1: ".Length)).ToArray());

			Ui.Press(dialog, "Close_Button");
			Ui.End(test);
			Assert.False(LanriZo.bk_suspended);

			// Unit No.2 is disabled: nothing opens, and the units are released again
			Ui.Click(form, "BK2_Test_Button");
			Assert.False(LanriZo.bk_suspended);

			Ui.Exit(form);
		}
	}
}
