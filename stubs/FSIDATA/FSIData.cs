// Stand-in for FSIDATA, the suite's data link to the FSI server (the host). The host's com data are
// exchanged through FSICOM.TXT in the program's folder, one name=value a line; a missing file or
// line leaves a field as it is. FSIData.Load_Aircraft_Log reads AIRCRAFT.LOG from the same folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace FSIDATA
{
	//-----------------------------------------------------------------------
	//	ComFile: FSICOM.TXT
	//-----------------------------------------------------------------------
	internal class ComFile
	{
		private static readonly object file_lock = new object();

		public static string Spec(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
		}

		public static Dictionary<string, string> Read()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();

			lock (file_lock)
			{
				try
				{
					foreach (string line in File.ReadAllLines(Spec("FSICOM.TXT")))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
					}
				}
				catch
				{
				}
			}
			return values;
		}

		//	Replaces the lines of the given names, keeps all others and adds the names not there yet.
		public static void Write(Dictionary<string, string> values)
		{
			lock (file_lock)
			{
				try
				{
					List<string> lines = new List<string>();
					if (File.Exists(Spec("FSICOM.TXT"))) lines.AddRange(File.ReadAllLines(Spec("FSICOM.TXT")));

					Dictionary<string, string> todo = new Dictionary<string, string>(values);
					for (int i = 0; i < lines.Count; i++)
					{
						int eq = lines[i].IndexOf('=');
						string name = eq > 0 ? lines[i].Substring(0, eq).Trim() : "";
						if (todo.ContainsKey(name))
						{
							lines[i] = name + "=" + todo[name];
							todo.Remove(name);
						}
					}
					foreach (KeyValuePair<string, string> value in todo) lines.Add(value.Key + "=" + value.Value);

					File.WriteAllLines(Spec("FSICOM.TXT"), lines.ToArray());
				}
				catch
				{
				}
			}
		}

		//	Sets field from the named line, when there is one that reads as a number (bool: not 0).
		public static void Get<T>(Dictionary<string, string> values, string name, ref T field)
		{
			string text;
			double number;
			if (values.TryGetValue(name, out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				try { field = (T)Convert.ChangeType(number, typeof(T)); } catch { }
			}
		}
	}

	//-----------------------------------------------------------------------
	//	SimData
	//-----------------------------------------------------------------------
	public class SimData
	{
		public static string sim_aircraft_folder = "";
		public static uint sim_aircraft_count;
		public static uint sim_status_count;
		public static bool sim_paused;
		public static bool sim_on_ground;
		public static bool sim_piston_engine;
		public static ushort sim_ground_speed;		//	knots
		public static short sim_throttle;			//	0.01 %, -10 or below is reverse thrust
		public static short sim_N1;					//	0.01 %
		public static byte sim_spoilers;			//	0 - 100, 255 unknown
		public static byte sim_flaps_handle;		//	detent, 255 unknown
		public static byte sim_gear_handle;			//	0 up, 1 down
		public static byte sim_gear_position;		//	0 - 100

		public static void Initialise()
		{
			sim_aircraft_folder = "";
			sim_aircraft_count = 0;
			sim_status_count = 0;
			sim_paused = false;
			sim_on_ground = false;
			sim_piston_engine = false;
			sim_ground_speed = 0;
			sim_throttle = 0;
			sim_N1 = 0;
			sim_spoilers = 0;
			sim_flaps_handle = 0;
			sim_gear_handle = 0;
			sim_gear_position = 0;

			Read_SimComData();
		}

		public static void Read_SimComData()
		{
			Dictionary<string, string> values = ComFile.Read();

			ComFile.Get(values, "sim_aircraft_count", ref sim_aircraft_count);
			ComFile.Get(values, "sim_status_count", ref sim_status_count);
			ComFile.Get(values, "sim_paused", ref sim_paused);
			ComFile.Get(values, "sim_on_ground", ref sim_on_ground);
			ComFile.Get(values, "sim_piston_engine", ref sim_piston_engine);
			ComFile.Get(values, "sim_ground_speed", ref sim_ground_speed);
			ComFile.Get(values, "sim_throttle", ref sim_throttle);
			ComFile.Get(values, "sim_N1", ref sim_N1);
			ComFile.Get(values, "sim_spoilers", ref sim_spoilers);
			ComFile.Get(values, "sim_flaps_handle", ref sim_flaps_handle);
			ComFile.Get(values, "sim_gear_handle", ref sim_gear_handle);
			ComFile.Get(values, "sim_gear_position", ref sim_gear_position);
		}

		public static void Read_Aircraft_Folder()
		{
			string folder;
			if (ComFile.Read().TryGetValue("sim_aircraft_folder", out folder)) sim_aircraft_folder = folder;
		}
	}

	//-----------------------------------------------------------------------
	//	DHMData
	//-----------------------------------------------------------------------
	public class DHMData
	{
		public static byte dhm_mode;				//	0 unknown, 1 taxiing, 2 landing, 3 airborne

		public static void Read_DHMComData()
		{
			ComFile.Get(ComFile.Read(), "dhm_mode", ref dhm_mode);
		}
	}

	//-----------------------------------------------------------------------
	//	BKData
	//-----------------------------------------------------------------------
	public class BKData
	{
		public static bool bk_control_enabled;
		public static bool bk_user_enabled;
		public static bool bk_landing_reset;
		public static byte bk_landing_volume;		//	0 - 100
		public static byte bk_turbulence_strength;	//	0 - 8
		public static float bk_turbulence_xmax;		//	0 - 1
		public static float bk_turbulence_ymax;
		public static float bk_turbulence_zmax;
		public static bool bk_landing_bump;			//	events: a 1 in the file raises the flag once
		public static bool bk_turbulent_bump;

		public static void Read_BKComData()
		{
			Dictionary<string, string> values = ComFile.Read();

			ComFile.Get(values, "bk_control_enabled", ref bk_control_enabled);
			ComFile.Get(values, "bk_user_enabled", ref bk_user_enabled);
			ComFile.Get(values, "bk_landing_reset", ref bk_landing_reset);
			ComFile.Get(values, "bk_landing_volume", ref bk_landing_volume);
			ComFile.Get(values, "bk_turbulence_strength", ref bk_turbulence_strength);
			ComFile.Get(values, "bk_turbulence_xmax", ref bk_turbulence_xmax);
			ComFile.Get(values, "bk_turbulence_ymax", ref bk_turbulence_ymax);
			ComFile.Get(values, "bk_turbulence_zmax", ref bk_turbulence_zmax);

			bool landing_bump = false, turbulent_bump = false;
			ComFile.Get(values, "bk_landing_bump", ref landing_bump);
			ComFile.Get(values, "bk_turbulent_bump", ref turbulent_bump);
			if (landing_bump || turbulent_bump)
			{
				Dictionary<string, string> events = new Dictionary<string, string>();
				if (landing_bump) events["bk_landing_bump"] = "0";
				if (turbulent_bump) events["bk_turbulent_bump"] = "0";
				ComFile.Write(events);

				bk_landing_bump |= landing_bump;
				bk_turbulent_bump |= turbulent_bump;
			}
		}

		public static void Write_BKComData()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			values["bk_control_enabled"] = bk_control_enabled ? "1" : "0";
			values["bk_user_enabled"] = bk_user_enabled ? "1" : "0";
			values["bk_landing_reset"] = bk_landing_reset ? "1" : "0";
			values["bk_landing_bump"] = bk_landing_bump ? "1" : "0";
			values["bk_turbulent_bump"] = bk_turbulent_bump ? "1" : "0";
			ComFile.Write(values);
		}

		public static void Enable_BKControl()
		{
			bk_control_enabled = true;
			Write_BKComData();
		}
	}

	//-----------------------------------------------------------------------
	//	FSIData
	//-----------------------------------------------------------------------
	public class FSIData
	{
		//	Entry 0 is "All Aircraft", then the aircraft folder names of AIRCRAFT.LOG.
		public static ArrayList FS_Aircraft_List = new ArrayList();

		public static void Load_Aircraft_Log()
		{
			FS_Aircraft_List = new ArrayList();
			FS_Aircraft_List.Add("All Aircraft");

			try
			{
				foreach (string line in File.ReadAllLines(ComFile.Spec("AIRCRAFT.LOG")))
				{
					if (line.Trim().Length > 0) FS_Aircraft_List.Add(line.Trim());
				}
			}
			catch
			{
			}
		}
	}
}
