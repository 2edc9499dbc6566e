/*
 * A modal WinForms dialog that collects either Modbus serial (RS485) settings or a TCP address and
 * port. The constructor fills each serial combo from a static array. The accessor methods map the
 * selected index back into that same array, so item order and array order must stay aligned.
 * ShowDialog refreshes the serial port list before every display. The two radio handlers enable
 * one group of inputs and disable the other. The caller reads the chosen values through the
 * accessors after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data.OleDb;
using Unme.Common;


namespace USB_Communication_18F4550
{
	public class CommunicationSettingsDialog : System.Windows.Forms.Form {
		public enum Connection_t 
		{
			USB,
			RTU,
			TCP
		}
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown id_numeric;
		private System.Windows.Forms.ComboBox rtu_stop_bits_combo;
		private System.Windows.Forms.Label label8;
		private static int[] BAUD = {9600, 19200};
		private static Parity[] PARITY_CODES = {Parity.None, Parity.Even, Parity.Odd};
		private static string PARITY_VALUES = "NEO";
		private static int[] DATA_BITS = {5, 6, 7, 8};
		private System.Windows.Forms.ComboBox rtu_parity_combo;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox tcp_ipaddr;		
		private static System.IO.Ports.StopBits[] STOP_BITS = {StopBits.One, StopBits.Two};
		public static int idioma;
		private System.Windows.Forms.Button conectar_button;
		private System.Windows.Forms.Button cancelar_button;
		private System.Windows.Forms.RadioButton RTU_radio;
		private System.Windows.Forms.RadioButton TCP_radio;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox rtu_baud_combo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox rtu_port_combo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown tcp_port_numeric;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox rtu_data_bits_combo;
		private System.Windows.Forms.Label label6;

		private string[] ports = null;


		private System.ComponentModel.Container components = null;

		public CommunicationSettingsDialog()
		{
			// If any setup step throws, the half-built form is disposed before the exception is
			// rethrown.
			try
			{	
				InitializeComponent();
				// Items are added in array order so that a combo's SelectedIndex equals the array
				// index used by RtuBaud, RtuDataBits, RtuStopBits and parity.
				for(int i=0;i<BAUD.Length;i++) rtu_baud_combo.Items.Add(Convert.ToString(BAUD[i]));
				for(int i=0;i<DATA_BITS.Length;i++) rtu_data_bits_combo.Items.Add(Convert.ToString(DATA_BITS[i]));
				for(int i=0;i<STOP_BITS.Length;i++) rtu_stop_bits_combo.Items.Add(Convert.ToString(STOP_BITS[i]));
				// Convert.ToString on an enum value yields its name, so the parity list shows
				// entries such as "None".
				for(int i=0;i<PARITY_CODES.Length;i++) rtu_parity_combo.Items.Add(Convert.ToString(PARITY_CODES[i]));
				
				rtu_baud_combo.SelectedIndex = 0;
				rtu_data_bits_combo.SelectedIndex = 3;
				// The defaults come from the arrays: index 3 of DATA_BITS is 8 and index 1 of
				// STOP_BITS is StopBits.Two. Together with 9600 baud and Parity.None this gives
				// 9600 8N2.
				rtu_stop_bits_combo.SelectedIndex = 1;
				rtu_parity_combo.SelectedIndex = 0;
				tcp_port_numeric.Maximum = ushort.MaxValue;
				// Checking the radio raises CheckedChanged, which runs RTU_radio_CheckedChanged
				// and disables the TCP inputs from the start.
				RTU_radio.Checked = true;
				id_numeric.Value = 1;
			}
			catch { base.Dispose(true); throw; }
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			// Re-enumerating on each show picks up serial ports added since the last time the
			// dialog opened.
			enumerateSerialPorts();
			// With no ports found, nothing is selected and RtuPort returns null.
			if (rtu_port_combo.Items.Count!=0) rtu_port_combo.SelectedIndex=0;
			return base.ShowDialog(owner);
		}

		/// <summary>
		/// Any state other than the RTU radio being checked reports TCP.
		/// </summary>
		public Connection_t mode()
		{
			if(RTU_radio.Checked) return Connection_t.RTU;
			else return Connection_t.TCP;
		}

		public string RtuPort() {return (string)rtu_port_combo.SelectedItem;}
		/// <summary>
		/// Relies on an item being selected; the constructor selects index 0, so this returns 9600
		/// by default.
		/// </summary>
		public int RtuBaud() {return BAUD[rtu_baud_combo.SelectedIndex];}
		
		public int RtuDataBits() {return DATA_BITS[rtu_data_bits_combo.SelectedIndex];}
		public StopBits RtuStopBits() {return STOP_BITS[rtu_stop_bits_combo.SelectedIndex];}
		public Parity parity() {return PARITY_CODES[rtu_parity_combo.SelectedIndex];}
		
		/// <summary>
		/// NumericUpDown keeps its default 0 to 100 range here, so the value fits in a byte.
		/// </summary>
		public byte nodeID() {return (byte)id_numeric.Value;}


		public string TcpAddr() {return tcp_ipaddr.Text;}
		/// <summary>
		/// The decimal value is bounded by Maximum, 65535, so the cast to int keeps it exact.
		/// </summary>
		public int TcpPort() {return (int) tcp_port_numeric.Value;}

		/// <summary>
		/// The owned components are disposed first, and the base call sits in finally so it still
		/// runs if that disposal throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else 
			{
				base.Dispose(false);
			}
		}


		private void enumerateSerialPorts() {
			rtu_port_combo.Items.Clear();
			// The names are kept in the ports field as well as copied into the combo.
			ports = SerialPort.GetPortNames();			
			for(int i=0; i<ports.Length; i++) rtu_port_combo.Items.Add(ports[i]);

		}

		private void InitializeComponent()
		{
            this.conectar_button = new System.Windows.Forms.Button();
            this.cancelar_button = new System.Windows.Forms.Button();
            this.RTU_radio = new System.Windows.Forms.RadioButton();
            this.TCP_radio = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.rtu_parity_combo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.id_numeric = new System.Windows.Forms.NumericUpDown();
            this.rtu_stop_bits_combo = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.rtu_data_bits_combo = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.rtu_baud_combo = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.rtu_port_combo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tcp_ipaddr = new System.Windows.Forms.TextBox();
            this.tcp_port_numeric = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.id_numeric)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcp_port_numeric)).BeginInit();
            this.SuspendLayout();
            // 
            // conectar_button
            // 
            this.conectar_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.conectar_button.Location = new System.Drawing.Point(218, 220);
            this.conectar_button.Name = "conectar_button";
            this.conectar_button.Size = new System.Drawing.Size(75, 23);
            this.conectar_button.TabIndex = 0;
            this.conectar_button.Text = "Connect";
            this.conectar_button.UseVisualStyleBackColor = true;
            // 
            // cancelar_button
            // 
            this.cancelar_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelar_button.Location = new System.Drawing.Point(127, 220);
            this.cancelar_button.Name = "cancelar_button";
            this.cancelar_button.Size = new System.Drawing.Size(75, 23);
            this.cancelar_button.TabIndex = 11;
            this.cancelar_button.Text = "Cancel";
            this.cancelar_button.UseVisualStyleBackColor = true;
            // 
            // RTU_radio
            // 
            this.RTU_radio.AutoSize = true;
            this.RTU_radio.Location = new System.Drawing.Point(22, 12);
            this.RTU_radio.Name = "RTU_radio";
            this.RTU_radio.Size = new System.Drawing.Size(99, 17);
            this.RTU_radio.TabIndex = 2;
            this.RTU_radio.TabStop = true;
            this.RTU_radio.Text = "Modbus RS485";
            this.RTU_radio.UseVisualStyleBackColor = true;
            this.RTU_radio.CheckedChanged += new System.EventHandler(this.RTU_radio_CheckedChanged);
            // 
            // TCP_radio
            // 
            this.TCP_radio.AutoSize = true;
            this.TCP_radio.Location = new System.Drawing.Point(187, 12);
            this.TCP_radio.Name = "TCP_radio";
            this.TCP_radio.Size = new System.Drawing.Size(106, 17);
            this.TCP_radio.TabIndex = 3;
            this.TCP_radio.TabStop = true;
            this.TCP_radio.Text = "Modbus Ethernet";
            this.TCP_radio.UseVisualStyleBackColor = true;
            this.TCP_radio.CheckedChanged += new System.EventHandler(this.TCP_radio_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.rtu_parity_combo);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.id_numeric);
            this.groupBox1.Controls.Add(this.rtu_stop_bits_combo);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.rtu_data_bits_combo);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.rtu_baud_combo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.rtu_port_combo);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(12, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(281, 103);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "RTU - RS485";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(179, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(21, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "ID:";
            // 
            // rtu_parity_combo
            // 
            this.rtu_parity_combo.FormattingEnabled = true;
            this.rtu_parity_combo.Location = new System.Drawing.Point(68, 72);
            this.rtu_parity_combo.Name = "rtu_parity_combo";
            this.rtu_parity_combo.Size = new System.Drawing.Size(98, 21);
            this.rtu_parity_combo.TabIndex = 13;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "Parity:";
            // 
            // id_numeric
            // 
            this.id_numeric.Location = new System.Drawing.Point(217, 18);
            this.id_numeric.Name = "id_numeric";
            this.id_numeric.Size = new System.Drawing.Size(51, 20);
            this.id_numeric.TabIndex = 9;
            this.id_numeric.ValueChanged += new System.EventHandler(this.id_numeric_ValueChanged);
            // 
            // rtu_stop_bits_combo
            // 
            this.rtu_stop_bits_combo.FormattingEnabled = true;
            this.rtu_stop_bits_combo.Location = new System.Drawing.Point(217, 69);
            this.rtu_stop_bits_combo.Name = "rtu_stop_bits_combo";
            this.rtu_stop_bits_combo.Size = new System.Drawing.Size(51, 21);
            this.rtu_stop_bits_combo.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(179, 72);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Stop:";
            // 
            // rtu_data_bits_combo
            // 
            this.rtu_data_bits_combo.FormattingEnabled = true;
            this.rtu_data_bits_combo.Location = new System.Drawing.Point(217, 44);
            this.rtu_data_bits_combo.Name = "rtu_data_bits_combo";
            this.rtu_data_bits_combo.Size = new System.Drawing.Size(51, 21);
            this.rtu_data_bits_combo.TabIndex = 6;
            this.rtu_data_bits_combo.SelectedIndexChanged += new System.EventHandler(this.rtu_data_bits_combo_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AllowDrop = true;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(179, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Data:";
            // 
            // rtu_baud_combo
            // 
            this.rtu_baud_combo.FormattingEnabled = true;
            this.rtu_baud_combo.Location = new System.Drawing.Point(68, 44);
            this.rtu_baud_combo.Name = "rtu_baud_combo";
            this.rtu_baud_combo.Size = new System.Drawing.Size(98, 21);
            this.rtu_baud_combo.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Baud Rate:";
            // 
            // rtu_port_combo
            // 
            this.rtu_port_combo.FormattingEnabled = true;
            this.rtu_port_combo.Location = new System.Drawing.Point(68, 17);
            this.rtu_port_combo.Name = "rtu_port_combo";
            this.rtu_port_combo.Size = new System.Drawing.Size(98, 21);
            this.rtu_port_combo.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Port:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tcp_ipaddr);
            this.groupBox2.Controls.Add(this.tcp_port_numeric);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 147);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(281, 62);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TCP/IP - Ethernet";
            // 
            // tcp_ipaddr
            // 
            this.tcp_ipaddr.Location = new System.Drawing.Point(68, 25);
            this.tcp_ipaddr.Name = "tcp_ipaddr";
            this.tcp_ipaddr.Size = new System.Drawing.Size(176, 20);
            this.tcp_ipaddr.TabIndex = 11;
            // 
            // tcp_port_numeric
            // 
            this.tcp_port_numeric.Location = new System.Drawing.Point(75, 43);
            this.tcp_port_numeric.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.tcp_port_numeric.Name = "tcp_port_numeric";
            this.tcp_port_numeric.Size = new System.Drawing.Size(61, 20);
            this.tcp_port_numeric.TabIndex = 10;
            this.tcp_port_numeric.Value = new decimal(new int[] {
            502,
            0,
            0,
            0});
            this.tcp_port_numeric.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "TCP Port:";
            this.label3.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "IP:";
            // 
            // CommunicationSettingsDialog
            // 
            this.AcceptButton = this.conectar_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelar_button;
            this.ClientSize = new System.Drawing.Size(308, 255);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.TCP_radio);
            this.Controls.Add(this.RTU_radio);
            this.Controls.Add(this.cancelar_button);
            this.Controls.Add(this.conectar_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(350, 290);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(298, 283);
            this.Name = "CommunicationSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comunication parameters";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.id_numeric)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcp_port_numeric)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}


		private void USB_radio_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Switching radios fires CheckedChanged on both buttons, so each handler acts only when
		/// its own button has become checked.
		/// </summary>
		private void RTU_radio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RTU_radio.Checked)
			{
				this.tcp_ipaddr.Enabled = false;
				this.tcp_port_numeric.Enabled = false;
				this.rtu_port_combo.Enabled = true;
				this.rtu_baud_combo.Enabled = true;
				this.rtu_data_bits_combo.Enabled = true;
				this.rtu_stop_bits_combo.Enabled = true;
				this.id_numeric.Enabled = true;
				this.rtu_parity_combo.Enabled = true;

			}
		}

		private void TCP_radio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mirrors the RTU handler: it enables the address and port inputs and disables every
			// serial input, including the node ID.
			if(TCP_radio.Checked)
			{
				this.tcp_ipaddr.Enabled = true;
				this.tcp_port_numeric.Enabled = true;
				this.rtu_port_combo.Enabled = false;
				this.rtu_baud_combo.Enabled = false;
				this.rtu_data_bits_combo.Enabled = false;
				this.rtu_stop_bits_combo.Enabled = false;
				this.id_numeric.Enabled = false;
				this.rtu_parity_combo.Enabled = false;
			}
		}

		private void id_numeric_ValueChanged(object sender, System.EventArgs e)
		{

		}

		private void rtu_data_bits_combo_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}



	}
}
