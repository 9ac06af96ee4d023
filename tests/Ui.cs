// Test helper: runs the program's forms on one UI thread, as WinForms wants, drives them from the
// test thread, and plays the host by writing FSICOM.TXT as the FSI server would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LANRIZO.Tests
{
	public static class Ui
	{
		//	The main window, on a UI thread of its own for each start, as in a run of the program
		private static Form host;
		private static Thread ui;

		//	Where the program looks for its FSI folder when it is not installed in one
		public static readonly string FsiFolder = "c:\\OpusFSI_v6";
		public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly string WaveLog = Path.Combine(Dir, "waveout.log");

		static Ui()
		{
			Directory.SetCurrentDirectory(Dir);
			Environment.SetEnvironmentVariable("WAVEOUT_LOG", WaveLog);
			Directory.CreateDirectory(Fsi(""));
			foreach (string text in new[] { "LanriZo_Warning.txt", "LanriZo_Profiles.txt" })
				File.Copy(Path.Combine(Dir, text), Fsi(text), true);
		}

		//	A file of the FSI folder, as the program names it
		public static string Fsi(string file)
		{
			return (FsiFolder + "\\" + file).Replace('\\', Path.DirectorySeparatorChar);
		}

		public static void Run(Action action)
		{
			host.Invoke(action);
		}

		public static T Run<T>(Func<T> func)
		{
			return (T)host.Invoke(func);
		}

		//	Waits for a handler that Press started.
		public static void End(IAsyncResult started)
		{
			Assert.True(started.AsyncWaitHandle.WaitOne(60000), "the action did not end");
			host.EndInvoke(started);
		}

		public static T Field<T>(object owner, string name)
		{
			Type type = owner as Type ?? owner.GetType();
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(owner is Type ? null : owner);
		}

		public static void Click(object form, string button)
		{
			Run(() => Field<Button>(form, button).PerformClick());
		}

		public static void WaitFor(Func<bool> condition, string what, int ms = 20000)
		{
			DateTime start = DateTime.Now;
			while (!condition())
			{
				Assert.True((DateTime.Now - start).TotalMilliseconds < ms, "timed out waiting for " + what);
				Thread.Sleep(50);
			}
		}

		//	Clicks a button whose handler opens a modal dialog; End waits for the handler.
		public static IAsyncResult Press(object form, string button)
		{
			return host.BeginInvoke(new Action(() => Field<Button>(form, button).PerformClick()));
		}

		//	Waits for the open dialog of type T.
		public static T Find<T>() where T : Form
		{
			T dialog = null;
			WaitFor(() => (dialog = Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null, typeof(T).Name);
			return dialog;
		}

		//-----------------------------------------------------------------------
		//	The program
		//-----------------------------------------------------------------------
		//	A first start: no LANRIZO.DAT, the sample com data and aircraft log.
		public static void Fresh()
		{
			File.Delete(Fsi("LANRIZO.DAT"));
			File.Copy(Path.Combine(Dir, "sample", "FSICOM.TXT"), Path.Combine(Dir, "FSICOM.TXT"), true);
			File.Copy(Path.Combine(Dir, "sample", "AIRCRAFT.LOG"), Path.Combine(Dir, "AIRCRAFT.LOG"), true);
			File.Delete(WaveLog);
		}

		//	Opens the main window and waits for the supervisor's first pass.
		public static BKForm Start()
		{
			ManualResetEvent loaded = new ManualResetEvent(false);
			BKForm form = null;
			ui = new Thread(() =>
			{
				form = new BKForm();
				form.Load += (sender, e) => loaded.Set();
				Application.Run(form);
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			loaded.WaitOne();
			host = form;
			WaitFor(() => Field<bool>(typeof(BKForm), "initialised"), "the supervisor");
			return form;
		}

		//	Closes the main window; its UI thread ends with it.
		public static void Exit(BKForm form)
		{
			Run(() => form.Close());
			Assert.True(ui.Join(60000), "the program did not end");
		}

		//	Ends a run that a failed test left open
		public static void End_Program()
		{
			if (ui == null || !ui.IsAlive) return;
			Run(() =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != host).Reverse().ToArray()) dialog.Close();
			});
			Exit((BKForm)host);
		}

		//	Sets up unit No.1 (enabled, first stand-in output) and starts again, as a user does.
		public static BKForm Start_With_Unit()
		{
			BKForm form = Start();
			Run(() =>
			{
				Field<CheckBox>(form, "BK1_Enable_CheckBox").Checked = true;
				Field<ComboBox>(form, "BK1_Audio_Device_ComboBox").SelectedIndex = 1;
			});
			Exit(form);
			return Start();
		}

		//	The host: sets name=value lines of FSICOM.TXT
		public static void Sim(params string[] settings)
		{
			string com = Path.Combine(Dir, "FSICOM.TXT");
			var lines = File.ReadAllLines(com).ToList();
			foreach (string setting in settings)
			{
				string name = setting.Split('=')[0];
				lines.RemoveAll(l => l.StartsWith(name + "="));
				lines.Add(setting);
			}
			File.WriteAllLines(com, lines);
		}

		public static AudioDevice Channel(int unit, int channel)
		{
			return LanriZo.BKdevice[unit].audio_device[channel];
		}
	}

	//	Each test ends with the program closed, also when it fails.
	public abstract class ProgramTest : IDisposable
	{
		public void Dispose()
		{
			Ui.End_Program();
		}
	}
}
