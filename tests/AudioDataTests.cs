/*
 * Two xUnit tests. The first builds a sine tone, saves it as a WAV file under Ui.Dir, and requires
 * that loading it gives back the same format, length and samples, and that a missing file loads as
 * false. The second forces a collection after an AudioDevice is opened, then plays and needs Stop
 * to return within five seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

namespace LANRIZO.Tests
{
	public class AudioDataTests : ProgramTest
	{
		[Fact]
		public void A_sine_tone_saved_as_a_WAV_file_loads_back()
		{
			AudioData tone = new AudioData();
			// 60000 / 45 is 1333 and a third, which is 1332 as a multiple of 4; adding 4 gives the
			// 1336 checked next.
			tone.Create_Sine_Wave(45);
			// One period of 60000 / 45 samples, rounded down to 4 and 4 more, starting at the bottom
			Assert.Equal(1336u, tone.DataLength);
			Assert.Equal(0, tone.Data[0]);

			string file = Path.Combine(Ui.Dir, "tone.wav");
			tone.Save_WAV_File(file);
			byte[] bytes = File.ReadAllBytes(file);
			// The file is a 44-byte canonical WAV header followed by the 1336 data bytes.
			Assert.Equal(44 + 1336, bytes.Length);
			Assert.Equal("RIFF", Encoding.ASCII.GetString(bytes, 0, 4));
			Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(bytes, 8, 8));

			AudioData loaded = new AudioData();
			Assert.True(loaded.Load_WAV_File(file));
			Assert.Equal(tone.WaveFormat, loaded.WaveFormat);
			Assert.Equal(tone.DataLength, loaded.DataLength);
			Assert.Equal(tone.DataLength, loaded.WaveHeader.BufferLength);
			Assert.Equal(tone.Data, loaded.Data);

			Assert.False(new AudioData().Load_WAV_File(Path.Combine(Ui.Dir, "missing.wav")));
		}

		private static AudioDevice device;

		//	Opens the device in a frame of its own, so no stack slot pins it when the collector runs
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Open_Device()
		{
			device = new AudioDevice();
			device.Initialise();
			device.Open(1, 50);
		}

		[Fact]
		public void A_device_moved_by_the_collector_while_open_still_sees_the_end_of_its_play()
		{
			GC.Collect();
			Open_Device();
			GC.Collect();
			device.Play();
			Stopwatch stop = Stopwatch.StartNew();
			device.Stop();
			// The assertion message reads this time as Stop's wait for the done callback, and five
			// seconds is the limit allowed.
			Assert.True(stop.ElapsedMilliseconds < 5000, "Stop waited " + stop.ElapsedMilliseconds + " ms for the done callback");
			device.Close();
		}
	}
}
