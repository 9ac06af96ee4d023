using System.IO;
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
			tone.Create_Sine_Wave(45);
			// One period of 60000 / 45 samples, rounded down to 4 and 4 more, starting at the bottom
			Assert.Equal(1336u, tone.DataLength);
			Assert.Equal(0, tone.Data[0]);

			string file = Path.Combine(Ui.Dir, "tone.wav");
			tone.Save_WAV_File(file);
			byte[] bytes = File.ReadAllBytes(file);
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
	}
}
