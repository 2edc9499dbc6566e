/*
 * These tests drive the settings dialog through its named child controls. One helper finds a
 * control by name, and another closes a modal showing by clicking a button once the dialog
 * appears. The tests check that the port list stays correct across repeated showings, that the RTU
 * getters return defaults and then follow the selections, and that switching radio buttons changes
 * which controls are enabled.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using USB_Communication_18F4550;
using Xunit;

public class CommunicationSettingsDialogTests
{
	static T Find<T>(Form dialog, string name) where T : Control
	{
		// Single throws when no control or more than one control has the name, so a renamed
		// control fails the test here rather than later.
		return (T)dialog.Controls.Find(name, true).Single();
	}

	static DialogResult ShowAndClick(CommunicationSettingsDialog dialog, string button)
	{
		EventHandler click = null;
		// The handler removes itself so that a second ShowAndClick on the same dialog does not
		// click twice. BeginInvoke delays the click until the Shown event has returned and the
		// modal loop is running.
		click = (sender, e) => { dialog.Shown -= click; dialog.BeginInvoke((MethodInvoker)Find<Button>(dialog, button).PerformClick); };
		dialog.Shown += click;
		return dialog.ShowDialog(null);
	}

	[Fact]
	public void OpeningListsPortsAndButtonsCloseIt()
	{
		using (CommunicationSettingsDialog dialog = new CommunicationSettingsDialog())
		{
			ComboBox ports = Find<ComboBox>(dialog, "rtu_port_combo");
			string[] names = SerialPort.GetPortNames();
			Assert.Equal(DialogResult.OK, ShowAndClick(dialog, "conectar_button"));
			Assert.Equal(names, ports.Items.Cast<string>());
			Assert.Equal(names.FirstOrDefault(), dialog.RtuPort());
			Assert.Equal(DialogResult.Cancel, ShowAndClick(dialog, "cancelar_button"));
			// After a second showing, the list must still equal the port names, with no entries
			// appended twice.
			Assert.Equal(names, ports.Items.Cast<string>());
		}
	}

	[Fact]
	public void Rs485ReturnsDefaultsThenTheUsersChoices()
	{
		using (CommunicationSettingsDialog dialog = new CommunicationSettingsDialog())
		{
			Assert.Equal(CommunicationSettingsDialog.Connection_t.RTU, dialog.mode());
			Assert.Equal(9600, dialog.RtuBaud());
			Assert.Equal(8, dialog.RtuDataBits());
			Assert.Equal(Parity.None, dialog.parity());
			Assert.Equal(StopBits.Two, dialog.RtuStopBits());
			Assert.Equal(1, dialog.nodeID());

			Find<ComboBox>(dialog, "rtu_baud_combo").SelectedIndex = 1;
			Find<ComboBox>(dialog, "rtu_data_bits_combo").SelectedIndex = 0;
			Find<ComboBox>(dialog, "rtu_parity_combo").SelectedIndex = 2;
			ComboBox stop = Find<ComboBox>(dialog, "rtu_stop_bits_combo");
			// Setting SerialPort.StopBits throws for values it rejects, such as StopBits.None, so
			// this loop proves every stop-bits option maps to a usable value.
			using (SerialPort port = new SerialPort())
				for (int i = 0; i < stop.Items.Count; i++)
				{
					stop.SelectedIndex = i;
					port.StopBits = dialog.RtuStopBits();
				}
			stop.SelectedIndex = 0;
			Find<NumericUpDown>(dialog, "id_numeric").Value = 17;
			Assert.Equal(19200, dialog.RtuBaud());
			Assert.Equal(5, dialog.RtuDataBits());
			Assert.Equal(Parity.Odd, dialog.parity());
			Assert.Equal(StopBits.One, dialog.RtuStopBits());
			Assert.Equal(17, dialog.nodeID());
		}
	}

	[Fact]
	public void EthernetSwitchesTheEnabledControls()
	{
		using (CommunicationSettingsDialog dialog = new CommunicationSettingsDialog())
		{
			TextBox address = Find<TextBox>(dialog, "tcp_ipaddr");
			string[] rtu = { "rtu_port_combo", "rtu_baud_combo", "rtu_data_bits_combo", "rtu_stop_bits_combo", "rtu_parity_combo", "id_numeric" };

			Find<RadioButton>(dialog, "TCP_radio").Checked = true;
			address.Text = "127.0.0.1";
			Assert.Equal(CommunicationSettingsDialog.Connection_t.TCP, dialog.mode());
			Assert.True(address.Enabled);
			Assert.All(rtu, name => Assert.False(Find<Control>(dialog, name).Enabled));
			Assert.Equal("127.0.0.1", dialog.TcpAddr());
			Assert.Equal(502, dialog.TcpPort());

			Find<RadioButton>(dialog, "RTU_radio").Checked = true;
			Assert.Equal(CommunicationSettingsDialog.Connection_t.RTU, dialog.mode());
			Assert.False(address.Enabled);
			Assert.All(rtu, name => Assert.True(Find<Control>(dialog, name).Enabled));
		}
	}
}
