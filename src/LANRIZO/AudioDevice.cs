/*
 * Plays continuous looping tones from 10 to 110 Hz through the winmm waveOut API. Initialise
 * builds 101 sine buffers and the callback delegate, Open opens a device in their shared format,
 * and Play prepares and writes the chosen header with loop flags. Stop breaks the loop, waits for
 * the driver to finish and unprepares the header, and Close releases the handle.
 * waveOut_in_progress is shared between the caller's thread and the driver thread running
 * WaveOut_CallBack. GetNumDevices fills the static count and names that Open uses to map device
 * numbers.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using SlimDX.DirectSound;

namespace LANRIZO
{
	/// <summary>
	/// Summary description for AudioDevice.
	/// </summary>
	public class AudioDevice
	{
		//
        // Constants
        //
        private const uint WAVE_MAPPER = 0xffffffff;
        private const uint WHDR_DONE = 1; /* done bit */
        private const uint WHDR_PREPARED = 2; /* set if this header has been prepared */
        private const uint WHDR_BEGINLOOP = 4; /* loop start block */
        private const uint WHDR_ENDLOOP = 8; /* loop end block */
        private const uint WHDR_INQUEUE = 16; /* reserved for driver */
        private const uint CALLBACK_FUNCTION = 0x00030000;
        private const int MM_WOM_OPEN = 0x3BB;
        private const int MM_WOM_CLOSE = 0x3BC;
        private const int	MM_WOM_DONE = 0x3BD;

		public enum MMRESULT : uint
        {
            MMSYSERR_NOERROR = 0, /* no error */
            MMSYSERR_ERROR = 1,
            MMSYSERR_BADDEVICEID = 2,
            MMSYSERR_NOTENABLED = 3,
            MMSYSERR_ALLOCATED = 4,
            MMSYSERR_INVALHANDLE = 5,
            MMSYSERR_NODRIVER = 6,
            MMSYSERR_NOMEM = 7,
            MMSYSERR_NOTSUPPORTED = 8,
            MMSYSERR_BADERRNUM = 9,
            MMSYSERR_INVALFLAG = 10,
            MMSYSERR_INVALPARAM = 11,
            MMSYSERR_HANDLEBUSY = 12,
            MMSYSERR_INVALIDALIAS = 13,
			MMSYSERR_BADDB = 14,
			MMSYSERR_KEYNOTFOUND = 15,
			MMSYSERR_READERROR = 16,
			MMSYSERR_WRITEERROR = 17,
			MMSYSERR_DELETEERROR = 18,
			MMSYSERR_VALNOTFOUND = 19,
			MMSYSERR_NODRIVERCB = 20,

            WAVERR_BADFORMAT = 32,
            WAVERR_STILLPLAYING = 33,
            WAVERR_UNPREPARED = 34
		}

        public delegate void CallBack(IntPtr m_hWO, uint uMsg, IntPtr dwInstance, IntPtr dwParam1, IntPtr dwParam2);
		/// <summary>
		/// Set by GetNumDevices; Open maps any device number above it to the wave mapper.
		/// </summary>
		public static         uint NumDevices = 0;
        public static ArrayList DeviceName = new ArrayList(0);
        public const		 uint NO_DEVICE = 0;
		public const		 uint DEFAULT_DEVICE = 0xffffffff;
		

		//
        // Methods
        //
		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern uint waveOutGetNumDevs();

        [DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutOpen(ref IntPtr phwo, uint uDeviceID, ref AudioData.WAVEFORMATEX pwf,
            IntPtr dwCallback, ref uint dwInstance, uint fdwOpen);

        [DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutClose(IntPtr hwo);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutPrepareHeader(IntPtr hwo, ref AudioData.WAVEHEADER pwh, uint cbwh);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern int waveOutUnprepareHeader(IntPtr hwo, ref AudioData.WAVEHEADER pwh, uint cbwh);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutBreakLoop(IntPtr hwo);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutWrite(IntPtr hwo, ref AudioData.WAVEHEADER pwh, uint cbwh);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutReset(IntPtr hwo);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutPause(IntPtr hwo);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutRestart(IntPtr hwo);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutGetVolume(IntPtr hwo, ref uint dwVolume);

		[DllImport("Winmm.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

		/// <summary>
		/// Trims or pads the name list to NumDevices: surplus DirectSound descriptions are dropped
		/// from the front, so 3 names for 2 devices keep the last 2, and 1 name for 3 devices gains
		/// Audio Output No.2 and No.3. If waveOutGetNumDevs throws, the list stays empty and
		/// NumDevices keeps its earlier value.
		/// </summary>
		public static uint GetNumDevices()
		{
			try
			{
				DeviceName = new ArrayList(0);
				NumDevices = waveOutGetNumDevs();
			}
			catch(Exception ex) 
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.EXCEPTION, "GetNumDevices Error: " + ex.Message, "", "");
				}
			}

			if(NumDevices > 0)
			{
				System.Collections.ObjectModel.Collection<DeviceInformation> info = DirectSound.GetDevices();
				foreach(DeviceInformation device in info)
				{
                	DeviceName.Add(device.Description);
				}
				if(DeviceName.Count > NumDevices)
				{
					DeviceName.RemoveRange(0, (int)(DeviceName.Count - NumDevices));
				}
                else if(DeviceName.Count < NumDevices)
				{
					for(int i = DeviceName.Count; i < NumDevices; i++)
					{
                        DeviceName.Add("Audio Output No." + (i+1).ToString());
					}
				}
			}

			return NumDevices;
		}

		/// <summary>
		/// Index into audio_data from 0 to 100, or -1 when nothing is selected; index i plays 10 +
		/// i Hz.
		/// </summary>
		public short		freq_index;
		public uint			frequency;
		public byte         volume;
        public bool			playing;
        public bool			paused;
		public bool			opened;

		private IntPtr		hwo;
		private	uint		deviceID;

		private object		callBack_lock;
		private CallBack	callback_delegate;
		private GCHandle	callback_delegate_gch;
		/// <summary>
		/// Holds 1 from just before waveOutWrite until MM_WOM_DONE arrives or Stop finishes; its
		/// address is also passed to waveOutOpen as the instance value.
		/// </summary>
		private uint		waveOut_in_progress;

		private AudioData[]	audio_data;
		private GCHandle[]	audio_data_gch;

		/// <summary>
		/// Must run before Open or Play, which index audio_data and pass callback_delegate; every
		/// buffer gets Reset's single format.
		/// </summary>
		public void Initialise()
		{
			audio_data = new AudioData[101];

			audio_data_gch = new GCHandle[101];
			for(uint i = 0; i < 101; i++)
			{
				audio_data[i] = new AudioData();
				audio_data[i].Create_Sine_Wave(10 + i);

				audio_data_gch[i] = GCHandle.Alloc(audio_data[i]);

				GC.KeepAlive(audio_data[i]);
				GC.KeepAlive(audio_data_gch[i]);
			}
			GC.KeepAlive(audio_data);
			GC.KeepAlive(audio_data_gch);

			// The delegate is kept in a field and a GCHandle so the function pointer given to
			// waveOutOpen keeps a live target.
			callback_delegate = new CallBack(this.WaveOut_CallBack);

			callback_delegate_gch	= GCHandle.Alloc(callback_delegate);

			freq_index	= -1;
            frequency	= 0;
            volume		= 0;
            playing		= false;
            paused		= false;
			opened		= false;
			hwo			= IntPtr.Zero;
			// UInt32.MaxValue equals WAVE_MAPPER.
			deviceID	= UInt32.MaxValue;
			callBack_lock = new System.Object();
			waveOut_in_progress = 0;

		}

		/// <summary>
		/// Runs on a driver thread. On MM_WOM_DONE (957), the waveOut_in_progress flag is cleared
		/// so Stop's wait loop and Is_Playing see the end of playback. The flag is cleared through
		/// this object, not through dwInstance, since the collector may have moved the field since
		/// waveOutOpen was given its address.
		/// </summary>
		public void WaveOut_CallBack(IntPtr m_hWO, uint uMsg, IntPtr dwInstance, IntPtr dwParam1, IntPtr dwParam2)
		{
			if(uMsg == 957) // MM_WOM_DONE
			{
				lock (callBack_lock)
				{
					waveOut_in_progress = 0;
				}
			}
		}

		public void Open(uint devID, short fix)
		{
			// An index outside 0 to 100 returns without touching an already open device.
			if((fix < 0) || (fix >= 101))
			{
				return;
			}

			if(hwo != IntPtr.Zero)
			{
				Close();
			}

			waveOut_in_progress = 0;

            freq_index	= fix;

            playing		= false;
            paused		= false;
			opened		= false;

            volume = 0;

			try
			{
				// Device numbers are 1-based: with NumDevices 2, devID 2 opens waveOut device 1,
				// while 0 or 3 opens the wave mapper.
				if((devID == 0) || (devID > NumDevices))
				{
					deviceID = UInt32.MaxValue;
				}
				else
				{
					deviceID = devID-1;
				}
			

			
				IntPtr pcb = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(callback_delegate);

				int resultM = 0;
				// Uses the selected buffer's format, which every buffer shares, so Play can switch
				// index without reopening; on failure hwo is cleared so the other methods treat
				// the device as closed.
				if((resultM = waveOutOpen(ref hwo, deviceID, ref audio_data[freq_index].WaveFormat, pcb, ref waveOut_in_progress,
                                   CALLBACK_FUNCTION)) == 0)
				{
                    opened		= true;
				}
				else
				{
					hwo = IntPtr.Zero;
					
					if(BKForm.monitoring)
					{
						BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Open Error: " + resultM.ToString(), "", "");
					}
				}
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Open: " + ex.Message, "", "");
				}
			}

			FSSYSTEM.FSSystem.Sleep(250);
		}

		public void Close()
		{
			if(playing)
			{
				Stop();
			}

			playing		= false;
			paused		= false;
			opened		= false;

			if(hwo == IntPtr.Zero)
			{
				return;
			}

            try
            {
                if(freq_index >= 0 && freq_index < 101)
                {
                    // Stop already unprepares and zeroes Flags, so this runs only when a prepared
                    // header was left, such as after a failed write in Play.
                    if( (audio_data[freq_index].WaveHeader.Flags & WHDR_PREPARED) != 0)
                    {
                        uint cbrw = (uint)Marshal.SizeOf(audio_data[freq_index].WaveHeader);
                        waveOutUnprepareHeader(hwo, ref audio_data[freq_index].WaveHeader, cbrw);
                        FSSYSTEM.FSSystem.Sleep(25);
                    }
                }

                waveOutClose(hwo);
            }
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Close: " + ex.Message, "", "");
				}
			}
			FSSYSTEM.FSSystem.Sleep(250);
			
			hwo			= IntPtr.Zero;
            freq_index	= -1;
            frequency	= 0;
            volume		= 0;
        }

		/// <summary>
		/// While paused this reports false but leaves playing set; otherwise playing is cleared
		/// once the callback resets waveOut_in_progress or the driver sets WHDR_DONE. It never sets
		/// playing to true.
		/// </summary>
		public bool Is_Playing()
		{
			if(paused)
			{
				return(false);
			}

			if(waveOut_in_progress == 0)
			{
				playing = false;
			}
			else
			{
				if(freq_index >= 0 && freq_index < 101)
				{
					if((audio_data[freq_index].WaveHeader.Flags & WHDR_DONE)!= 0)
					{
						playing = false;
					}
				}
			}

			return(playing);
		}

		public void Play(short fix)
		{
			if((fix < 0) || (fix >= 101))
			{
				return;
			}

			if(hwo == IntPtr.Zero)
			{
				opened = false;
				return;
			}

			if(playing)
			{
				Stop();
			}

			freq_index	= fix;
			Play();
		}

		public void Play()
		{
			if((freq_index < 0) || (freq_index >= 101))
			{
				return;
			}

			if(hwo == IntPtr.Zero)
			{
				opened = false;
				return;
			}

			if(playing)
			{
				Stop();
			}

			try
			{
				int test = 0;
                // Set before the write so a MM_WOM_DONE arriving right after it clears the flag
                // rather than being overwritten.
                waveOut_in_progress = 1;

				// Starts muted; the stored level is restored only after the write succeeds.
				waveOutSetVolume(hwo, 0);

				audio_data[freq_index].WaveHeader.Loops = UInt32.MaxValue;
				// This assignment clears any WHDR_PREPARED bit, so the header is prepared on every
				// Play; the maximum loop count with both loop bits repeats the buffer until
				// waveOutBreakLoop.
				audio_data[freq_index].WaveHeader.Flags = WHDR_BEGINLOOP|WHDR_ENDLOOP;
				uint cbWH = (uint)Marshal.SizeOf(audio_data[freq_index].WaveHeader);
				
				if((audio_data[freq_index].WaveHeader.Flags & WHDR_PREPARED) == 0)
				{
					waveOutPrepareHeader(hwo, ref audio_data[freq_index].WaveHeader, cbWH);
				}
 
				if((test = waveOutWrite(hwo, ref audio_data[freq_index].WaveHeader, cbWH)) == 0)
				{
					SetVolume(volume);
					playing = true;
					paused  = false;
				}
				else
				{
					// A failed write queues nothing, so no callback will clear the flag.
					waveOut_in_progress = 0;
					if(BKForm.monitoring)
					{
						BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Play Error: " + test.ToString(), "", "");
					}
				}
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Play: " + ex.Message, "", "");
				}
			}

			FSSYSTEM.FSSystem.Sleep(100);
		}

		public void Stop()
		{
			if(!playing)
			{
				return;
			}
			playing = false;

			if(hwo == IntPtr.Zero)
			{
				return;
			}

			// A paused device would not reach the end of its loop, so output is restarted first.
			if(paused)
			{
				Resume();
			}

			try 
			{
				// With no valid index there is no header to watch, so only the flag is polled, for
				// up to 1200 × 25 ms = 30 s.
				if((freq_index < 0) || (freq_index> 100))
				{
					waveOutSetVolume(hwo, 1);
					FSSYSTEM.FSSystem.Sleep(25);

					waveOutBreakLoop(hwo);
					FSSYSTEM.FSSystem.Sleep(25);

					for(uint k = 0; k < 1200; k++)
					{
						if(0 == waveOut_in_progress)
						{
							break;
						}

						FSSYSTEM.FSSystem.Sleep(25);
					}
				}
				else
				{
					// Loops 0 and a volume word of 1 (1 on the left channel, 0 on the right) make
					// the rest of the current pass near silent before the loop is broken.
					audio_data[freq_index].WaveHeader.Loops = 0;
					FSSYSTEM.FSSystem.Sleep(25);
					waveOutSetVolume(hwo, 1);
					FSSYSTEM.FSSystem.Sleep(25);

					waveOutBreakLoop(hwo);
					FSSYSTEM.FSSystem.Sleep(25);

					// Waits up to 600 × 25 ms = 15 s for the callback or the DONE bit, then
					// unprepares and zeroes Flags so Close and the next Play find an unprepared
					// header.
					for(uint k = 0; k < 600; k++)
					{
						if(	0 == waveOut_in_progress ||
							(audio_data[freq_index].WaveHeader.Flags & WHDR_DONE)!= 0
							)
						{
							break;
						}

						FSSYSTEM.FSSystem.Sleep(25);
					}
					
					uint cbWH = (uint)Marshal.SizeOf(audio_data[freq_index].WaveHeader);
					waveOutUnprepareHeader(hwo, ref audio_data[freq_index].WaveHeader, cbWH);
					audio_data[freq_index].WaveHeader.Flags = 0;

					FSSYSTEM.FSSystem.Sleep(25);
				}
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Stop: " + ex.Message, "", "");
				}
			}

			// Cleared even when the wait timed out or a call threw.
			waveOut_in_progress = 0;
			playing = false;
			paused  = false;
		}
			
		public void Pause()
		{
			if(hwo == IntPtr.Zero)
			{
				return;
			}

			if(paused)
			{
				return;
			}

			try
			{
				// Runs whether or not anything is playing; Is_Playing reports false until Resume.
				waveOutPause(hwo);
				paused = true;
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Pause: " + ex.Message, "", "");
				}
			}
		}

		public void Resume()
		{
			if(hwo == IntPtr.Zero)
			{
				return;
			}

			if(!paused)
			{
				return;
			}

			try
			{
				SetVolume(volume);

				waveOutRestart(hwo);
				paused = false;
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice Resume: " + ex.Message, "", "");
				}
			}
		}

		/// <summary>
		/// Reads only the low word, the left channel, and scales 0 to 65535 down to 0 to 100: 32768
		/// / 655.35 = 50.0, so 50. On a failed call the stored volume is returned unchanged.
		/// </summary>
		public byte GetVolume()
		{   	
			if(hwo == IntPtr.Zero)
			{
				return(0);
			}

			byte  ret = volume;

			try
			{
				int result = 0;
				uint x = 0;
				if((result = waveOutGetVolume(hwo, ref x)) == 0)
				{
					x &= 0xffff;
					ret = (byte)Math.Round((x/655.35));
				}
				else
				{
					if(BKForm.monitoring)
					{
						BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice GetVolume Error: " + result.ToString(), "", "");
					}
				}
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice GetVolume: " + ex.Message, "", "");
				}
			}

			volume = ret;
			return(ret);
		}

		public void SetVolume(byte v)
		{
			// 255 means reapply the stored volume; values above 100 are clamped, so 150 becomes
			// 100.
			if(v == 255)
			{
				v = volume;
			}

			if(v > 100)
			{
				v = 100;
			}

			volume = v;
			SetDeviceVolume(v);
		}

		public void SetDeviceVolume(byte v)
		{
			if(hwo == IntPtr.Zero)
			{
				return;
			}

			try
			{
				// Scales 0 to 100 up to 0 to 65535 and sets both words, low for left and high for
				// right: 100 gives 0xFFFFFFFF, and 50 gives 32767 per channel, as 32767.5 is
				// truncated.
				uint vol = (uint)(655.35 * v);
				int result = 0;
				if((result = waveOutSetVolume(hwo, vol | (vol << 16))) != 0)
				{
					if(BKForm.monitoring)
					{
						BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice SetVolume Error: " + result.ToString(), "", "");
					}
				}
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioDevice SetVolume: " + ex.Message, "", "");
				}
			}
		}
	}
}
