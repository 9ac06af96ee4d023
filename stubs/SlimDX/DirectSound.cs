// Stand-in for SlimDX.DirectSound (DirectSound's device list): "Primary Sound Driver" followed by
// "Stand-in Output 1" .. N, N from WAVEOUT_DEVICES (default 2) as in the waveOut stand-in.
using System;
using System.Collections.ObjectModel;

namespace SlimDX.DirectSound
{
	public class DeviceInformation
	{
		public string Description;
	}

	public class DirectSound
	{
		public static Collection<DeviceInformation> GetDevices()
		{
			int n;
			if (!int.TryParse(Environment.GetEnvironmentVariable("WAVEOUT_DEVICES"), out n))
				n = 2;

			Collection<DeviceInformation> devices = new Collection<DeviceInformation>();
			devices.Add(new DeviceInformation { Description = "Primary Sound Driver" });
			for (int i = 1; i <= n; i++)
				devices.Add(new DeviceInformation { Description = "Stand-in Output " + i.ToString() });
			return devices;
		}
	}
}
