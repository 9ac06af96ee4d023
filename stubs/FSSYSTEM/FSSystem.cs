// Stand-in for FSSYSTEM.FSSystem, part of the suite's shared helper library: only the members
// that FSIBKCTRL calls.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace FSSYSTEM
{
	public class FSSystem
	{
		//-----------------------------------------------------------------------
		//	Sleep
		//-----------------------------------------------------------------------
		public static void Sleep(int ms)
		{
			// Thread.Sleep(0) gives up the rest of the time slice.
			Thread.Sleep(ms);
		}

		//-----------------------------------------------------------------------
		//	Secout / MSecout: true once that much time has passed since 'since'
		//-----------------------------------------------------------------------
		public static bool Secout(DateTime since, double seconds)
		{
			return (DateTime.Now - since).TotalSeconds >= seconds;
		}

		public static bool MSecout(DateTime since, double milliseconds)
		{
			return (DateTime.Now - since).TotalMilliseconds >= milliseconds;
		}

		//-----------------------------------------------------------------------
		//	FindSubString: index of part in text, letter case ignored, else -1
		//-----------------------------------------------------------------------
		public static int FindSubString(string part, string text)
		{
			return text.IndexOf(part, StringComparison.OrdinalIgnoreCase);
		}

		//-----------------------------------------------------------------------
		//	PositionForm
		//-----------------------------------------------------------------------
		//
		//	Puts the form at x,y when that point lies on a screen, else centres it on the
		//	primary screen; x,y then hold where the form went.
		//
		public static void PositionForm(Form form, ref int x, ref int y)
		{
			Point place = new Point(x, y);
			bool on_screen = false;

			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.WorkingArea.Contains(place)) on_screen = true;
			}

			if (!on_screen)
			{
				Rectangle area = Screen.PrimaryScreen.WorkingArea;
				place = new Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
			}

			form.StartPosition = FormStartPosition.Manual;
			form.Location = place;
			x = place.X;
			y = place.Y;
		}
	}
}
