/*
 * Keeps a list of aircraft profiles, each holding a name, a list of aircraft folder names and its
 * own options for every unit, and copies the selected profile's options into the live
 * LanriZo.BKoptions array. BKprofiledata, nprofiles and selected_profile are shared static state:
 * nprofiles tracks the list's count, and Create, Clone and Delete adjust it and the selection
 * together. Select_Profile(string) maps an aircraft folder to a profile. Update_Profile writes the
 * live options back into the selected row. Save_Profiles and Load_Profiles stream every row by
 * pointing LanriZo.BKoptions at that row's array while the per-options routines run.
 */
using System;
using System.Collections;
using System.IO;

namespace LANRIZO
{
	/// <summary>
	/// The aircraft profiles: row 0 is the default profile for all aircraft, every later row lists
	/// the aircraft folders that it is for. Each holds the options of all three units.
	/// </summary>
	public class BKProfile
	{
		/// <summary>
		/// A value type boxed in an ArrayList: reading a row unboxes a copy, so a change to its
		/// fields lasts only once the copy is stored back, as Update_Profile does.
		/// </summary>
		public struct BKProfileData
		{
			public string Name;
			/// <summary>
			/// Kept equal to AircraftTypes.Count, and written to the file as the count of names
			/// that follow.
			/// </summary>
			public uint NAircraftTypes;
			public ArrayList AircraftTypes;				//	aircraft folder names (string)
			public LanriZo.BKOptions[] BKoptions;		//	options of the 3 BK devices
		}

		public static ArrayList BKprofiledata = new ArrayList();
		public static uint nprofiles = 0;
		public static uint selected_profile = 0;

		//-----------------------------------------------------------------------
		//	New_Profile
		//-----------------------------------------------------------------------
		private static BKProfileData New_Profile(string name, ArrayList names)
		{
			BKProfileData pdata = new BKProfileData();

			pdata.Name = name;
			pdata.NAircraftTypes = (uint)names.Count;
			// A new list, so later changes to the caller's list don't reach the profile.
			pdata.AircraftTypes = new ArrayList(names);
			pdata.BKoptions = new LanriZo.BKOptions[LanriZo.NBKDEVICES];

			for (byte dix=0; dix<LanriZo.NBKDEVICES; dix++)
			{
				LanriZo.Initialise_BKOptions(ref pdata.BKoptions[dix]);
			}

			return pdata;
		}

		//-----------------------------------------------------------------------
		//	Initialise_BKDefaultData
		//-----------------------------------------------------------------------
		public static void Initialise_BKDefaultData()
		{
			BKprofiledata = new ArrayList();
			BKprofiledata.Add(New_Profile("Default Profile", new ArrayList()));
			nprofiles = 1;
			selected_profile = 0;
		}

		//-----------------------------------------------------------------------
		//	Select_Profile
		//-----------------------------------------------------------------------
		public static void Select_Profile(uint index, bool force)
		{
			// An out-of-range index falls back to the default row.
			if (index >= nprofiles) index = 0;

			// force makes a row reload when its index is already selected but its contents have
			// changed, as after Create, Clone or Delete.
			if (index == selected_profile && !force) return;

			selected_profile = index;

			BKProfileData pdata = (BKProfileData)BKprofiledata[(int)index];

			for (byte dix=0; dix<LanriZo.NBKDEVICES; dix++)
			{
				LanriZo.BKoptions[dix] = pdata.BKoptions[dix];
			}

			if (BKForm.monitoring) Display_Selected_Profile();
		}

		//
		//	The first profile from row 1 on that lists the aircraft folder, else the default profile
		//
		public static void Select_Profile(string aircraft_folder)
		{
			// The search starts at row 1 and the first match wins. The compare ignores case, so a
			// folder "a320" matches a listed "A320".
			for (int i = 1; i < (int)nprofiles; i++)
			{
				foreach (string name in ((BKProfileData)BKprofiledata[i]).AircraftTypes)
				{
					if (string.Equals(name, aircraft_folder, StringComparison.OrdinalIgnoreCase))
					{
						Select_Profile((uint)i, false);
						return;
					}
				}
			}

			Select_Profile(0U, false);
		}

		//-----------------------------------------------------------------------
		//	Display_Selected_Profile
		//-----------------------------------------------------------------------
		public static void Display_Selected_Profile()
		{
			BKProfileData pdata = (BKProfileData)BKprofiledata[(int)selected_profile];

			// A row with no aircraft shows as "All Aircraft"; names "A" and "B" show as "A, B". D3
			// pads the index, so 2 shows as "002".
			string aircraft = pdata.NAircraftTypes == 0 ? "All Aircraft" : string.Join(", ", (string[])pdata.AircraftTypes.ToArray(typeof(string)));

			BKForm.spy.Display_Msg(MonitorDlg.Type.INFO, "Profile " + selected_profile.ToString("D3") + " " + pdata.Name + " : " + aircraft, "", "");
		}

		//-----------------------------------------------------------------------
		//	Update_Profile
		//-----------------------------------------------------------------------
		public static void Update_Profile()
		{
			BKProfileData pdata = (BKProfileData)BKprofiledata[(int)selected_profile];

			// Clone gives a new array, so assigning a new element into the live array later does
			// not replace the one stored in the profile.
			pdata.BKoptions = (LanriZo.BKOptions[])LanriZo.BKoptions.Clone();

			BKprofiledata[(int)selected_profile] = pdata;
		}

		//-----------------------------------------------------------------------
		//	Create_Profile / Clone_Profile / Delete_Profile
		//-----------------------------------------------------------------------
		public static bool Create_Profile(ArrayList names)
		{
			// An empty list is refused, so every row after 0 names at least one aircraft.
			if (names.Count == 0) return false;

			BKprofiledata.Add(New_Profile("New Profile", names));
			nprofiles++;

			Select_Profile(nprofiles - 1, true);

			return true;
		}

		public static bool Clone_Profile(uint index, ArrayList names)
		{
			if (names.Count == 0 || index >= nprofiles) return false;

			BKProfileData source = (BKProfileData)BKprofiledata[(int)index];
			BKProfileData pdata = New_Profile(source.Name, names);

			// The clone keeps the source's options instead of the defaults New_Profile set.
			pdata.BKoptions = (LanriZo.BKOptions[])source.BKoptions.Clone();

			BKprofiledata.Add(pdata);
			nprofiles++;

			Select_Profile(nprofiles - 1, true);

			return true;
		}

		public static bool Delete_Profile(uint index)
		{
			// Row 0 can never be deleted.
			if (index == 0 || index >= nprofiles) return false;

			BKprofiledata.RemoveAt((int)index);
			nprofiles--;

			// The deleted row selects the default profile; a later row moves up one.
			if (selected_profile == index)
				Select_Profile(0U, true);
			else if (selected_profile > index)
				selected_profile--;

			return true;
		}

		//-----------------------------------------------------------------------
		//	Load / Save profiles
		//-----------------------------------------------------------------------
		//
		//	A profile's options go through LanriZo.Save_BKOptions / Load_BKOptionss, which work
		//	on LanriZo.BKoptions, so that array stands in for the profile's while they run.
		//
		public static void Save_Profiles(BinaryWriter bw)
		{
			LanriZo.BKOptions[] current = LanriZo.BKoptions;

			try
			{
				// The file layout is the profile count, then for each row its name, its aircraft
				// count, each name and finally its options.
				bw.Write(nprofiles);

				for (int i = 0; i < (int)nprofiles; i++)
				{
					BKProfileData pdata = (BKProfileData)BKprofiledata[i];

					bw.Write(pdata.Name);
					bw.Write(pdata.NAircraftTypes);
					foreach (string name in pdata.AircraftTypes) bw.Write(name);

					// The row's array is shared with the stored struct, so nothing needs to be
					// written back into the list.
					LanriZo.BKoptions = pdata.BKoptions;
					LanriZo.Save_BKOptions(bw);
				}
			}
			catch
			{
			}

			// Restored whether or not a write failed inside the try.
			LanriZo.BKoptions = current;
		}

		public static void Load_Profiles(BinaryReader br, float version, uint minor_version)
		{
			LanriZo.BKOptions[] current = LanriZo.BKoptions;

			try
			{
				uint n = br.ReadUInt32();

				// Row 0 of the file replaces the default profile; what was read before a failure
				// is kept.
				for (uint i = 0; i < n; i++)
				{
					string name = br.ReadString();
					uint ntypes = br.ReadUInt32();
					ArrayList names = new ArrayList();
					for (uint j = 0; j < ntypes; j++) names.Add(br.ReadString());

					BKProfileData pdata = New_Profile(name, names);

					// Rows read from the file overwrite existing rows in place and are appended
					// past the end. Rows in memory beyond the file's count stay as they were.
					if (i < nprofiles)
						BKprofiledata[(int)i] = pdata;
					else
					{
						BKprofiledata.Add(pdata);
						nprofiles++;
					}

					// The array reference was stored in the list just above, so filling it here
					// also fills the stored row.
					LanriZo.BKoptions = pdata.BKoptions;
					LanriZo.Load_BKOptionss(br, version, minor_version);
				}
			}
			catch
			{
			}

			// The live options return to what they were; a Select_Profile call is needed to apply
			// a loaded row.
			LanriZo.BKoptions = current;
		}
	}
}
