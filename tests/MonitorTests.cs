/*
 * Checks the monitor window opened by the Spy button: its opening lines, a line written from a
 * thread other than the UI one, and that a monitor left open at exit reopens at the next start in
 * the same place.
 */
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LANRIZO.Tests
{
	public class MonitorTests : ProgramTest
	{
		/// <summary>
		/// Reads the list on the UI thread and matches any line containing the text, so lines may
		/// carry more around it.
		/// </summary>
		private static bool Shows(MonitorDlg spy, string text)
		{
			ListBox lines = Ui.Field<ListBox>(spy, "Monitor_ListBox");
			return Ui.Run(() => lines.Items.Cast<string>().Any(line => line.Contains(text)));
		}

		[Fact]
		public void Spy_opens_and_closes_the_monitor_and_reopens_it_at_start()
		{
			Ui.Fresh();
			BKForm form = Ui.Start();

			Ui.Click(form, "Spy_Button");
			MonitorDlg spy = BKForm.spy;
			Assert.True(BKForm.monitoring);
			Assert.Equal("LanriZo Monitor", Ui.Run(() => spy.Text));
			Ui.WaitFor(() => Shows(spy, "LanriZo monitoring has been enabled ...") && Shows(spy, "Aircraft Type = Unknown") && Shows(spy, "Default Profile"), "the opening lines");

			// The effects thread writes from its own thread
			Thread effects = new Thread(() => spy.Display_Msg(MonitorDlg.Type.BK, "BK1.2 GND PlaySound: 45Hz, 22", "", ""));
			effects.Start();
			effects.Join();
			// Polled rather than asserted at once, so the line may show after Join returns.
			Ui.WaitFor(() => Shows(spy, "BK1.2 GND PlaySound: 45Hz, 22"), "the effects line");

			// Open at exit: open again at start, where it was
			Ui.Run(() => spy.Location = new Point(200, 150));
			Ui.Exit(form);
			form = Ui.Start();
			Assert.True(BKForm.monitoring);
			spy = BKForm.spy;
			Assert.True(Ui.Run(() => spy.Visible));
			Assert.Equal(new Point(200, 150), Ui.Run(() => spy.Location));

			Ui.Click(form, "Spy_Button");
			Assert.False(BKForm.monitoring);
			Ui.WaitFor(() => Ui.Run(() => !spy.Visible), "the monitor to close");

			Ui.Exit(form);
		}
	}
}
