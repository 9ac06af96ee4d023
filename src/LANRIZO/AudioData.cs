/*
 * Holds one mono 8-bit PCM sound, either a generated sine period or samples read from a WAV file,
 * plus an unmanaged copy of those samples that the wave header points at. Create_Sine_Wave and
 * Load_WAV_File both start from Reset, which frees the earlier unmanaged block and restores the
 * default format and looping header. They then fill Data, set DataLength and copy Data into a new
 * LocalAlloc block. Save_WAV_File writes WaveFormat, DataLength and Data back out behind a 44-byte
 * header.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace LANRIZO
{
	/// <summary>
	/// Summary description for AudioData.
	/// </summary>
	public class AudioData
	{
		/// <summary>
		/// Serves as both the sample rate and, because Reset sets BlockAlign to 1, the byte rate;
		/// it also sets how many samples one sine period spans.
		/// </summary>
		private const uint SAMPS_PER_SEC = 60000;

		/// <summary>
		/// Field order and widths follow WAVEFORMATEX without its trailing size field: 16 bytes,
		/// the fmt chunk length used by Save_WAV_File and Read_Format.
		/// </summary>
		public struct		WAVEFORMATEX 
		{
			public	UInt16	FormatTag;
			public	UInt16	Channels;
			public	UInt32	SamplesPerSec;
			public	UInt32	BytesPerSec;
			public	UInt16	BlockAlign;
			public	UInt16	BitsPerSample;
		}

		public struct WAVEHEADER 
		{
			public	IntPtr	pData;
			public	UInt32	BufferLength;
			public	UInt32	BytesRecorded;
			public	System.UIntPtr User;
			public	UInt32	Flags;
			public	UInt32	Loops;
			public	IntPtr	pNext;
			public	System.UIntPtr	Reserved;
		}

		private GCHandle	WaveFormat_gch;
		private GCHandle	WaveHeader_gch;

		public WAVEFORMATEX	WaveFormat;
		// The driver keeps the header's address from waveOutPrepareHeader until it is
		// unprepared, so the header lives in an array that WaveHeader_gch pins.
		private WAVEHEADER[]	WaveHeader_pinned = new WAVEHEADER[1];
		/// <summary>
		/// Returns a reference to the pinned array element, so ref arguments to waveOut calls and
		/// assignments here change the pinned header, not a copy.
		/// </summary>
		public ref WAVEHEADER	WaveHeader { get { return ref WaveHeader_pinned[0]; } }
		public UInt32 DataLength;
		public byte[] Data;

		private const int WF_OFFSET_FORMATTAG = 20;
		private const int WF_OFFSET_DATA = 44;

		private const uint LMEM_FIXED = 0x0000;
		private const uint LMEM_ZEROINIT = 0x0040;
		private const uint LMEM_MOVEABLE = 0x0002;
        private const uint LMEM_MODIFY = 0x0080;

		[DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern IntPtr LocalAlloc(UInt32 uFlags, UInt32 uBytes);

		[DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern IntPtr LocalFree(IntPtr hMem);

		public AudioData()
		{
			WaveFormat.FormatTag		= 0;
            WaveFormat.Channels			= 0;
            WaveFormat.SamplesPerSec	= 0;
			WaveFormat.BytesPerSec		= 0;
			WaveFormat.BlockAlign		= 0;
			WaveFormat.BitsPerSample	= 0;

			WaveHeader.pData		= IntPtr.Zero;
			WaveHeader.BufferLength	= 0;
			WaveHeader.BytesRecorded= 0;
			WaveHeader.User			= UIntPtr.Zero;
			WaveHeader.Flags		= 0;
			WaveHeader.Loops		= 0;
			WaveHeader.pNext		= IntPtr.Zero;
            WaveHeader.Reserved		= UIntPtr.Zero;

			WaveFormat_gch	= GCHandle.Alloc(WaveFormat);
			WaveHeader_gch	= GCHandle.Alloc(WaveHeader_pinned, GCHandleType.Pinned);

			WaveHeader.pData	= IntPtr.Zero;

			GC.KeepAlive(WaveFormat);
			GC.KeepAlive(WaveHeader);

			Reset();
		}

		public void Create_Sine_Wave(uint freq)
		{
			Reset();

			// ts_per_per is samples per period and ts_deg the phase step in degrees; at 10 Hz
			// these are 6000 samples and 0.06 degrees.
			double ts_per_per	= (double)SAMPS_PER_SEC/(double)freq;
			double ts_deg		= (360.0/ts_per_per);
			// Rounds the period down to a multiple of 4 and adds 4: 6000 gives 6004, and 545.45
			// (110 Hz) gives 548, so the buffer holds slightly more than one period.
			DataLength			= 4*(((uint)ts_per_per)/4)+4;

			WaveHeader.BufferLength = DataLength;
			Data = new byte[DataLength];

			uint x = 0;
			for (x = 0; x < DataLength; x++)
			{
				// A cosine raised so samples run from 0 to 240 around 120, as 8-bit PCM is
				// unsigned; x = 0 gives 0 and x = 3000 at 10 Hz gives 240.
				Data[x] = (byte)(120.0 + (-120.0 * Math.Cos(Math.PI*(x*ts_deg)/180)));
			}

			if(WaveHeader.pData != IntPtr.Zero)
			{
				LocalFree(WaveHeader.pData);
			}
			// Flag 0 is LMEM_FIXED, so the result is a direct pointer; if allocation fails, pData
			// stays zero while BufferLength keeps DataLength.
			WaveHeader.pData = LocalAlloc(0x00, (uint)Data.Length);
			if( WaveHeader.pData != IntPtr.Zero)
			{
				Marshal.Copy(Data, 0, WaveHeader.pData, Data.Length);
			}

			GC.KeepAlive(Data);
		}

		public bool Load_WAV_File(string fspec)
		{
			if(!File.Exists(fspec))
			{
				return false;
			}

			FileInfo finfo = new FileInfo(fspec);
			// Removes the read-only attribute from the file on disk, a change that remains after
			// loading.
			if((finfo.Attributes & FileAttributes.ReadOnly) != 0)
			{
				finfo.Attributes = (FileAttributes)(finfo.Attributes - FileAttributes.ReadOnly);
			}

			FileStream	fs  = null;
			BinaryReader br = null;
			bool		ret = false;

			// An open failure returns false before Reset, so the current sound is kept.
			try { fs = new FileStream(fspec, FileMode.Open, FileAccess.Read,FileShare.Read); }
			catch 
			{
				return ret;
			}

			try
			{
				br = new BinaryReader(fs);

				// Frees the earlier sample buffer before the header is cleared below.
				Reset();

				WaveFormat.FormatTag		= 0;
				WaveFormat.Channels			= 0;
				WaveFormat.SamplesPerSec	= 0;
				WaveFormat.BytesPerSec		= 0;
				WaveFormat.BlockAlign		= 0;
				WaveFormat.BitsPerSample	= 0;

				WaveHeader.pData		= IntPtr.Zero;
				WaveHeader.BufferLength	= 0;
				WaveHeader.BytesRecorded= 0;
				WaveHeader.User			= UIntPtr.Zero;
				WaveHeader.Flags		= 0;
				WaveHeader.Loops		= 0;
				WaveHeader.pNext		= IntPtr.Zero;
				WaveHeader.Reserved		= UIntPtr.Zero;

				WaveFormat_gch.Free();
				WaveHeader_gch.Free();
				WaveFormat_gch	= GCHandle.Alloc(WaveFormat);
				WaveHeader_gch	= GCHandle.Alloc(WaveHeader_pinned, GCHandleType.Pinned);

				// Read_Format returns 0 when the header cannot be read; ret then stays false and
				// the sound is left empty.
				if((DataLength = Read_Format(fs, br)) > 0)
				{
					ret = Read_Header(br, DataLength);
				}
			}
			catch (Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.EXCEPTION, "Failed To Load WAV File: " + fspec, "", "");
					BKForm.spy.Display_Msg(MonitorDlg.Type.EXCEPTION, "Error: " + ex.Message, "", "");
				}
			}
			finally
			{
				if(br != null) br.Close();
			}
			try{ 
				if(fs != null) fs.Close();
			}
			catch{}

			return ret;
		}

		/// <summary>
		/// Writes a canonical 44-byte RIFF/WAVE header followed by Data. A failure deletes the
		/// partly written file and is thrown on to the caller.
		/// </summary>
		public void Save_WAV_File(string fspec)
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream(fspec, FileMode.Create, FileAccess.Write, FileShare.Read);

				BinaryWriter	bw = null;
				try
				{
					bw = new BinaryWriter(fs);

					/* ============================================================ */
					/* HEADER CHUNK                                                 */
					/* ============================================================ */
					bw.Write((byte)0x52);	//	'R'
					bw.Write((byte)0x49);	//	'I'
					bw.Write((byte)0x46);	//	'F'
					bw.Write((byte)0x46);	//	'F'
					// The RIFF size counts everything after this field: 4 for WAVE, 24 for the fmt
					// chunk, 8 for the data chunk header, plus the samples; 6004 samples give
					// 6040.
					bw.Write(((uint)36 + this.DataLength));	//	<File Length>

					bw.Write((byte)0x57);	//	'W'
					bw.Write((byte)0x41);	//	'A'
					bw.Write((byte)0x56);	//	'V'
					bw.Write((byte)0x45);	//	'E'

					bw.Write((byte)0x66);	//	'f'
					bw.Write((byte)0x6D);	//	'm'
					bw.Write((byte)0x74);	//	't'

					bw.Write((byte)0x20);	//	' '
					bw.Write((int)16);

					bw.Write(WaveFormat.FormatTag);
					bw.Write(WaveFormat.Channels);
					bw.Write(WaveFormat.SamplesPerSec);
					bw.Write(WaveFormat.BytesPerSec);
					bw.Write(WaveFormat.BlockAlign);
					bw.Write(WaveFormat.BitsPerSample);

					bw.Write((byte)0x64);	//	'd'
					bw.Write((byte)0x61);	//	'a'
					bw.Write((byte)0x74);	//	't'
					bw.Write((byte)0x61);	//	'a'
					// The length written is DataLength but the bytes come from Data, so both must
					// agree; each loader sets them equal.
					bw.Write(DataLength);	//	<Data Length>

					for(int i = 0; i < Data.Length; i++)
					{
						bw.Write(Data[i]);
					}
				}
				catch{ bw.Close(); throw; }

				bw.Flush();
				if(bw != null) bw.Close();
			}
			catch{ if(fs != null) { fs.Close(); File.Delete(fspec); } throw; }

			if(fs != null) fs.Close();
		}

		/// <summary>
		/// Sets 8-bit mono PCM at SAMPS_PER_SEC, frees the unmanaged block and clears Data; loop
		/// flags and the maximum loop count make a written buffer repeat until its loop is broken.
		/// </summary>
		private void Reset()
		{
			WaveFormat.FormatTag		= 0x0001; /* Indicates PCM data */
            WaveFormat.Channels			= 1;
            WaveFormat.SamplesPerSec	= SAMPS_PER_SEC;
			WaveFormat.BytesPerSec		= SAMPS_PER_SEC;
			WaveFormat.BlockAlign		= 1;
			WaveFormat.BitsPerSample	= 8;

			if(WaveHeader.pData != IntPtr.Zero)
			{
				LocalFree(WaveHeader.pData);
			}
			WaveHeader.pData		= IntPtr.Zero;
			WaveHeader.BufferLength	= 0;
			WaveHeader.BytesRecorded= 0;
			WaveHeader.User			= UIntPtr.Zero;
			WaveHeader.Flags		= 0x0C; /* WHDR_BEGINLOOP|WHDR_ENDLOOP */
			WaveHeader.Loops		= 0xFFFFFFFF;
			WaveHeader.pNext		= IntPtr.Zero;
			WaveHeader.Reserved		= UIntPtr.Zero;

			DataLength = 0;
			Data = null;
		}

		/// <summary>
		/// Relies on the canonical layout: the six fmt fields occupy bytes 20 to 35, the 4-byte
		/// data tag is skipped, and the length comes from bytes 40 to 43, leaving the reader at
		/// byte 44 where samples begin. DataLength is assigned last, so any read failure returns
		/// the 0 that Reset left.
		/// </summary>
		private uint Read_Format(FileStream fs, BinaryReader br)
		{
			Reset();
			SeekTo(fs);

			try 
			{
				WaveFormat.FormatTag		= br.ReadUInt16();
				WaveFormat.Channels			= br.ReadUInt16();
				WaveFormat.SamplesPerSec	= br.ReadUInt32();
				WaveFormat.BytesPerSec		= br.ReadUInt32();
				WaveFormat.BlockAlign		= br.ReadUInt16();
				WaveFormat.BitsPerSample	= br.ReadUInt16();
				br.ReadUInt32();
				DataLength					= br.ReadUInt32();
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioData WFX Read: " + ex.Message, "", "");
				}
			}

			return DataLength;
		}

		/// <summary>
		/// Reads readlength bytes from the reader's current position into Data and copies them to a
		/// new fixed block; bytes the stream does not supply stay zero, and false means the
		/// allocation failed or an exception was caught.
		/// </summary>
		private bool Read_Header(BinaryReader br, uint readlength)
		{
			bool ret = false;

			try
			{
				if(WaveHeader.pData != IntPtr.Zero)
				{
					LocalFree(WaveHeader.pData);
				}
				Data = new byte[readlength];
				br.Read(Data, 0, Data.Length);

				WaveHeader.BufferLength = readlength;
				WaveHeader.pData = LocalAlloc(0x00, (uint)Data.Length);

				if( WaveHeader.pData != IntPtr.Zero)
				{
					Marshal.Copy(Data, 0, WaveHeader.pData, Data.Length);

					ret = true;
				}

			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioData WHD Read: " + ex.Message, "", "");
				}
			}

			return ret;
		}

		private void SeekTo(FileStream fs)
		{
			try
			{
				fs.Seek(WF_OFFSET_FORMATTAG, SeekOrigin.Begin);
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioData WFX SeekTo: " + ex.Message, "", "");
				}
			}
		}

		private void Skip(FileStream fs)
		{
			try
			{
				fs.Seek(WF_OFFSET_DATA, SeekOrigin.Begin);
			}
			catch(Exception ex)
			{
				if(BKForm.monitoring)
				{
					BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "AudioData WFX Skip: " + ex.Message, "", "");
				}
			}
		}
		
	}
}
