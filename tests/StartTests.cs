/*
 * Checks the main window at a first start and the settings file: exit writes LANRIZO.DAT in the
 * FSI folder, a new start restores the unit No.2 choices and the window place from it, and a copy
 * with a raised version or minor version is ignored so the defaults return.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LANRIZO.Tests
{
	public class StartTests : ProgramTest
	{
		[Fact]
		public void Start_fills_the_device_boxes_and_read_outs()
		{
			Ui.Fresh();
			BKForm form = Ui.Start();

			Ui.Run(() =>
			{
				foreach (string box in new[] { "BK1_Audio_Device_ComboBox", "BK2_Audio_Device_ComboBox", "BK3_Audio_Device_ComboBox" })
				{
					ComboBox devices = Ui.Field<ComboBox>(form, box);
					// Each of the three unit boxes lists the no-device entry first, then the
					// outputs, and starts on entry 0.
					Assert.Equal(new object[] { "No Audio Device Assigned", "Stand-in Output 1", "Stand-in Output 2" }, devices.Items.Cast<object>());
					Assert.Equal(0, devices.SelectedIndex);
				}
				Assert.Equal("Opus FSI - LanriZo Control", form.Text);
				Assert.Equal("Unknown", Ui.Field<TextBox>(form, "Aircraft_Type_TextBox").Text);
				Assert.Equal("Default Profile", Ui.Field<TextBox>(form, "Profile_TextBox").Text);
				Assert.Equal("All Aircraft", Ui.Field<ComboBox>(form, "Aircraft_List_ComboBox").Text);
				Assert.Equal("Control Enabled", Ui.Field<TextBox>(form, "Control_State_TextBox").Text);
			});

			Ui.Exit(form);
		}

		[Fact]
		public void Exit_saves_the_settings_and_a_new_start_reads_them_back()
		{
			Ui.Fresh();
			BKForm form = Ui.Start();
			Ui.Run(() =>
			{
				Ui.Field<CheckBox>(form, "BK2_Enable_CheckBox").Checked = true;
				Ui.Field<ComboBox>(form, "BK2_DHM_Axis_ComboBox").SelectedIndex = 2;
				Ui.Field<ComboBox>(form, "BK2_Audio_Device_ComboBox").SelectedIndex = 2;
				form.Location = new Point(120, 80);
			});
			Ui.Exit(form);
			// Exit writes the file, so its presence is checked before the next start reads it.
			Assert.True(File.Exists(Ui.Fsi("LANRIZO.DAT")));

			form = Ui.Start();
			Ui.Run(() =>
			{
				Assert.True(Ui.Field<CheckBox>(form, "BK2_Enable_CheckBox").Checked);
				Assert.Equal(2, Ui.Field<ComboBox>(form, "BK2_DHM_Axis_ComboBox").SelectedIndex);
				Assert.Equal(2, Ui.Field<ComboBox>(form, "BK2_Audio_Device_ComboBox").SelectedIndex);
				Assert.False(Ui.Field<CheckBox>(form, "BK1_Enable_CheckBox").Checked);
				Assert.Equal(new Point(120, 80), form.Location);
			});
			Ui.Exit(form);

			// A file from a newer version, or a newer minor version, is ignored
			byte[] saved = File.ReadAllBytes(Ui.Fsi("LANRIZO.DAT"));
			// Each change writes a raised value into a fresh copy of the saved bytes, VERSION +
			// 0.01 at byte 1 or MINOR_VERSION + 1 at byte 5, so only one field differs from the
			// saved file.
			foreach (Action<byte[]> newer in new Action<byte[]>[]
			{
				data => BitConverter.GetBytes(BKForm.VERSION + 0.01f).CopyTo(data, 1),
				data => BitConverter.GetBytes(BKForm.MINOR_VERSION + 1).CopyTo(data, 5),
			})
			{
				byte[] data = (byte[])saved.Clone();
				newer(data);
				File.WriteAllBytes(Ui.Fsi("LANRIZO.DAT"), data);

				form = Ui.Start();
				Ui.Run(() =>
				{
					// Back at their defaults, as on a first start.
					Assert.False(Ui.Field<CheckBox>(form, "BK2_Enable_CheckBox").Checked);
					Assert.Equal(0, Ui.Field<ComboBox>(form, "BK2_Audio_Device_ComboBox").SelectedIndex);
				});
				Ui.Exit(form);
			}
		}
	}
}
