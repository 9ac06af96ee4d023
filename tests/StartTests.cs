using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LANRIZO.Tests
{
	public class StartTests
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
	}
}
