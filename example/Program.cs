/*
 * Shows the communication settings dialog modally, then prints one of three things: that it was
 * cancelled, the serial RTU parameters, or the TCP address and port, depending on the mode the
 * dialog reports.
 */
using System;
using System.Windows.Forms;
using USB_Communication_18F4550;

class Program
{
	[STAThread]
	static void Main()
	{
		CommunicationSettingsDialog dialog = new CommunicationSettingsDialog();
		if (dialog.ShowDialog(null) != DialogResult.OK) Console.WriteLine("Cancelled");
		else if (dialog.mode() == CommunicationSettingsDialog.Connection_t.RTU)
			Console.WriteLine("RTU port={0} baud={1} data={2} parity={3} stop={4} id={5}", dialog.RtuPort(), dialog.RtuBaud(), dialog.RtuDataBits(), dialog.parity(), dialog.RtuStopBits(), dialog.nodeID());
		else
			Console.WriteLine("TCP address={0} port={1}", dialog.TcpAddr(), dialog.TcpPort());
	}
}
