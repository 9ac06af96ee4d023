/*
 * Turns simulator state, read each pass from the shared SimData, DHMData and BKData blocks, into
 * low-frequency tones on up to three BK audio devices. Each device has three channels: channel 0
 * for engines, channel 1 for flaps or spoilers, and channel 2 for ground, landing, gear and
 * turbulence. Enable_Control starts BK_Thread. Each pass of that thread runs the Check_* methods,
 * which fill per-device arrays of on/off flags, frequencies and volumes, then turns those targets
 * into Play_Sound, Set_Volume, Play_Bump or Stop_Sound calls. All state is static; other threads
 * steer the loop through bk_suspended and bk_thread_abort and wait on bk_stopped or bk_thread.
 * Initialise must run first, because it allocates BKdevice and BKoptions and fills them with
 * defaults that the Load_* readers then overwrite.
 */
using System;
using SlimDX.DirectSound;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using FSIDATA;		//	SimData, DHMData, BKData
using FSSYSTEM;	//	FSSystem

namespace LANRIZO
{
	public class LanriZo
	{
		/// <summary>
		/// Per-device state kept in the BKdevice array. Because it is a struct, methods copy an
		/// element out, change the copy and assign it back; a field changed only on the copy is
		/// lost. The audio_device array is a reference, so channel calls made through a copy still
		/// reach the shared channel objects.
		/// </summary>
		public struct BKDevice
		{
			public bool enabled;					//	BK in use
			public byte dhm_axis;					//	DHM axis that sounds this BK
			/// <summary>
			/// Assign_DeviceID sets this to the matching position in AudioDevice.DeviceName plus
			/// one. Zero means no match, and most public methods then return without doing
			/// anything.
			/// </summary>
			public uint deviceID;					//	Index of DirectSound device
			public string deviceName;				//	Name of DirectSound device
			public AudioDevice[] audio_device;		//	3 channels per BK device
			public System.DateTime play_timetag;	//	Timeout control accumulator
			/// <summary>
			/// Measured in seconds, as the Secout check and the "secs" monitor text show.
			/// Play_Sound raises it step by step: 0 becomes 5, then each adjusting play gives 15,
			/// 30, 60, 120, 240 and then a cap of 300.
			/// </summary>
			public double max_duration;				//	The time limit for PlaySound
			/// <summary>
			/// Written by Get_Current_Volume with the loudest other playing channel. Resume_All_BKs
			/// reads it to decide whether to prime the device at 25.
			/// </summary>
			public byte current_volume;				//	Max current volume used by 3 channels
		}
		
		/// <summary>
		/// Per-device effect settings. The _L fields are used while bk_piston is true and the _H
		/// fields otherwise. Frequencies are in Hz and volumes on the 0–100 scale that Play_Sound
		/// clamps to.
		/// </summary>
		public struct BKOptions
		{
			//	What to do
			public bool enable_taxiing;				//  TAXIING
			public bool enable_landing;				//  LANDING
			public bool enable_engines;				//  ENGINES
			public bool enable_gear;				//  GEAR
			public bool enable_flaps;				//  FLAPS
			public bool enable_spoilers;			//  SPOILERS
			public bool enable_turbulence;			//	TURBULENCE
			
			//	How to do it
			public uint taxi_freq_L;				//	10 Hz - 110 Hz
			public byte min_taxi_volume_L;
			public byte max_taxi_volume_L;
			public uint taxi_freq_H;				//	10 Hz - 110 Hz
			public byte min_taxi_volume_H;
			public byte max_taxi_volume_H;
			public uint min_engine_freq_L;			//	10 Hz - 110 Hz
			public byte min_engine_volume_L;
			public byte max_engine_volume_L;
			/// <summary>
			/// Check_Engines treats this as a percent threshold and compares the raw power value
			/// against 100 times it. On the ground it is lowered to at most 5 for pistons, and to
			/// at most 32 or 22 for jets.
			/// </summary>
			public short min_engine_power_L;
			public uint min_engine_freq_H;			//	10 Hz - 110 Hz
			public byte min_engine_volume_H;
			public byte max_engine_volume_H;
			public short min_engine_power_H;
			public uint gear_freq_L;				//	10 Hz - 110 Hz
			public uint gear_freq_H;				//	10 Hz - 110 Hz
			public byte gear_volume_L;				//	(movement only)
			public byte gear_volume_H;
			public uint flaps_freq_L;				//	10 Hz - 110 Hz
			public uint flaps_freq_H;				//	10 Hz - 110 Hz
			public byte flaps_volume_L;				//	(movement only)
			public byte flaps_volume_H;
			/// <summary>
			/// Milliseconds per flap-handle step; Check_Flaps multiplies it by the number of steps
			/// moved.
			/// </summary>
			public uint flaps_duration_L;
			public uint flaps_duration_H;
			public uint spoilers_freq_L;			//	10 Hz - 110 Hz
			public uint spoilers_freq_H;			//	10 Hz - 110 Hz
			public byte spoilers_volume_L;			//	(movement only)
			public byte spoilers_volume_H;
			/// <summary>
			/// Milliseconds for a full movement sound; Check_Spoilers scales it by
			/// bk_spoilers_change.
			/// </summary>
			public uint spoilers_duration_L;
			public uint spoilers_duration_H;
			public uint bump_freq;					//	10 Hz - 110 Hz
			public uint bump_duration;
			public byte min_bump_volume;
			public byte max_bump_volume;
			public uint turbulence_freq;			//	10 Hz - 110 Hz
			/// <summary>
			/// A percent from 0 to 100. Check_Turbulence divides it by 100 to get a level floor,
			/// and a value of 100 or more turns turbulence off for the device.
			/// </summary>
			public byte turbulence_threshold;
			public byte min_turbulence_volume;
			public byte max_turbulence_volume;
		}
		
		//-----------------------------------------------------------------------
		//	BK CONTROL DATA
		//-----------------------------------------------------------------------
		private static bool bk_initialised = false;
		/// <summary>
		/// BK_Thread sets this once it has stopped every channel for a disable or suspend, and
		/// clears it when effects run again; Suspend polls it.
		/// </summary>
		private static bool bk_stopped = false;			//	Effects totally stopped
		private static bool bk_paused = false;			//	Effects all paused
		public  static byte last_bk_mode = 255;			//	Concession to spy display lag
		/// <summary>
		/// Snapshot of SimData.sim_piston_engine taken each active pass; it chooses between the _L
		/// and _H options everywhere.
		/// </summary>
		private static bool bk_piston;
		/// <summary>
		/// Copy of DHMData.dhm_mode. Modes 0–2 run the ground checks and mode 3 the airborne
		/// checks, and no other value runs any Check_* method.
		/// </summary>
		private static byte bk_mode;
		private static bool bk_spoilers_moving;
		/// <summary>
		/// Last spoiler handle value the code has accounted for. A value of 255 makes
		/// Check_Spoilers resynchronise instead of treating the difference as a movement.
		/// </summary>
		private static byte bk_spoilers_handle;
		/// <summary>
		/// Duration multiplier for the current spoiler movement, equal to 0.2 + 0.008 × |handle
		/// change|. A change of 50 gives 0.6.
		/// </summary>
		private static float bk_spoilers_change;
		private static bool bk_spoilers_deployed;
		private static System.DateTime bk_spoilers_timetag;
		private static bool bk_gear_moving;
		private static byte bk_gear_handle;
		private static bool bk_flaps_moving;
		private static byte bk_flaps_handle;
		private static System.DateTime bk_flaps_timetag;
		
		/// <summary>
		/// Starts true and is cleared when BK_Thread starts. Suspend and Abort set it, and Release
		/// clears it; while it is true the loop keeps every channel stopped.
		/// </summary>
		public  static bool bk_suspended = true;
		private static System.Random bk_rand;
		private static string last_aircraft_folder = "";
		/// <summary>
		/// Starts at a sentinel value, so the first pass treats any other count as a change and
		/// loads the aircraft folder and profile.
		/// </summary>
		private static uint last_aircraft_count = 0xFFFFFFFF;
		private static System.DateTime bk_mode_timetag = System.DateTime.Now;
		/// <summary>
		/// Bump settings chosen by Check_Turbulent_Bump from the first device with turbulence
		/// enabled, then passed to Play_Bump.
		/// </summary>
		private static uint bk_bump_freq;
		private static uint bk_bump_duration;
		private static byte bk_bump_min_volume;
		private static byte bk_bump_max_volume;
		/// <summary>
		/// Check_Turbulence fills turbulence data only while this is true. It flips each time the
		/// random bk_turbulence_duration runs out, which gives alternating sounding and silent
		/// periods.
		/// </summary>
		private static bool bk_turbulence_muted;
		private static uint bk_turbulence_duration;
		private static System.DateTime bk_turbulence_timetag;
		/// <summary>
		/// Lets Update_Landing_Effects skip the volume change when bk_landing_volume has not moved
		/// since the last landing tone.
		/// </summary>
		private static byte bk_last_landing_volume;

		/// <summary>
		/// Per-device target arrays, indexed by device. The Check_* methods write the flag,
		/// frequency and volume, and the channel section of BK_Thread reads them.
		/// </summary>
		private static bool[] bk_ground = new bool[3];
		private static uint[] bk_ground_freq = new uint[3];
		private static byte[] bk_ground_volume = new byte[3];

		private static bool[] bk_engines = new bool[3];
		private static uint[] bk_engines_freq = new uint[3];
		private static byte[] bk_engines_volume = new byte[3];
		
		private static bool[] bk_gear = new bool[3];
		/// <summary>
		/// Set for every device once the gear reaches its end position. The main loop then swaps
		/// the gear movement sound for a single Play_Bump.
		/// </summary>
		private static bool[] bk_gear_bump = new bool[3];
		private static uint[] bk_gear_freq = new uint[3];
		private static byte[] bk_gear_volume = new byte[3];
		
		private static bool[] bk_flaps = new bool[3];
		private static uint[] bk_flaps_freq = new uint[3];
		private static byte[] bk_flaps_volume = new byte[3];
		/// <summary>
		/// Milliseconds the flap movement sound lasts, measured from bk_flaps_timetag.
		/// </summary>
		private static uint[] bk_flaps_duration = new uint[3];
		
		private static bool[] bk_spoilers = new bool[3];
		private static uint[] bk_spoilers_freq = new uint[3];
		private static byte[] bk_spoilers_volume = new byte[3];
		/// <summary>
		/// A value above zero times a movement sound from bk_spoilers_timetag. Zero marks a held
		/// deployment sound with no time limit.
		/// </summary>
		private static uint[] bk_spoilers_duration = new uint[3];
		
		private static bool[] bk_turbulence = new bool[3];
		private static uint[] bk_turbulence_freq = new uint[3];
		private static byte[] bk_turbulence_volume = new byte[3];
		
		//-----------------------------------------------------------------------
		//	BK DEFAULT CONTROL DATA
		//-----------------------------------------------------------------------
		public const uint DEFAULT_TAXI_FREQ_L = 45;
		public const byte DEFAULT_MIN_TAXI_VOLUME_L = 8;
		public const byte DEFAULT_MAX_TAXI_VOLUME_L = 50;
		
		public const uint DEFAULT_TAXI_FREQ_H = 40;
		public const byte DEFAULT_MIN_TAXI_VOLUME_H = 8;
		public const byte DEFAULT_MAX_TAXI_VOLUME_H = 50;
		
		public const uint DEFAULT_ENGINE_FREQ_L = 60;
		public const byte DEFAULT_MIN_ENGINE_VOLUME_L = 10;
		public const byte DEFAULT_MAX_ENGINE_VOLUME_L = 60;
		public const short DEFAULT_MIN_ENGINE_POWER_L = 2;
		
		public const uint DEFAULT_ENGINE_FREQ_H = 65;
		public const byte DEFAULT_MIN_ENGINE_VOLUME_H = 10;
		public const byte DEFAULT_MAX_ENGINE_VOLUME_H = 50;
		/// <summary>
		/// For jets the threshold is compared against N1. Example: with the default of 80, an N1
		/// raw value of 8000 or below gives no engine sound in the air.
		/// </summary>
		public const short DEFAULT_MIN_ENGINE_POWER_H = 80;
		
		public const uint DEFAULT_GEAR_FREQ_L = 25;
		public const uint DEFAULT_GEAR_FREQ_H = 25;
		public const byte DEFAULT_GEAR_VOLUME_L = 75;
		public const byte DEFAULT_GEAR_VOLUME_H = 60;

		public const uint DEFAULT_FLAPS_FREQ_L = 35;
		public const uint DEFAULT_FLAPS_FREQ_H = 35;
		public const byte DEFAULT_FLAPS_VOLUME_L = 60;
		public const byte DEFAULT_FLAPS_VOLUME_H = 50;
		/// <summary>
		/// Per flap-handle step, so moving the handle two steps on a piston aircraft gives 2 × 2000
		/// = 4000.
		/// </summary>
		public const uint DEFAULT_FLAPS_DURATION_L = 2000;
		public const uint DEFAULT_FLAPS_DURATION_H = 4000;

		public const uint DEFAULT_SPOILERS_FREQ_L = 30;
		public const uint DEFAULT_SPOILERS_FREQ_H = 30;
		public const byte DEFAULT_SPOILERS_VOLUME_L = 50;
		public const byte DEFAULT_SPOILERS_VOLUME_H = 40;
		public const uint DEFAULT_SPOILERS_DURATION_L = 1800;
		public const uint DEFAULT_SPOILERS_DURATION_H = 2000;
		
        public const uint DEFAULT_BUMP_FREQ = 20;
        public const uint DEFAULT_BUMP_DURATION  = 80;
		public const byte DEFAULT_MIN_BUMP_VOLUME = 40;
		public const byte DEFAULT_MAX_BUMP_VOLUME = 80;

		public const uint DEFAULT_TURBULENCE_FREQ = 40;
		public const byte DEFAULT_TURBULENCE_THRESHOLD = 0;		//	0% - 100%
		public const byte DEFAULT_MIN_TURBULENCE_VOLUME = 10;
		public const byte DEFAULT_MAX_TURBULENCE_VOLUME = 90;
		
		public const byte DEFAULT_MASTER_VOLUME = 100;

		public static byte master_volume;
		
		public static bool user_warning_flag = false;
		
		//-----------------------------------------------------------------------
		//	LANRIZO CONTROL DATA
		//-----------------------------------------------------------------------
		public const byte NBKDEVICES = 3;				//	Number of BK devices
		public static BKDevice[] BKdevice;
		public static BKOptions[] BKoptions;
		private static GCHandle[] BKdevice_gch;
		public const uint MIN_FREQ = 10;
		public const uint MAX_FREQ = 110;
		/// <summary>
		/// Play_Sound clamps the channel frequency index (frequency minus MIN_FREQ) to the range
		/// 0..NFREQUENCIES-1. Example: a request for 130 Hz gives index 120, which is clamped to
		/// 100 and so plays 110 Hz.
		/// </summary>
		public const byte NFREQUENCIES = 101; 	//	MAX_FREQ-MIN_FREQ+1
		
		//-----------------------------------------------------------------------
		//	BK_Thread
		//-----------------------------------------------------------------------
		//
		//	FS data driven Lanrizo Thread
		//
		private static bool bk_thread_abort = false;
		/// <summary>
		/// Non-null while BK_Thread is running. The thread sets it to null on every exit path, and
		/// both Enable_Control and Disable_Control depend on that.
		/// </summary>
		public static Thread bk_thread;


		/// <summary>
		/// Worker loop started by Enable_Control. It runs a one-time start-up tone, then on each
		/// pass reads the shared data, works out the mode, runs the checks for that mode and
		/// applies the per-channel targets until bk_thread_abort is set.
		/// </summary>
		private static void BK_Thread()
		{
			bk_mode = 0;
		 	bk_rand = new System.Random(System.DateTime.Now.Millisecond);

			// Snapshots the current spoiler, flap and gear handles, so positions already set when
			// the thread starts are not heard as movement.
			Prep_Control_Data();
			
			bk_turbulence_timetag = System.DateTime.Now;
			bk_turbulence_duration = 1000;
			bk_turbulence_muted = false;
			bk_suspended = false;
			bk_stopped = false;
			bk_paused = false;
			
			// Assume abort, then clear the flag if any device is enabled. With no enabled device
			// the thread ends straight away.
			bk_thread_abort = true;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				if (BKdevice[dix].enabled) bk_thread_abort = false;
			}
			
			if (bk_thread_abort)
			{
				//	No BK devices enabled
				bk_thread = null;
				return;
			}
 
			//-------------------------------------------------------------------
			//	1st enable/device initialisation
			//-------------------------------------------------------------------
			//
			if (!bk_initialised)
			{
				if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BK Initialising ...", "", "");
				
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					if (BKdevice[dix].enabled)
					{
						Play_Sound(dix, 0, DEFAULT_ENGINE_FREQ_L, 75, false, false);
						Play_Sound(dix, 1, DEFAULT_ENGINE_FREQ_L, 75, false, false);
						Play_Sound(dix, 2, DEFAULT_ENGINE_FREQ_L, 75, false, false);
					}
				}
				
				// Polls bk_thread_abort between short sleeps, so Disable_Control need not wait for
				// the whole tone.
				for (byte i=0; i<25; i++)
				{
					FSSystem.Sleep(50);
					if (bk_thread_abort) break;
				}
				
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					if (BKdevice[dix].enabled)
					{
						BKdevice[dix].audio_device[0].Stop();
						BKdevice[dix].audio_device[1].Stop();
						BKdevice[dix].audio_device[2].Stop();
						
						BKdevice[dix].audio_device[0].Close();
						BKdevice[dix].audio_device[1].Close();
						BKdevice[dix].audio_device[2].Close();
					}
					// Applied to every device, enabled or not, so later timed restarts begin from
					// the 5-second floor in Play_Sound.
					BKdevice[dix].max_duration = 0;
				}
				
				if (bk_thread_abort)
				{
					bk_thread = null;
					return;
				}
				
				FSSystem.Sleep(100);
				
				if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BK Initialisation Complete", "", "");
			}
			
			Reset_Audio_Data(0);
			Reset_Audio_Data(1);
			Reset_Audio_Data(2);
			
			bk_initialised = true;
			
			BKDevice dev;
			
			// Tracks the last seen bk_user_enabled. Because it starts false, the first pass with
			// effects enabled re-runs Prep_Control_Data.
			bool enable_landing_bump = false;
			
			while (!bk_thread_abort)
			{
				SimData.Read_SimComData();
				DHMData.Read_DHMComData();
				BKData.Read_BKComData();
				
				// An aircraft count change triggers a reload of the folder name and a profile
				// selection. The monitor message appears only when the folder text itself changes,
				// but the profile is selected on every count change.
				if (last_aircraft_count != SimData.sim_aircraft_count)
				{
					last_aircraft_count = SimData.sim_aircraft_count;
					SimData.Read_Aircraft_Folder();
					BKForm.Update_Aircraft_Type();
					
					if (last_aircraft_folder != SimData.sim_aircraft_folder)
					{
						last_aircraft_folder = SimData.sim_aircraft_folder;
						
						if (BKForm.monitoring)
						{
							if (SimData.sim_aircraft_folder.Length > 0)
								BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "Aircraft Type = " + SimData.sim_aircraft_folder, "", "");
							else
								BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "Aircraft Type = Unknown", "", "");
						}
					}
					
					BKProfile.Select_Profile(SimData.sim_aircraft_folder);
				}
				
				if (enable_landing_bump != BKData.bk_user_enabled)
				{
					enable_landing_bump = BKData.bk_user_enabled;
					Prep_Control_Data();
				}
				
				// The branches take priority in this order: user disable or suspension stops
				// everything, simulator pause pauses the channels, the first unpaused pass resumes
				// them, and only otherwise do effects run.
				if (!BKData.bk_user_enabled || bk_suspended)
				{
					if (!bk_stopped)
					{
						// Done once per stop, since bk_stopped stays set until an active pass
						// clears it; the extra sleep keeps the idle loop slower.
						Stop_All_BKs();
						bk_stopped = true;
						if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BKs Stopped All", "", "");
					}
					FSSystem.Sleep(100);
				}
				else if (SimData.sim_paused)
				{
					if (!bk_paused)
					{
						Pause_All_BKs();
						bk_paused = true;
					}
				}
				else if (bk_paused)
				{
					Resume_All_BKs();
					Prep_Control_Data();
					bk_paused = false;
				}
				else
				{
					// Entering mode 2 requests a landing bump.
					if (DHMData.dhm_mode == 2 && bk_mode != 2) BKData.bk_landing_bump = true;
					bk_mode = DHMData.dhm_mode;
					bk_piston = SimData.sim_piston_engine;
					
					// With monitoring off, the value 255 makes the mode print as soon as
					// monitoring returns. Otherwise the mode line is printed on each change and
					// refreshed when Secout reports that 180 has passed since bk_mode_timetag.
					if (!BKForm.monitoring)
					{
						last_bk_mode = 255;
					}
					else if (bk_mode != last_bk_mode || FSSystem.Secout(bk_mode_timetag, 180))
					{
						last_bk_mode = bk_mode;
						bk_mode_timetag = System.DateTime.Now;
						BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BK MODE " + Bk_Mode_ToString() + ", Engine Type " + (bk_piston ? "PISTON" : "JET"), "", "");
					}
					
					// Cleared so that a later disable or suspend stops the channels again.
					bk_stopped = false;
					
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						// The ground and engine flags are cleared on every pass. Check_Ground
						// returns early at zero speed, and both checks skip disabled devices, so
						// without this reset stale targets would keep sounding.
						bk_ground[dix] = false;
						bk_engines[dix] = false;
						
						// Timed restart. If any channel of a device has been playing longer than
						// max_duration since its last Play_Sound, all three channels are stopped
						// and closed and the device's targets are cleared. The next pass reopens
						// whatever is still wanted, and because max_duration doubles with each
						// adjusting play, restarts become rarer over time.
						if (BKData.bk_landing_reset)
						{
							dev = BKdevice[dix];
							if (dev.enabled)
							{
								if (dev.audio_device[0].playing || dev.audio_device[1].playing || dev.audio_device[2].playing)
								{
									if (FSSystem.Secout(dev.play_timetag, dev.max_duration))
									{
										BKdevice[dix].audio_device[0].Stop();
										BKdevice[dix].audio_device[0].Close();
										FSSystem.Sleep(1);
										BKdevice[dix].audio_device[1].Stop();
										BKdevice[dix].audio_device[1].Close();
										FSSystem.Sleep(1);
										BKdevice[dix].audio_device[2].Stop();
										BKdevice[dix].audio_device[2].Close();
										FSSystem.Sleep(1);
										
										Reset_Audio_Data(dix);
										
										if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BK" + (dix+1).ToString() + ".x Timed Restart: " + dev.max_duration.ToString() + " secs", "", "");
									}
								}
							}
						}
					}
					
					// Each call plays the landing tone and clears BKData.bk_landing_bump when it
					// is set. Placing the call between the checks keeps a pending bump from
					// waiting behind them.
					Check_Landing_Bump();
					
					// Airborne: turbulence replaces the ground check. Turbulence runs first, so
					// its volume choice sees the channels 0 and 1 as they were after the previous
					// pass.
					if (bk_mode == 3)
					{
						Check_Turbulence();
						Check_Landing_Bump();
						Check_Spoilers();
						Check_Landing_Bump();
						Check_Engines();
						Check_Landing_Bump();
						Check_Flaps();
						Check_Landing_Bump();
						Check_Gear();
					}
					else if (bk_mode == 0 || bk_mode == 1 || bk_mode == 2)
					{
						Check_Ground();
						Check_Landing_Bump();
						Check_Spoilers();
						Check_Landing_Bump();
						Check_Engines();
						Check_Landing_Bump();
						Check_Flaps();
						Check_Landing_Bump();
						Check_Gear();
					}
					
					if (bk_mode != 0) Check_Landing_Bump();
					
					// Applies each device's targets to its three channels. A target that turns off
					// stops its channel, with the exceptions noted in each channel's branch.
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						Check_Landing_Bump();
						
						//	Channel 0: engines
						if (bk_engines[dix])
						{
							Check_Audio_Control(dix, 0, bk_engines_freq[dix], bk_engines_volume[dix], "ENG", false, true);
						}
						else if (BKdevice[dix].audio_device[0].playing && !BKdevice[dix].audio_device[2].playing)
						{
							Stop_Sound(dix, 0);
							if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK0, "BK" + (dix+1).ToString() + ".0 Stopped", "", "");
						}
						
						//	Channel 1: flaps / spoilers
						if (bk_flaps[dix])
						{
							// The flap sound lasts bk_flaps_duration milliseconds from
							// bk_flaps_timetag. Clearing bk_flaps_moving then lets Check_Flaps
							// detect the next handle change. Example: a jet moving three steps
							// gets 3 × 4000.
							if (!FSSystem.MSecout(bk_flaps_timetag, bk_flaps_duration[dix]))
							{
								Check_Audio_Control(dix, 1, bk_flaps_freq[dix], bk_flaps_volume[dix], "FLAPS", false, true);
							}
							else
							{
								bk_flaps_moving = false;
								bk_flaps[dix] = false;
							}
						}
						else if (bk_spoilers[dix])
						{
							// A positive duration is a timed movement sound. A duration of zero is
							// the held deployment sound, which plays only while
							// bk_spoilers_deployed is true for this pass.
							if (bk_spoilers_duration[dix] > 0)
							{
								if (!FSSystem.MSecout(bk_spoilers_timetag, bk_spoilers_duration[dix]))
								{
									Check_Audio_Control(dix, 1, bk_spoilers_freq[dix], bk_spoilers_volume[dix], "SPOILERS", false, true);
								}
								else
								{
									bk_spoilers_moving = false;
									bk_spoilers[dix] = false;
								}
							}
							else if (bk_spoilers_deployed)
							{
								Check_Audio_Control(dix, 1, bk_spoilers_freq[dix], bk_spoilers_volume[dix], "SPOILERS", false, true);
							}
						}
						else if (BKdevice[dix].audio_device[1].playing)
						{
							Stop_Sound(dix, 1);
							if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK1, "BK" + (dix+1).ToString() + ".1 Stopped", "", "");
						}
						
						//	Channel 2: ground / landing / gear / turbulence
						if (bk_mode == 1 || bk_mode == 2)
						{
							if (bk_mode == 2 && !BKData.bk_landing_reset)
							{
								// Prep_Landing_Effects and Update_Landing_Effects act on all
								// devices, yet they are called inside this per-device loop. The
								// bump flag is cleared on the first call, and the update returns
								// early when the volume is unchanged.
								if (BKData.bk_landing_bump)
								{
									BKData.bk_landing_bump = false;
									Prep_Landing_Effects();
								}
								else
								{
									Update_Landing_Effects();
								}
							}
							else if (bk_ground[dix])
							{
								Check_Audio_Control(dix, 2, bk_ground_freq[dix], bk_ground_volume[dix], "GND", false, true);
							}
							else if (BKdevice[dix].audio_device[2].playing)
							{
								Stop_Sound(dix, 2);
								if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK2, "BK" + (dix+1).ToString() + ".2 Stopped", "", "");
							}
						}
						else if (bk_mode == 3)
						{
							if (BKData.bk_landing_bump)
							{
								BKData.bk_landing_bump = false;
								Prep_Landing_Effects();
							}
							else if (bk_gear[dix])
							{
								if (!bk_gear_bump[dix])
								{
									Check_Audio_Control(dix, 2, bk_gear_freq[dix], bk_gear_volume[dix], "GEAR", false, true);
								}
								else
								{
									// Blocks while it ramps channel 2 from 40 to 100 and back at
									// 10 Hz on every device whose gear flag is set. A duration of
									// 80 gives 20 steps of 10 each way. The gear and turbulence
									// flags are then cleared for all devices, so the remaining
									// devices in this pass do not sound them again.
									Play_Bump(2, bk_gear[0], bk_gear[1], bk_gear[2], MIN_FREQ, 80, 40, 100);
									
									bk_gear[0] = false;
									bk_gear[1] = false;
									bk_gear[2] = false;
									bk_gear_bump[0] = false;
									bk_gear_bump[1] = false;
									bk_gear_bump[2] = false;
									bk_gear_moving = false;
									bk_turbulence[0] = false;
									bk_turbulence[1] = false;
									bk_turbulence[2] = false;
								}
							}
							else if (BKData.bk_turbulent_bump)
							{
								// The flag is consumed whether or not a bump plays. After a bump,
								// setting muted to false with a 2000 period keeps Check_Turbulence
								// silent until that period ends and flips it back.
								if (Check_Turbulent_Bump())
								{
									Play_Bump(2, BKoptions[0].enable_turbulence, BKoptions[1].enable_turbulence, BKoptions[2].enable_turbulence, bk_bump_freq, bk_bump_duration, bk_bump_min_volume, bk_bump_max_volume);
									bk_turbulence_duration = 2000;
									bk_turbulence_timetag = System.DateTime.Now;
									bk_turbulence_muted = false;
								}
								BKData.bk_turbulent_bump = false;
							}
							else if (bk_turbulence[dix])
							{
								// After the turbulence tone is set, a new period of 4000 to 7999
								// starts (Next excludes the upper bound) and muted goes false. The
								// following passes produce no turbulence targets until that period
								// expires.
								Check_Audio_Control(dix, 2, bk_turbulence_freq[dix], bk_turbulence_volume[dix], "TURBULENCE", true, true);
								bk_turbulence_duration = (uint)bk_rand.Next(4000, 8000);
								bk_turbulence_timetag = System.DateTime.Now;
								bk_turbulence_muted = false;
							}
							else if (BKdevice[dix].audio_device[2].playing && BKData.bk_landing_reset)
							{
								Stop_Sound(dix, 2);
							}
						}
					}
				}
				
				FSSystem.Sleep(25);
			}
			
			Stop_All_BKs();
			bk_thread = null;
		}
		
		//-----------------------------------------------------------------------
		//	Bk_Mode_ToString
		//-----------------------------------------------------------------------
		public static string Bk_Mode_ToString()
		{
			// Text for monitor messages only. Mode 0 shows as UNKNOWN, although BK_Thread handles
			// 0 as a ground mode, and 4 has a name here but runs no checks in the loop.
			string mode;
			
			switch (bk_mode)
			{
				case 1:
					mode = "TAXIING";
					break;
				case 2:
					mode = "LANDING";
					break;
				case 3:
					mode = "AIRBORNE";
					break;
				case 4:
					mode = "TURBULENCE";
					break;
				default:
					mode = "UNKNOWN";
					break;
			}
			return mode;
		}
		
		//-----------------------------------------------------------------------
		//	Stop_All_BKs
		//-----------------------------------------------------------------------
		private static void Stop_All_BKs()
		{
			// Clears the targets for every device, enabled or not. Reset_Audio_Data also clears
			// the shared turbulence bump and strength. Only enabled devices have their channels
			// stopped and closed.
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				Reset_Audio_Data(dix);
				
				if (BKdevice[dix].enabled)
				{
					BKdevice[dix].audio_device[0].Stop();
					BKdevice[dix].audio_device[0].Close();
					BKdevice[dix].audio_device[1].Stop();
					BKdevice[dix].audio_device[1].Close();
					BKdevice[dix].audio_device[2].Stop();
					BKdevice[dix].audio_device[2].Close();
				}
			}
			FSSystem.Sleep(100);
		}
		
		//-----------------------------------------------------------------------
		//	Pause_All_BKs
		//-----------------------------------------------------------------------
		private static void Pause_All_BKs()
		{
			// Pauses all three channels of each enabled device. Resume_All_BKs restores them.
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				if (BKdevice[dix].enabled)
				{
					BKdevice[dix].audio_device[0].Pause();
					BKdevice[dix].audio_device[1].Pause();
					BKdevice[dix].audio_device[2].Pause();
					FSSystem.Sleep(1);
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Resume_All_BKs
		//-----------------------------------------------------------------------
		private static void Resume_All_BKs()
		{
			// When the recorded device volume is below 25, the device is resumed, set to 25 on
			// channel 0, given a short pause, and then each channel's stored volume is reapplied
			// through Set_Volume with 255 ("keep stored"). This is the same 25 priming that
			// Check_Audio_Control and Stop_Sound use.
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				if (BKdevice[dix].enabled)
				{
					if (BKdevice[dix].current_volume >= 25)
					{
						BKdevice[dix].audio_device[0].Resume();
						BKdevice[dix].audio_device[1].Resume();
						BKdevice[dix].audio_device[2].Resume();
					}
					else
					{
						BKdevice[dix].audio_device[0].Resume();
						BKdevice[dix].audio_device[1].Resume();
						BKdevice[dix].audio_device[2].Resume();
						BKdevice[dix].audio_device[0].SetDeviceVolume(25);
						FSSystem.Sleep(100);
						Set_Volume(dix, 0, 255);
						Set_Volume(dix, 1, 255);
						Set_Volume(dix, 2, 255);
					}
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Prep_Control_Data
		//-----------------------------------------------------------------------
		private static void Prep_Control_Data()
		{
			// Makes the current handle positions the baseline, so only later changes count as
			// movement. It also drops any pending turbulent bump and the strength until the shared
			// data is read again.
			bk_spoilers_moving = false;
			bk_spoilers_handle = SimData.sim_spoilers;
			bk_spoilers_timetag = System.DateTime.Now;
			bk_gear_moving = false;
			bk_gear_handle = SimData.sim_gear_handle;
			bk_flaps_moving = false;
			bk_flaps_handle = SimData.sim_flaps_handle;
			bk_flaps_timetag = System.DateTime.Now;
			BKData.bk_turbulent_bump = false;
			BKData.bk_turbulence_strength = 0;
		}
		
		//-----------------------------------------------------------------------
		//	Reset_Audio_Data
		//-----------------------------------------------------------------------
		private static void Reset_Audio_Data(byte dix)
		{
			// Clears one device's targets. It does not touch the audio channels or max_duration,
			// and on every call it also clears the shared turbulence bump and strength.
			bk_ground[dix] = false;
			bk_ground_freq[dix] = 0;
			bk_ground_volume[dix] = 0;
			
			bk_spoilers[dix] = false;
			bk_spoilers_freq[dix] = 0;
			bk_spoilers_volume[dix] = 0;
			
			bk_engines[dix] = false;
			bk_engines_freq[dix] = 0;
			bk_engines_volume[dix] = 0;
			
			bk_gear[dix] = false;
			bk_gear_bump[dix] = false;
			bk_gear_freq[dix] = 0;
			bk_gear_volume[dix] = 0;
			
			bk_flaps[dix] = false;
			bk_flaps_freq[dix] = 0;
			bk_flaps_volume[dix] = 0;
			
			BKData.bk_turbulent_bump = false;
			BKData.bk_turbulence_strength = 0;
			bk_turbulence[dix] = false;
			bk_turbulence_freq[dix] = 0;
			bk_turbulence_volume[dix] = 0;
		}
		
		//-----------------------------------------------------------------------
		//	Check_Audio_Control
		//-----------------------------------------------------------------------
		private static void Check_Audio_Control(byte dix, byte aix, uint freq, byte vol, string id, bool force_vol, bool spy)
		{
			// Turns one channel target into the smallest action. A stopped channel or a frequency
			// change gets Play_Sound; a volume change alone gets Set_Volume; otherwise the channel
			// is only checked for output. Example: an engine target of 12 on a silent channel
			// first plays at 25 with no duration change, pauses 100, then plays at 12 with
			// adjust_duration set, so max_duration grows.
			MonitorDlg.Type type;
			
			if (aix == 0)
				type = MonitorDlg.Type.BK0;
			else if (aix == 1)
				type = MonitorDlg.Type.BK1;
			else
				type = MonitorDlg.Type.BK2;
			
			// A struct copy. Reads of channel state go through its shared audio_device array, and
			// nothing is written back to BKdevice here.
			BKDevice dev = BKdevice[dix];
			
			if (!dev.audio_device[aix].playing || dev.audio_device[aix].frequency != freq)
			{
				if (!dev.audio_device[aix].playing && vol < 25)
				{
					Play_Sound(dix, aix, freq, 25, false, force_vol);
					FSSystem.Sleep(100);
				}
				
				Play_Sound(dix, aix, freq, vol, true, force_vol);
				
				if (spy && BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(type, "BK" + (dix+1).ToString() + "." + aix.ToString() + " " + id + " PlaySound: " + freq.ToString() + "Hz, " + vol.ToString(), "", "");
				}
			}
			else if (dev.audio_device[aix].volume != vol)
			{
				Set_Volume(dix, aix, vol);
				
				if (spy && BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(type, "BK" + (dix+1).ToString() + "." + aix.ToString() + " " + id + " Volume: " + vol.ToString(), "", "");
				}
			}
			else if (!dev.audio_device[aix].Is_Playing())
			{
				if (spy && BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(type, "BK" + (dix+1).ToString() + "." + aix.ToString() + " " + id + " No Sound Output !", "", "");
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Check_Landing_Bump
		//-----------------------------------------------------------------------
		private static void Check_Landing_Bump()
		{
			// Clears the flag before playing, so a repeat call in the same pass does nothing
			// unless the flag is set again.
			if (BKData.bk_landing_bump)
			{
				BKData.bk_landing_bump = false;
				Prep_Landing_Effects();
			}
		}
		
		//-----------------------------------------------------------------------
		//	Prep_Landing_Effects
		//-----------------------------------------------------------------------
		private static void Prep_Landing_Effects()
		{
			// Starts the landing tone on channel 2 at DEFAULT_BUMP_FREQ and the shared
			// bk_landing_volume. Only devices that are enabled, have landing on and have a device
			// ID take part. Play_Sound clamps volumes above 100, and 255 keeps the channel's
			// previous volume.
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				if (BKdevice[dix].enabled && BKoptions[dix].enable_landing && BKdevice[dix].deviceID != 0)
				{
					Play_Sound(dix, 2, DEFAULT_BUMP_FREQ, BKData.bk_landing_volume, false, true);
				}
			}
			
			// The calling thread blocks here, so no other channel is updated during this wait.
			FSSystem.Sleep(500);
			
			bk_last_landing_volume = BKData.bk_landing_volume;
			
			if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BK LAND PlaySound: " + DEFAULT_BUMP_FREQ.ToString() + "Hz, " + BKData.bk_landing_volume.ToString(), "", "");
		}
		
		//-----------------------------------------------------------------------
		//	Update_Landing_Effects
		//-----------------------------------------------------------------------
		private static void Update_Landing_Effects()
		{
			// Follows later bk_landing_volume changes by calling SetVolume on channel 2 directly.
			// Going around Set_Volume leaves the device's current_volume as it was.
			if (bk_last_landing_volume == BKData.bk_landing_volume) return;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				if (BKdevice[dix].enabled && BKoptions[dix].enable_landing && BKdevice[dix].deviceID != 0)
				{
					BKdevice[dix].audio_device[2].SetVolume(BKData.bk_landing_volume);
				}
			}
			
			bk_last_landing_volume = BKData.bk_landing_volume;
			
			if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.BK, "BK LAND Volume: " + BKData.bk_landing_volume.ToString(), "", "");
		}
		
		//-----------------------------------------------------------------------
		//	Check_Ground
		//-----------------------------------------------------------------------
		private static void Check_Ground()
		{
			// A speed of 0 returns without touching the targets, which the main loop has already
			// cleared. Otherwise speed minus one is scaled by 59 for pistons or 99 for jets.
			// Example: a jet at 51 gives 50/99 ≈ 0.505, so with the defaults the volume is 8 + 42
			// × 0.505 ≈ 29. A piston at 61 gives about 50.7, which rounds to 51 and is clamped to
			// 50.
			ushort speed = SimData.sim_ground_speed;
			
			if (speed < 1) return;
			
			speed--;
			
			double scale;
			
			if (bk_piston)
				scale = speed / 59d;
			else
				scale = speed / 99d;
			
			byte vol;
			uint freq;
			BKOptions opt;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				BKDevice dev = BKdevice[dix];
				opt = BKoptions[dix];
				
				if (dev.enabled && opt.enable_taxiing)
				{
					if (bk_piston)
					{
						freq = opt.taxi_freq_L;
						vol = (byte)Math.Round(opt.min_taxi_volume_L + (opt.max_taxi_volume_L - opt.min_taxi_volume_L) * scale);
						if (vol < opt.min_taxi_volume_L)
							vol = opt.min_taxi_volume_L;
						else if (vol > opt.max_taxi_volume_L)
							vol = opt.max_taxi_volume_L;
					}
					else
					{
						freq = opt.taxi_freq_H;
						vol = (byte)Math.Round(opt.min_taxi_volume_H + (opt.max_taxi_volume_H - opt.min_taxi_volume_H) * scale);
						if (vol < opt.min_taxi_volume_H)
							vol = opt.min_taxi_volume_H;
						else if (vol > opt.max_taxi_volume_H)
							vol = opt.max_taxi_volume_H;
					}
					
					// Zero volume, which is possible only when the minimum is zero, marks the
					// ground target off instead of playing silence.
					if (vol == 0)
					{
						bk_ground[dix] = false;
						bk_ground_freq[dix] = 0;
						bk_ground_volume[dix] = 0;
					}
					else
					{
						bk_ground[dix] = true;
						bk_ground_freq[dix] = freq;
						bk_ground_volume[dix] = vol;
					}
					
					FSSystem.Sleep(1);
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Check_Spoilers
		//-----------------------------------------------------------------------
		private static void Check_Spoilers()
		{
			// Until sim_status_count reaches 2, or after a reset to 255, the handle is only
			// recorded. This keeps the first reading from sounding like a movement from an unknown
			// position.
			if (SimData.sim_status_count < 2 || bk_spoilers_handle == 255)
			{
				bk_spoilers_handle = SimData.sim_spoilers;
				bk_spoilers_moving = false;
				return;
			}
			
			float scale = 0f;
			
			bk_spoilers_deployed = false;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				// A duration of 1 marks a movement sound. Zero, set below for held spoilers, makes
				// the main loop play channel 1 for held spoilers untimed, so steady deployment
				// updates the sound without timing it out.
				bk_spoilers_duration[dix] = 1;
			}
			
			// A new handle value starts a timed movement. An unchanged handle in the air at 10 or
			// more becomes a held sound at volume scale 0.5 + handle/500; for example a handle of
			// 100 gives 0.7, which is 35 of the piston default of 50.
			if (!bk_spoilers_moving)
			{
				if (bk_spoilers_handle == SimData.sim_spoilers)
				{
					// On the ground an unchanged handle silences the spoilers. In the air with a
					// handle below 10 the flags are left as they were, and the duration of 1 set
					// above lets the main loop time them out.
					if (bk_mode != 3)
					{
						for (byte dix=0; dix<NBKDEVICES; dix++)
						{
							bk_spoilers[dix] = false;
						}
					}
					else if (bk_spoilers_handle >= 10)
					{
						bk_spoilers_deployed = true;
						
						for (byte dix=0; dix<NBKDEVICES; dix++)
						{
							bk_spoilers_duration[dix] = 0;
						}
						
						scale = 0.5f + bk_spoilers_handle / 500f;
					}
				}
				else
				{
					bk_spoilers_moving = true;
					// The movement duration grows with the size of the change. Example: a change
					// of 50 gives 0.2 + 0.4 = 0.6, and 0.6 × 1800 = 1080 for a piston.
					bk_spoilers_change = 0.2f + 0.008f * Math.Abs(bk_spoilers_handle - SimData.sim_spoilers);
					bk_spoilers_handle = SimData.sim_spoilers;
					bk_spoilers_timetag = System.DateTime.Now;
				}
			}
			
			// Refreshes the frequency and volume while moving or deployed. During a movement the
			// !moving block is skipped, so the duration is recomputed from the stored
			// bk_spoilers_change.
			if (bk_spoilers_moving || bk_spoilers_deployed)
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					BKDevice dev = BKdevice[dix];
					BKOptions opt = BKoptions[dix];
					
					if (dev.enabled && opt.enable_spoilers)
					{
						bk_spoilers[dix] = true;
						
						if (bk_piston)
						{
							bk_spoilers_freq[dix] = opt.spoilers_freq_L;
							
							if (!bk_spoilers_moving)
							{
								bk_spoilers_volume[dix] = (byte)(scale * opt.spoilers_volume_L);
							}
							else
							{
								bk_spoilers_volume[dix] = opt.spoilers_volume_L;
								bk_spoilers_duration[dix] = (uint)(opt.spoilers_duration_L * bk_spoilers_change);
							}
						}
						else
						{
							bk_spoilers_freq[dix] = opt.spoilers_freq_H;
							
							if (!bk_spoilers_moving)
							{
								bk_spoilers_volume[dix] = (byte)(scale * opt.spoilers_volume_H);
							}
							else
							{
								bk_spoilers_volume[dix] = opt.spoilers_volume_H;
								bk_spoilers_duration[dix] = (uint)(opt.spoilers_duration_H * bk_spoilers_change);
							}
						}
					}
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Check_Engines
		//-----------------------------------------------------------------------
		private static void Check_Engines()
		{
			// Power is the throttle for pistons and N1 for jets. The level formula treats it as
			// hundredths of a percent: 100 × min_power is the threshold and 100 × (100 −
			// min_power) the span to full.
			short power;
			
			if (bk_piston)
				power = SimData.sim_throttle;
			else
				power = SimData.sim_N1;
			
			byte vol;
			uint freq;
			BKOptions opt;
			short min_power;
			double level;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				BKDevice dev = BKdevice[dix];
				opt = BKoptions[dix];
				
				if (dev.enabled && opt.enable_engines)
				{
					if (bk_piston)
						min_power = opt.min_engine_power_L;
					else
						min_power = opt.min_engine_power_H;
					
					// On the ground the threshold is lowered so idle and taxi power still sound:
					// at most 5 for pistons, and for jets at most 32 with forward throttle or 22
					// in reverse.
					if (SimData.sim_on_ground)
					{
						if (bk_piston)
						{
							if (min_power > 5) min_power = 5;
						}
						else if (SimData.sim_throttle > -10)
						{
							if (min_power > 32) min_power = 32;
						}
						else if (min_power > 22)
						{
							min_power = 22;
						}
					}
					
					// Example for a jet in the air: N1 9000 with threshold 80 gives (9000 − 8000)
					// / 2000 = 0.5.
					level = (power - 100d * min_power) / (100d * (100d - min_power));
					
					//	Reverse thrust
					if (power > 0 && SimData.sim_throttle <= -10)
					{
						if (level < 0.2)
							level = 0.2;
						else
							level *= 4d;
					}
					
					if (level <= 0d)
					{
						freq = 0;
						vol = 0;
					}
					else
					{
						// Cubing makes the volume rise slowly at low power. Example: a level of
						// 0.5 gives 0.125, so with the jet defaults the volume is 10 + 40 × 0.125
						// = 15.
						level = (float)Math.Pow(level, 3d);
						
						if (bk_piston)
						{
							freq = opt.min_engine_freq_L;
							
							if (SimData.sim_throttle > -10)
							{
								vol = (byte)Math.Round(opt.min_engine_volume_L + (opt.max_engine_volume_L - opt.min_engine_volume_L) * level);
								if (vol > opt.max_engine_volume_L) vol = opt.max_engine_volume_L;
							}
							else
							{
								// In reverse the span runs up to 100 instead of the configured
								// maximum, with a cap of 150. The minimum clamp below still
								// applies.
								vol = (byte)Math.Round(opt.min_engine_volume_L + (100 - opt.min_engine_volume_L) * level);
								if (vol > 150) vol = 150;
							}
							
							if (vol < opt.min_engine_volume_L) vol = opt.min_engine_volume_L;
						}
						else
						{
							freq = opt.min_engine_freq_H;
							
							if (SimData.sim_throttle > -10)
							{
								vol = (byte)Math.Round(opt.min_engine_volume_H + (opt.max_engine_volume_H - opt.min_engine_volume_H) * level);
								if (vol > opt.max_engine_volume_H) vol = opt.max_engine_volume_H;
							}
							else
							{
								vol = (byte)Math.Round(opt.min_engine_volume_H + (100 - opt.min_engine_volume_H) * level);
								if (vol > 150) vol = 150;
							}
							
							if (vol < opt.min_engine_volume_H) vol = opt.min_engine_volume_H;
						}
					}
					
					if (vol == 0)
					{
						bk_engines[dix] = false;
						bk_engines_freq[dix] = 0;
						bk_engines_volume[dix] = 0;
					}
					else
					{
						bk_engines[dix] = true;
						bk_engines_freq[dix] = freq;
						bk_engines_volume[dix] = vol;
					}
					
					FSSystem.Sleep(1);
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Check_Flaps
		//-----------------------------------------------------------------------
		private static void Check_Flaps()
		{
			// Uses the same start-up and 255 resynchronisation guard as Check_Spoilers.
			if (SimData.sim_status_count < 2 || bk_flaps_handle == 255)
			{
				bk_flaps_handle = SimData.sim_flaps_handle;
				bk_flaps_moving = false;
				return;
			}
			
			int steps = 0;
			BKOptions opt;
			
			if (!bk_flaps_moving)
			{
				if (bk_flaps_handle == SimData.sim_flaps_handle)
				{
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						bk_flaps[dix] = false;
					}
				}
				else
				{
					// The duration scales with the handle steps moved. Example: a jet moving from
					// 1 to 3 gets 2 × 4000 = 8000 milliseconds.
					steps = Math.Abs(bk_flaps_handle - SimData.sim_flaps_handle);
					
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						BKDevice dev = BKdevice[dix];
						opt = BKoptions[dix];
						
						if (dev.enabled && opt.enable_flaps)
						{
							bk_flaps[dix] = true;
							
							if (bk_piston)
								bk_flaps_duration[dix] = (uint)(steps * opt.flaps_duration_L);
							else
								bk_flaps_duration[dix] = (uint)(steps * opt.flaps_duration_H);
						}
					}
					
					bk_flaps_moving = true;
					bk_flaps_handle = SimData.sim_flaps_handle;
					bk_flaps_timetag = System.DateTime.Now;
				}
			}
			
			// While the movement lasts, the frequency and volume are refreshed each pass. The main
			// loop ends the movement when the duration runs out.
			if (bk_flaps_moving)
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					BKDevice dev = BKdevice[dix];
					opt = BKoptions[dix];
					
					if (dev.enabled && opt.enable_flaps)
					{
						bk_flaps[dix] = true;
						
						if (bk_piston)
						{
							bk_flaps_freq[dix] = opt.flaps_freq_L;
							bk_flaps_volume[dix] = opt.flaps_volume_L;
						}
						else
						{
							bk_flaps_freq[dix] = opt.flaps_freq_H;
							bk_flaps_volume[dix] = opt.flaps_volume_H;
						}
					}
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Check_Gear
		//-----------------------------------------------------------------------
		private static void Check_Gear()
		{
			// On the ground, or before the status count reaches 2, the handle is only recorded, so
			// gear changes on the ground never sound.
			if (SimData.sim_on_ground || SimData.sim_status_count < 2)
			{
				bk_gear_handle = SimData.sim_gear_handle;
				bk_gear_moving = false;
				return;
			}
			
			if (!bk_gear_moving)
			{
				if (bk_gear_handle == SimData.sim_gear_handle)
				{
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						bk_gear[dix] = false;
					}
				}
				else
				{
					bk_gear_moving = true;
					bk_gear_handle = SimData.sim_gear_handle;
					
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						bk_gear_bump[dix] = false;
					}
				}
			}
			else if (bk_gear_handle == 0)
			{
				//	Retracting: bump when up
				if (SimData.sim_gear_position < 10)
				{
					for (byte dix=0; dix<NBKDEVICES; dix++)
					{
						bk_gear_bump[dix] = true;
					}
				}
			}
			else if (SimData.sim_gear_position > 90)
			{
				//	Extending: bump when down
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					bk_gear_bump[dix] = true;
				}
			}
			
			if (bk_gear_moving)
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					BKDevice dev = BKdevice[dix];
					BKOptions opt = BKoptions[dix];
					
					if (dev.enabled && opt.enable_gear)
					{
						bk_gear[dix] = true;
						
						if (bk_piston)
						{
							bk_gear_freq[dix] = opt.gear_freq_L;
							bk_gear_volume[dix] = opt.gear_volume_L;
						}
						else
						{
							bk_gear_freq[dix] = opt.gear_freq_H;
							bk_gear_volume[dix] = opt.gear_volume_H;
						}
					}
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Check_Turbulent_Bump
		//-----------------------------------------------------------------------
		private static bool Check_Turbulent_Bump()
		{
			// Takes the bump settings from the first device, in order 0, 1, 2, that is enabled
			// with turbulence on. If none qualifies, only the maximum is reset and the other
			// fields keep earlier values.
			bk_bump_max_volume = 0;
			
			if (BKdevice[0].enabled && BKoptions[0].enable_turbulence)
			{
				bk_bump_freq = BKoptions[0].bump_freq;
				bk_bump_duration = BKoptions[0].bump_duration;
				bk_bump_min_volume = BKoptions[0].min_bump_volume;
				bk_bump_max_volume = BKoptions[0].max_bump_volume;
			}
			else if (BKdevice[1].enabled && BKoptions[1].enable_turbulence)
			{
				bk_bump_freq = BKoptions[1].bump_freq;
				bk_bump_duration = BKoptions[1].bump_duration;
				bk_bump_min_volume = BKoptions[1].min_bump_volume;
				bk_bump_max_volume = BKoptions[1].max_bump_volume;
			}
			else if (BKdevice[2].enabled && BKoptions[2].enable_turbulence)
			{
				bk_bump_freq = BKoptions[2].bump_freq;
				bk_bump_duration = BKoptions[2].bump_duration;
				bk_bump_min_volume = BKoptions[2].min_bump_volume;
				bk_bump_max_volume = BKoptions[2].max_bump_volume;
			}
			
			// Returns false when the settings cannot produce a bump, so the caller skips Play_Bump
			// but still clears the request.
			if (bk_bump_freq == 0 || bk_bump_duration == 0 || (bk_bump_min_volume == 0 && bk_bump_max_volume == 0)) return false;
			
			// The bump peak scales with the shared turbulence strength out of 8 and is capped at
			// 100. Example: min 40, max 80 and strength 4 give a range of 20, so the peak is 60;
			// strength 8 gives 80.
			float range = Math.Abs(bk_bump_max_volume - bk_bump_min_volume) * (BKData.bk_turbulence_strength / 8f);
			
			bk_bump_max_volume = (byte)(bk_bump_min_volume + range);
			if (bk_bump_max_volume > 100) bk_bump_max_volume = 100;
			
			return true;
		}
		
		//-----------------------------------------------------------------------
		//	Check_Turbulence
		//-----------------------------------------------------------------------
		private static void Check_Turbulence()
		{
			// When the current period ends, the muted flag flips and a new random period is drawn
			// from [2000, 20000 − 2000 × strength). Example: strength 4 gives Next(2000, 12000),
			// so stronger turbulence makes the switches more frequent.
			if (FSSystem.MSecout(bk_turbulence_timetag, bk_turbulence_duration))
			{
				bk_turbulence_muted = !bk_turbulence_muted;
				bk_turbulence_duration = 2000u * BKData.bk_turbulence_strength;
				bk_turbulence_duration = (uint)bk_rand.Next(2000, 20000 - (int)bk_turbulence_duration);
				bk_turbulence_timetag = System.DateTime.Now;
			}
			
			BKDevice dev;
			BKOptions opt;
			float range, level, threshold;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				dev = BKdevice[dix];
				opt = BKoptions[dix];
				
				// The targets are cleared first, so a device that fails any condition below ends
				// this pass with no turbulence target.
				bk_turbulence[dix] = false;
				bk_turbulence_freq[dix] = 0;
				bk_turbulence_volume[dix] = 0;
				
				if (bk_turbulence_muted && BKData.bk_turbulence_strength > 0 && dev.enabled && opt.enable_turbulence && opt.turbulence_threshold < 100)
				{
					// The volume range is the configured span scaled by the strength out of 8.
					// Example: the defaults 10 and 90 at strength 4 give 40.
					range = BKData.bk_turbulence_strength / 8f * Math.Abs(opt.max_turbulence_volume - opt.min_turbulence_volume);
					
					if (dev.dhm_axis == 0)
						level = BKData.bk_turbulence_xmax;
					else if (dev.dhm_axis == 1)
						level = BKData.bk_turbulence_ymax;
					else
						level = BKData.bk_turbulence_zmax;
					
					threshold = opt.turbulence_threshold / 100f;
					
					if (range > 0f && level >= threshold)
					{
						// Levels above the threshold are stretched back to 0..1, then mapped into
						// range/2..range. Example: a level of 0.5 with threshold 0 and range 40
						// gives 30.
						if (threshold > 0f) level = (level - threshold) / (1f - threshold);
						
						level *= range / 2f;
						level += range / 2f;
						
						int playing_volume = 0;
						
						if (dev.audio_device[0].playing) playing_volume = dev.audio_device[0].volume;
						if (dev.audio_device[1].playing && playing_volume < dev.audio_device[1].volume) playing_volume = dev.audio_device[1].volume;
						
						int base_volume;
						
						// The tone normally sits on the minimum volume. If channel 0 or 1 is
						// already playing at or above the maximum, it starts range below that
						// channel instead. Example: an engine at 95 gives 95 − 40 + 30 = 85.
						if (playing_volume < opt.max_turbulence_volume)
							base_volume = opt.min_turbulence_volume;
						else
							base_volume = playing_volume - (int)range;
						
						bk_turbulence[dix] = true;
						bk_turbulence_freq[dix] = opt.turbulence_freq;
						bk_turbulence_volume[dix] = (byte)(base_volume + level);
					}
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Initialise
		//-----------------------------------------------------------------------
		public static void Initialise()
		{
			// Must run before any other member, since it allocates the device and option arrays.
			// It resets bk_initialised, so the next BK_Thread start plays the start-up tone again.
			// It also writes the control flags to the shared BKData block.
			bk_thread = null;
			bk_initialised = false;
			user_warning_flag = false;
			master_volume = DEFAULT_MASTER_VOLUME;
			
			BKData.bk_user_enabled = true;
			BKData.bk_control_enabled = true;
			BKData.bk_landing_reset = true;
			BKData.bk_landing_bump = false;
			BKData.bk_turbulent_bump = false;
			BKData.Write_BKComData();
			
			// Fills the AudioDevice name list that Assign_DeviceID matches against.
			AudioDevice.GetNumDevices();
			
			BKdevice = new BKDevice[NBKDEVICES];
			BKoptions = new BKOptions[NBKDEVICES];
			BKdevice_gch = new GCHandle[NBKDEVICES];
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				Initialise_BKDevice(ref BKdevice[dix], dix);
				Initialise_BKOptions(ref BKoptions[dix]);
				BKdevice_gch[dix] = GCHandle.Alloc(BKdevice[dix]);
			}
			
			FSSystem.Sleep(1);
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				Assign_DeviceID(dix);
				
				if (BKdevice[dix].enabled)
				{
					Enable(dix);
					FSSystem.Sleep(250);
				}
			}
		}
		
		//-----------------------------------------------------------------------
		//	Abort
		//-----------------------------------------------------------------------
		public static void Abort()
		{
			// Stops the worker thread first, so nothing reopens channels while Disable closes
			// them. Leaving bk_suspended set keeps a later thread silent until Release is called.
			Disable_Control();
			bk_suspended = true;
			
			for (byte dix=0; dix<NBKDEVICES; dix++)
			{
				Disable(dix);
			}
		}
		
		//-----------------------------------------------------------------------
		//	Assign_DeviceID
		//-----------------------------------------------------------------------
		private static void Assign_DeviceID(byte dix)
		{
			// Matches the stored name against the current device list, so the saved deviceID is
			// replaced by the present position plus one. An empty or unmatched name leaves 0. The
			// copy is written back at the end.
			if (dix >= NBKDEVICES) return;
			
			BKDevice dev = BKdevice[dix];
			
			dev.deviceID = 0;
			
			if (dev.deviceName.Length > 0)
			{
				for (int i = 0; i < AudioDevice.NumDevices; i++)
				{
					if (dev.deviceName == (string)AudioDevice.DeviceName[i])
					{
						dev.deviceID = (uint)(i + 1);
						break;
					}
				}
			}
			
			BKdevice[dix] = dev;
		}
		
		//-----------------------------------------------------------------------
		//	Suspend / Release
		//-----------------------------------------------------------------------
		public static void Suspend()
		{
			// After a short wait, polls up to 8 times for BK_Thread to report bk_stopped, then
			// returns whether or not it did.
			bk_suspended = true;
			
			if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "BK Control Suspended", "", "");
			
			FSSystem.Sleep(500);
			
			for (int i = 0; i < 8; i++)
			{
				if (bk_stopped) break;
				FSSystem.Sleep(250);
			}
		}
		
		public static void Release()
		{
			bk_suspended = false;
			
			if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "BK Control Released", "", "");
		}
		
		//-----------------------------------------------------------------------
		//	Enable / Disable
		//-----------------------------------------------------------------------
		public static void Enable(byte dix)
		{
			// Does nothing for a device without an ID. It resets the volume record and the restart
			// timer, so timed restarts begin again from the floor.
			if (dix >= NBKDEVICES) return;
			
			BKDevice dev = BKdevice[dix];
			
			if (dev.deviceID == 0) return;
			
			dev.enabled = true;
			dev.current_volume = 0;
			dev.play_timetag = System.DateTime.Now;
			dev.max_duration = 0;
			
			BKdevice[dix] = dev;
		}
		
		/// <summary>
		/// Closes any open channels and marks the device disabled. Its targets are left for
		/// Reset_Audio_Data to clear.
		/// </summary>
		public static void Disable(byte dix)
		{
			if (dix >= NBKDEVICES) return;
			
			BKDevice dev = BKdevice[dix];
			
			if (dev.deviceID == 0) return;
			if (!dev.enabled) return;
			
			if (dev.audio_device[0].opened) dev.audio_device[0].Close();
			if (dev.audio_device[1].opened) dev.audio_device[1].Close();
			if (dev.audio_device[2].opened) dev.audio_device[2].Close();
			
			dev.enabled = false;
			dev.max_duration = 0;
			dev.current_volume = 0;
			
			BKdevice[dix] = dev;
		}
		
		//-----------------------------------------------------------------------
		//	Enable_Control / Disable_Control
		//-----------------------------------------------------------------------
		public static void Enable_Control()
		{
			// The shared flag is raised even when a thread already exists. A second thread is
			// never started while bk_thread is non-null, and a background thread does not keep the
			// process alive.
			BKData.Enable_BKControl();
			
			if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "LanriZo Control Enabled", "", "");
			
			if (bk_thread != null) return;
			
			bk_thread_abort = false;
			BKData.bk_turbulent_bump = false;
			
			bk_thread = new Thread(new ThreadStart(BK_Thread));
			bk_thread.IsBackground = true;
			bk_thread.Start();
		}
		
		public static void Disable_Control()
		{
			// Clears the shared control flag, then asks BK_Thread to exit and polls up to 300
			// times for it to set bk_thread to null. Thread.Abort is used only if it never does.
			BKData.bk_control_enabled = false;
			BKData.bk_turbulent_bump = false;
			BKData.Write_BKComData();
			
			if (BKForm.monitoring) BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "LanriZo Control Disabled", "", "");
			
			if (bk_thread == null) return;
			
			bk_thread_abort = true;
			FSSystem.Sleep(100);
			
			for (int i = 0; i < 300; i++)
			{
				if (bk_thread == null) break;
				bk_thread_abort = true;
				FSSystem.Sleep(100);
			}
			
			if (bk_thread != null) bk_thread.Abort();
			
			bk_thread = null;
		}
		
		//-----------------------------------------------------------------------
		//	Play_Sound
		//-----------------------------------------------------------------------
		public static void Play_Sound(byte dix, byte aix, uint freq, byte vol, bool adjust_duration, bool force_volume_change)
		{
			// Core channel start. Frequency 0 keeps the channel's current index; volume 255 keeps
			// the stored volume, and values above 100 become 100. A closed channel is opened on
			// the device with the new index. The channel's action then depends on whether the
			// index changed, the channel is paused, it is stopped, or only the level needs
			// raising.
			if (dix >= NBKDEVICES || aix >= 3) return;
			
			BKDevice dev = BKdevice[dix];
			
			if (dev.deviceID == 0) return;
			
			AudioDevice audio = dev.audio_device[aix];
			
			short freq_index = audio.freq_index;
			
			if (freq > 0)
			{
				freq_index = (short)(freq - MIN_FREQ);
				if (freq_index < 0)
					freq_index = 0;
				else if (freq_index >= NFREQUENCIES)
					freq_index = NFREQUENCIES - 1;
			}
			
			if (vol == 255)
				vol = audio.volume;
			else if (vol > 100)
				vol = 100;
			
			if (!audio.opened)
				dev.audio_device[aix].Open(dev.deviceID, freq_index);
			else
				dev.audio_device[aix].volume = 0;
			
			// The loudest other playing channel on the device. If it is louder than the new volume
			// and the call is not forced, the device level is set back to it below, so a quieter
			// channel does not pull the device down. Example: engine at 60 and flaps starting at
			// 50 give SetDeviceVolume(60).
			byte current_volume = Get_Current_Volume(dix, aix);
			
			audio = dev.audio_device[aix];
			audio.volume = vol;
			
			if (freq_index != audio.freq_index)
			{
				audio.Play(freq_index);
			}
			else if (dev.audio_device[aix].paused)
			{
				audio.Resume();
			}
			else if (!dev.audio_device[aix].playing)
			{
				audio.Play();
			}
			else if (vol > current_volume || force_volume_change)
			{
				dev.current_volume = vol;
				audio.SetVolume(vol);
				// Zeroed so the device-level restore below does not undo the volume just set.
				current_volume = 0;
			}
			
			if (current_volume > vol && !force_volume_change)
			{
				audio.SetDeviceVolume(current_volume);
			}
			
			// Example of the timed-restart budget: the first play sets 5. Each later play with
			// adjust_duration gives 15, 30, 60, 120, 240, and then 300 from then on.
			if (dev.max_duration < 5)
			{
				dev.max_duration = 5;
			}
			else if (adjust_duration)
			{
				if (dev.max_duration < 15)
					dev.max_duration = 15;
				else if (dev.max_duration >= 240)
					dev.max_duration = 300;
				else
					dev.max_duration *= 2;
			}
			
			// Restarts the timer used by the timed restart in BK_Thread. The index, frequency,
			// timer and max_duration are all kept, and the struct copy is stored back so its
			// fields survive.
			dev.play_timetag = System.DateTime.Now;
			dev.audio_device[aix].freq_index = freq_index;
			dev.audio_device[aix].frequency = freq;
			
			BKdevice[dix] = dev;
		}
		
		//-----------------------------------------------------------------------
		//	Play_Bump
		//-----------------------------------------------------------------------
		public static void Play_Bump(byte dix, byte aix, uint freq, uint dur, byte min_vol, byte max_vol)
		{
			// Routes a single device to the flag-based overload.
			if (dix >= NBKDEVICES || aix >= 3) return;
			
			if (BKdevice[dix].deviceID == 0) return;
			
			if (dix == 0)
			{
				Play_Bump(aix, true, false, false, freq, dur, min_vol, max_vol);
				return;
			}
			
			if (dix == 1)
			{
				Play_Bump(aix, false, true, false, freq, dur, min_vol, max_vol);
				return;
			}
			
			Play_Bump(aix, false, false, true, freq, dur, min_vol, max_vol);
		}
		
		public static void Play_Bump(byte aix, bool enable_BK1, bool enable_BK2, bool enable_BK3, uint freq, uint dur, byte min_vol, byte max_vol)
		{
			// Devices without an ID are dropped. The bump ramps linearly from min_vol to max_vol
			// in dur/4 steps of dur/8 each, then back down, blocking the caller for about dur.
			// Example: dur 80 gives 20 steps of 10 each way; with 40 to 80 each step adds 2.
			if (aix >= 3) return;
			
			if (BKdevice[0].deviceID == 0) enable_BK1 = false;
			if (BKdevice[1].deviceID == 0) enable_BK2 = false;
			if (BKdevice[2].deviceID == 0) enable_BK3 = false;
			
			uint steps = dur / 4;
			int step_time = (int)dur / 8;
			float volume = min_vol;
			float step_volume = (max_vol - volume) / steps;
			
			if (enable_BK1) Play_Sound(0, aix, freq, min_vol, false, true);
			if (enable_BK2) Play_Sound(1, aix, freq, min_vol, false, true);
			if (enable_BK3) Play_Sound(2, aix, freq, min_vol, false, true);
			
			//	Ramp up
			for (uint i = 0; i < steps; i++)
			{
				FSSystem.Sleep(step_time);
				volume += step_volume;
				
				if (enable_BK1) BKdevice[0].audio_device[aix].SetVolume((byte)volume);
				if (enable_BK2) BKdevice[1].audio_device[aix].SetVolume((byte)volume);
				if (enable_BK3) BKdevice[2].audio_device[aix].SetVolume((byte)volume);
			}
			
			if (enable_BK1) BKdevice[0].audio_device[aix].SetVolume(max_vol);
			if (enable_BK2) BKdevice[1].audio_device[aix].SetVolume(max_vol);
			if (enable_BK3) BKdevice[2].audio_device[aix].SetVolume(max_vol);
			
			volume = max_vol;
			
			//	Ramp down
			for (uint i = 0; i < steps; i++)
			{
				FSSystem.Sleep(step_time);
				volume -= step_volume;
				
				if (enable_BK1) BKdevice[0].audio_device[aix].SetVolume((byte)volume);
				if (enable_BK2) BKdevice[1].audio_device[aix].SetVolume((byte)volume);
				if (enable_BK3) BKdevice[2].audio_device[aix].SetVolume((byte)volume);
			}
			
			if (enable_BK1) BKdevice[0].audio_device[aix].SetVolume(min_vol);
			if (enable_BK2) BKdevice[1].audio_device[aix].SetVolume(min_vol);
			if (enable_BK3) BKdevice[2].audio_device[aix].SetVolume(min_vol);
			
			byte current_volume;
			
			// Stops the bump channel on each device that played it. If another channel is still
			// playing, the device level returns to the loudest of them.
			if (enable_BK1)
			{
				BKdevice[0].audio_device[aix].Stop();
				BKdevice[0].current_volume = min_vol;
				current_volume = Get_Current_Volume(0, aix);
				if (current_volume > 0) BKdevice[0].audio_device[aix].SetDeviceVolume(current_volume);
			}
			
			if (enable_BK2)
			{
				BKdevice[1].audio_device[aix].Stop();
				BKdevice[1].current_volume = min_vol;
				current_volume = Get_Current_Volume(1, aix);
				if (current_volume > 0) BKdevice[1].audio_device[aix].SetDeviceVolume(current_volume);
			}
			
			if (enable_BK3)
			{
				BKdevice[2].audio_device[aix].Stop();
				BKdevice[2].current_volume = min_vol;
				current_volume = Get_Current_Volume(2, aix);
				if (current_volume > 0) BKdevice[2].audio_device[aix].SetDeviceVolume(current_volume);
			}
		}
		
		//-----------------------------------------------------------------------
		//	Stop_Sound
		//-----------------------------------------------------------------------
		public static void Stop_Sound(byte dix, byte aix)
		{
			// Stops and closes one channel. If other channels still play, the device level is set
			// to the loudest of them through the first playing channel (falling back to channel
			// 2), first priming at 25 when that level is below 25.
			if (dix >= NBKDEVICES || aix >= 3) return;
			
			BKDevice dev = BKdevice[dix];
			
			if (dev.deviceID == 0) return;
			
			dev.audio_device[aix].Stop();
			
			byte current_volume = Get_Current_Volume(dix, aix);
			
			if (current_volume > 0)
			{
				byte channel;
				
				if (dev.audio_device[0].playing)
					channel = 0;
				else if (dev.audio_device[1].playing)
					channel = 1;
				else
					channel = 2;
				
				if (current_volume < 25)
				{
					dev.audio_device[channel].SetDeviceVolume(25);
					FSSystem.Sleep(100);
				}
				
				dev.audio_device[channel].SetDeviceVolume(current_volume);
			}
			
			dev.audio_device[aix].Close();
			
			BKdevice[dix] = dev;
		}
		
		//-----------------------------------------------------------------------
		//	Set_Volume
		//-----------------------------------------------------------------------
		public static void Set_Volume(byte dix, byte aix, byte vol)
		{
			// Volume 255 reapplies the stored volume. A volume at or below the loudest other
			// playing channel is only stored, because the device level already follows that louder
			// channel. Example: others at 60 and a request of 40 store 40 and change no sound.
			if (dix >= NBKDEVICES || aix >= 3) return;
			
			if (vol == 255) vol = BKdevice[dix].audio_device[aix].volume;
			
			if (vol <= Get_Current_Volume(dix, aix))
			{
				BKdevice[dix].audio_device[aix].volume = vol;
				return;
			}
			
			BKdevice[dix].audio_device[aix].SetVolume(vol);
			BKdevice[dix].current_volume = vol;
		}
		
		//-----------------------------------------------------------------------
		//	Get_Current_Volume
		//-----------------------------------------------------------------------
		//
		//	Highest volume of the other playing channels of a device
		//
		private static byte Get_Current_Volume(byte dix, byte aix)
		{
			// Returns 0 for an unknown device or one with no ID. It also records the result in the
			// device's current_volume, which Play_Sound, Set_Volume and Play_Bump then rely on.
			if (dix >= NBKDEVICES) return 0;
			
			BKDevice dev = BKdevice[dix];
			
			if (dev.deviceID == 0) return 0;
			
			byte vol = 0;
			
			if (aix != 0 && dev.audio_device[0].playing) vol = dev.audio_device[0].volume;
			if (aix != 1 && dev.audio_device[1].playing && vol < dev.audio_device[1].volume) vol = dev.audio_device[1].volume;
			if (aix != 2 && dev.audio_device[2].playing && vol < dev.audio_device[2].volume) vol = dev.audio_device[2].volume;
			
			BKdevice[dix].current_volume = vol;
			
			return vol;
		}
		
		//-----------------------------------------------------------------------
		//	Test_Sound_Range / Test_Sound
		//-----------------------------------------------------------------------
		public static void Test_Sound_Range(byte dix, uint min_freq, uint max_freq, byte min_vol, byte max_vol)
		{
			if (dix >= NBKDEVICES) return;
			
			if (BKdevice[dix].deviceID == 0) return;
			
			// Plays 26 points on channel 0 (i runs 0 to 25), moving the frequency and volume
			// linearly with a pause between points. Example: 10–110 Hz and 20–70 give steps of 4
			// Hz and 2. With equal frequencies only the volume changes after the first point.
			uint steps = 25;
			float freq_step = (float)(max_freq - min_freq) / steps;
			float vol_step = (max_vol - min_vol) / (float)steps;
			float freq = min_freq;
			float vol = min_vol;
			
			for (int i = 0; i <= steps; i++)
			{
				if (i == 0)
				{
					Play_Sound(dix, 0, (uint)freq, (byte)vol, false, true);
				}
				else if (max_freq != min_freq)
				{
					Play_Sound(dix, 0, (uint)freq, (byte)vol, false, true);
				}
				else
				{
					BKdevice[dix].audio_device[0].SetVolume((byte)vol);
					BKdevice[dix].current_volume = (byte)vol;
				}
				
				FSSystem.Sleep(100);
				
				freq += freq_step;
				vol += vol_step;
			}
			
			Stop_Sound(dix, 0);
		}
		
		/// <summary>
		/// Blocking check of one device on channel 0: a tone for the given duration, then
		/// optionally a bump using that device's own bump options, then a stop.
		/// </summary>
		public static void Test_Sound(byte dix, uint freq, byte vol, bool end_bump, int duration)
		{
			if (dix >= NBKDEVICES) return;
			
			if (BKdevice[dix].deviceID == 0) return;
			
			Play_Sound(dix, 0, freq, vol, false, true);
			
			FSSystem.Sleep(duration);
			
			if (end_bump)
			{
				Play_Bump(dix, 0, BKoptions[dix].bump_freq, BKoptions[dix].bump_duration, BKoptions[dix].min_bump_volume, BKoptions[dix].max_bump_volume);
			}
			
			Stop_Sound(dix, 0);
		}
		
		//-----------------------------------------------------------------------
		//	ConvertPercentToFreq
		//-----------------------------------------------------------------------
		public static uint ConvertPercentToFreq(byte f)
		{
			// Maps 0–100 percent linearly onto MIN_FREQ..MAX_FREQ: 0 gives 10 Hz, 50 gives 60 Hz
			// and 100 gives 110 Hz. Larger inputs are clamped first.
			if (f > 100) f = 100;
			
			uint freq = MIN_FREQ + (uint)Math.Round(100d * (f / 100d));
			
			if (freq > MAX_FREQ) freq = MAX_FREQ;
			
			return freq;
		}
		
		//-----------------------------------------------------------------------
		//	Load / Save BK devices
		//-----------------------------------------------------------------------
		public static void Load_BKDevices(BinaryReader br, float version, uint minor_version)
		{
			// Reads the three device records in order. A read failure is swallowed, so the devices
			// not yet read keep their earlier values.
			try
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					Load_BKDevice(br, dix, version, minor_version);
				}
			}
			catch
			{
			}
		}
		
		public static void Save_BKDevices(BinaryWriter bw)
		{
			try
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					Save_BKDevice(bw, dix);
				}
			}
			catch
			{
			}
		}
		
		private static void Load_BKDevice(BinaryReader br, byte dix, float version, uint minor_version)
		{
			// The field order and types must match Save_BKDevice exactly. Because the copy is
			// written back after the catch, fields read before a failure are kept.
			BKDevice dev = BKdevice[dix];
			
			try
			{
				dev.enabled = br.ReadBoolean();
				dev.dhm_axis = br.ReadByte();
				dev.deviceID = br.ReadUInt32();
				dev.deviceName = br.ReadString();
			}
			catch
			{
			}
			
			BKdevice[dix] = dev;
		}
		
		private static void Save_BKDevice(BinaryWriter bw, byte dix)
		{
			// Writes the device fields in the order Load_BKDevice reads them. The runtime audio
			// state is not saved.
			BKDevice dev = BKdevice[dix];
			
			try
			{
				bw.Write(dev.enabled);
				bw.Write(dev.dhm_axis);
				bw.Write(dev.deviceID);
				bw.Write(dev.deviceName);
			}
			catch
			{
			}
		}
		
		//-----------------------------------------------------------------------
		//	Load / Save BK options
		//-----------------------------------------------------------------------
		public static void Load_BKOptionss(BinaryReader br, float version, uint minor_version)
		{
			// Reads the three option records in device order. A failure keeps whatever was read up
			// to that point.
			try
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					Load_BKOption(br, dix, version, minor_version);
				}
			}
			catch
			{
			}
		}
		
		public static void Save_BKOptions(BinaryWriter bw)
		{
			try
			{
				for (byte dix=0; dix<NBKDEVICES; dix++)
				{
					Save_BKOption(bw, dix);
				}
			}
			catch
			{
			}
		}
		
		private static void Load_BKOption(BinaryReader br, byte dix, float version, uint minor_version)
		{
			// The reads must match Save_BKOption field by field and type by type: frequencies and
			// durations as UInt32, volumes and threshold as Byte, engine power as Int16. Any
			// change must be made in both methods.
			BKOptions opt = BKoptions[dix];
			
			try
			{
				opt.enable_taxiing = br.ReadBoolean();
				opt.enable_landing = br.ReadBoolean();
				opt.enable_engines = br.ReadBoolean();
				opt.enable_gear = br.ReadBoolean();
				opt.enable_flaps = br.ReadBoolean();
				opt.enable_spoilers = br.ReadBoolean();
				opt.enable_turbulence = br.ReadBoolean();
				
				opt.taxi_freq_L = br.ReadUInt32();
				opt.min_taxi_volume_L = br.ReadByte();
				opt.max_taxi_volume_L = br.ReadByte();
				opt.taxi_freq_H = br.ReadUInt32();
				opt.min_taxi_volume_H = br.ReadByte();
				opt.max_taxi_volume_H = br.ReadByte();
				
				opt.min_engine_freq_L = br.ReadUInt32();
				opt.min_engine_volume_L = br.ReadByte();
				opt.max_engine_volume_L = br.ReadByte();
				opt.min_engine_power_L = br.ReadInt16();
				opt.min_engine_freq_H = br.ReadUInt32();
				opt.min_engine_volume_H = br.ReadByte();
				opt.max_engine_volume_H = br.ReadByte();
				opt.min_engine_power_H = br.ReadInt16();
				
				opt.gear_freq_L = br.ReadUInt32();
				opt.gear_freq_H = br.ReadUInt32();
				opt.gear_volume_L = br.ReadByte();
				opt.gear_volume_H = br.ReadByte();
				
				opt.flaps_freq_L = br.ReadUInt32();
				opt.flaps_freq_H = br.ReadUInt32();
				opt.flaps_volume_L = br.ReadByte();
				opt.flaps_volume_H = br.ReadByte();
				opt.flaps_duration_L = br.ReadUInt32();
				opt.flaps_duration_H = br.ReadUInt32();
				
				opt.spoilers_freq_L = br.ReadUInt32();
				opt.spoilers_freq_H = br.ReadUInt32();
				opt.spoilers_volume_L = br.ReadByte();
				opt.spoilers_volume_H = br.ReadByte();
				opt.spoilers_duration_L = br.ReadUInt32();
				opt.spoilers_duration_H = br.ReadUInt32();
				
				opt.bump_freq = br.ReadUInt32();
				opt.bump_duration = br.ReadUInt32();
				opt.min_bump_volume = br.ReadByte();
				opt.max_bump_volume = br.ReadByte();
				
				opt.turbulence_freq = br.ReadUInt32();
				opt.turbulence_threshold = br.ReadByte();
				opt.min_turbulence_volume = br.ReadByte();
				opt.max_turbulence_volume = br.ReadByte();
			}
			catch
			{
			}
			
			BKoptions[dix] = opt;
		}
		
		private static void Save_BKOption(BinaryWriter bw, byte dix)
		{
			// Writes every option in the exact order Load_BKOption reads it.
			BKOptions opt = BKoptions[dix];
			
			try
			{
				bw.Write(opt.enable_taxiing);
				bw.Write(opt.enable_landing);
				bw.Write(opt.enable_engines);
				bw.Write(opt.enable_gear);
				bw.Write(opt.enable_flaps);
				bw.Write(opt.enable_spoilers);
				bw.Write(opt.enable_turbulence);
				
				bw.Write(opt.taxi_freq_L);
				bw.Write(opt.min_taxi_volume_L);
				bw.Write(opt.max_taxi_volume_L);
				bw.Write(opt.taxi_freq_H);
				bw.Write(opt.min_taxi_volume_H);
				bw.Write(opt.max_taxi_volume_H);
				
				bw.Write(opt.min_engine_freq_L);
				bw.Write(opt.min_engine_volume_L);
				bw.Write(opt.max_engine_volume_L);
				bw.Write(opt.min_engine_power_L);
				bw.Write(opt.min_engine_freq_H);
				bw.Write(opt.min_engine_volume_H);
				bw.Write(opt.max_engine_volume_H);
				bw.Write(opt.min_engine_power_H);
				
				bw.Write(opt.gear_freq_L);
				bw.Write(opt.gear_freq_H);
				bw.Write(opt.gear_volume_L);
				bw.Write(opt.gear_volume_H);
				
				bw.Write(opt.flaps_freq_L);
				bw.Write(opt.flaps_freq_H);
				bw.Write(opt.flaps_volume_L);
				bw.Write(opt.flaps_volume_H);
				bw.Write(opt.flaps_duration_L);
				bw.Write(opt.flaps_duration_H);
				
				bw.Write(opt.spoilers_freq_L);
				bw.Write(opt.spoilers_freq_H);
				bw.Write(opt.spoilers_volume_L);
				bw.Write(opt.spoilers_volume_H);
				bw.Write(opt.spoilers_duration_L);
				bw.Write(opt.spoilers_duration_H);
				
				bw.Write(opt.bump_freq);
				bw.Write(opt.bump_duration);
				bw.Write(opt.min_bump_volume);
				bw.Write(opt.max_bump_volume);
				
				bw.Write(opt.turbulence_freq);
				bw.Write(opt.turbulence_threshold);
				bw.Write(opt.min_turbulence_volume);
				bw.Write(opt.max_turbulence_volume);
			}
			catch
			{
			}
		}
		
		//-----------------------------------------------------------------------
		//	Initialise_BKDevice / Initialise_BKOptions
		//-----------------------------------------------------------------------
		private static void Initialise_BKDevice(ref BKDevice BK, byte dix)
		{
			// Sets the factory state for one device: disabled, with no ID or name, and three fresh
			// channels. The turbulence axis mapping is device 0 to axis 1, device 1 to axis 0, and
			// device 2 to axis 2; Check_Turbulence reads axis 0 as x, 1 as y and any other value
			// as z.
			BK.enabled = false;
			BK.dhm_axis = 1;
			BK.deviceID = 0;
			BK.deviceName = "";
			
			if (dix == 0)
				BK.dhm_axis = 1;
			else if (dix == 1)
				BK.dhm_axis = 0;
			else
				BK.dhm_axis = 2;
			
			BK.audio_device = new AudioDevice[3];
			BK.audio_device[0] = new AudioDevice();
			BK.audio_device[1] = new AudioDevice();
			BK.audio_device[2] = new AudioDevice();
			BK.audio_device[0].Initialise();
			BK.audio_device[1].Initialise();
			BK.audio_device[2].Initialise();
			
			BK.max_duration = 0;
			BK.current_volume = 0;
		}
		
		public static void Initialise_BKOptions(ref BKOptions BO)
		{
			// Turns every effect on and copies each DEFAULT_* constant into the matching field.
			// Load_BKOptionss may overwrite these values afterwards.
			BO.enable_taxiing = true;
			BO.enable_landing = true;
			BO.enable_engines = true;
			BO.enable_gear = true;
			BO.enable_flaps = true;
			BO.enable_spoilers = true;
			BO.enable_turbulence = true;
			
			BO.taxi_freq_L = DEFAULT_TAXI_FREQ_L;
			BO.min_taxi_volume_L = DEFAULT_MIN_TAXI_VOLUME_L;
			BO.max_taxi_volume_L = DEFAULT_MAX_TAXI_VOLUME_L;
			BO.taxi_freq_H = DEFAULT_TAXI_FREQ_H;
			BO.min_taxi_volume_H = DEFAULT_MIN_TAXI_VOLUME_H;
			BO.max_taxi_volume_H = DEFAULT_MAX_TAXI_VOLUME_H;
			
			BO.min_engine_freq_L = DEFAULT_ENGINE_FREQ_L;
			BO.min_engine_power_L = DEFAULT_MIN_ENGINE_POWER_L;
			BO.min_engine_volume_L = DEFAULT_MIN_ENGINE_VOLUME_L;
			BO.max_engine_volume_L = DEFAULT_MAX_ENGINE_VOLUME_L;
			BO.min_engine_freq_H = DEFAULT_ENGINE_FREQ_H;
			BO.min_engine_power_H = DEFAULT_MIN_ENGINE_POWER_H;
			BO.min_engine_volume_H = DEFAULT_MIN_ENGINE_VOLUME_H;
			BO.max_engine_volume_H = DEFAULT_MAX_ENGINE_VOLUME_H;
			
			BO.gear_freq_L = DEFAULT_GEAR_FREQ_L;
			BO.gear_freq_H = DEFAULT_GEAR_FREQ_H;
			BO.gear_volume_L = DEFAULT_GEAR_VOLUME_L;
			BO.gear_volume_H = DEFAULT_GEAR_VOLUME_H;
			
			BO.flaps_freq_L = DEFAULT_FLAPS_FREQ_L;
			BO.flaps_freq_H = DEFAULT_FLAPS_FREQ_H;
			BO.flaps_volume_L = DEFAULT_FLAPS_VOLUME_L;
			BO.flaps_volume_H = DEFAULT_FLAPS_VOLUME_H;
			BO.flaps_duration_L = DEFAULT_FLAPS_DURATION_L;
			BO.flaps_duration_H = DEFAULT_FLAPS_DURATION_H;
			
			BO.spoilers_freq_L = DEFAULT_SPOILERS_FREQ_L;
			BO.spoilers_freq_H = DEFAULT_SPOILERS_FREQ_H;
			BO.spoilers_volume_L = DEFAULT_SPOILERS_VOLUME_L;
			BO.spoilers_volume_H = DEFAULT_SPOILERS_VOLUME_H;
			BO.spoilers_duration_L = DEFAULT_SPOILERS_DURATION_L;
			BO.spoilers_duration_H = DEFAULT_SPOILERS_DURATION_H;
			
			BO.bump_freq = DEFAULT_BUMP_FREQ;
			BO.bump_duration = DEFAULT_BUMP_DURATION;
			BO.min_bump_volume = DEFAULT_MIN_BUMP_VOLUME;
			BO.max_bump_volume = DEFAULT_MAX_BUMP_VOLUME;
			
			BO.turbulence_freq = DEFAULT_TURBULENCE_FREQ;
			BO.turbulence_threshold = DEFAULT_TURBULENCE_THRESHOLD;
			BO.min_turbulence_volume = DEFAULT_MIN_TURBULENCE_VOLUME;
			BO.max_turbulence_volume = DEFAULT_MAX_TURBULENCE_VOLUME;
		}
	}
}
