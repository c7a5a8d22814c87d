/*
 * A Windows Forms client that opens a TCP connection to a user-entered IPv4 address and port,
 * sends text commands ending in a newline, and shows the replies line by line. OPEN calls
 * SocketOpen, sends two setup commands and starts a timer; each tick polls the socket and decodes
 * the received bytes into a work label and a list. The connection lives in m_TcpClient and
 * m_NetworkStream, and PDSA_CommButtonEnable mirrors its state by toggling controls and status
 * icons. A failed send closes the socket and returns the form to its start state. The four address
 * parts and the port are read from, and saved to, a text file beside the executable.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace PDSA_Socket {
	/// <summary>
	/// All handlers, the timer ticks included, run on the UI thread, so the blocking Connect and
	/// the Thread.Sleep calls freeze the window while they run.
	/// </summary>
	public class PDSA_Socket : System.Windows.Forms.Form
	{
		public PDSA_Socket()
		{
			InitializeComponent();
		}

		// SOCKET通信管理用
		private TcpClient				m_TcpClient;
		private NetworkStream 			m_NetworkStream;
		/// <summary>
		/// Kept as a field so its state lasts between timer ticks: the first byte of a two-byte
		/// character waits in the decoder until the second byte arrives, even in a later read.
		/// </summary>
		private Decoder					m_RcvDecoder = Encoding.GetEncoding(932).GetDecoder();

		// IP、Portファイル保存用ファイル名
		private String					m_IpFileName;
		private System.Windows.Forms.Timer  timerSocket;
		private System.Windows.Forms.GroupBox  groupBoxConnect;
		private System.Windows.Forms.Label  label1;
		private System.Windows.Forms.GroupBox  groupBoxOutput;
		private System.Windows.Forms.GroupBox  groupBoxPreset;
		private System.Windows.Forms.GroupBox  groupBoxMonitor;
		private System.Windows.Forms.GroupBox  groupBoxSend;
		private System.Windows.Forms.GroupBox  groupBoxReceive;
		private System.Windows.Forms.NumericUpDown  NumericPortNoUpDown;

		private System.Windows.Forms.TextBox  TextIpAddr3Bx;

		private System.Windows.Forms.TextBox  TextIpAddr2Bx;

		private System.Windows.Forms.TextBox  TextIpAddr1Bx;

		private System.Windows.Forms.TextBox  TextIpAddr0Bx;

		private System.Windows.Forms.Label  label2;
		private System.Windows.Forms.PictureBox  PictureOffBox;
		private System.Windows.Forms.PictureBox  PictureOnOfBox;
		private System.Windows.Forms.PictureBox  PictureOnBox;
		private System.Windows.Forms.Button  CommandDevCloseBt;
		private System.Windows.Forms.Button  CommandDevOpenBt;
		private System.Windows.Forms.Button  CommandOutOffBt;
		private System.Windows.Forms.Button  CommandOutOnBt;
		private System.Windows.Forms.Button  CommandPreset1Bt;
		private System.Windows.Forms.Button  CommandPreset3Bt;
		private System.Windows.Forms.Button  CommandPreset2Bt;
		private System.Windows.Forms.Button  CommandMoniCurrBt;
		private System.Windows.Forms.Button  CommandMoniVoltBt;
		private System.Windows.Forms.Button  CommandInformationBt;
		private System.Windows.Forms.Button  CommandRatedBt;
		private System.Windows.Forms.Button  CommandRemOffBt;
		private System.Windows.Forms.Button  CommandSaveBt;
		private System.Windows.Forms.TextBox  TextSendBx;
		private System.Windows.Forms.Button  CommandSendBt;
		private System.Windows.Forms.Label  LabelReciveWork;
		private System.Windows.Forms.Button  CommandClearBt;
		private System.Windows.Forms.ListBox  ListReceiveBx;

		private System.ComponentModel.IContainer  components;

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

#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager  resources = new System.ComponentModel.ComponentResourceManager(typeof(PDSA_Socket));
			this.groupBoxConnect = new System.Windows.Forms.GroupBox();
			this.CommandSaveBt = new System.Windows.Forms.Button();
			this.PictureOffBox = new System.Windows.Forms.PictureBox();
			this.PictureOnOfBox = new System.Windows.Forms.PictureBox();
			this.PictureOnBox = new System.Windows.Forms.PictureBox();
			this.CommandDevCloseBt = new System.Windows.Forms.Button();
			this.CommandDevOpenBt = new System.Windows.Forms.Button();
			this.NumericPortNoUpDown = new System.Windows.Forms.NumericUpDown();
			this.TextIpAddr3Bx = new System.Windows.Forms.TextBox();
			this.TextIpAddr2Bx = new System.Windows.Forms.TextBox();
			this.TextIpAddr1Bx = new System.Windows.Forms.TextBox();
			this.TextIpAddr0Bx = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxOutput = new System.Windows.Forms.GroupBox();
			this.CommandOutOffBt = new System.Windows.Forms.Button();
			this.CommandOutOnBt = new System.Windows.Forms.Button();
			this.groupBoxPreset = new System.Windows.Forms.GroupBox();
			this.CommandPreset3Bt = new System.Windows.Forms.Button();
			this.CommandPreset2Bt = new System.Windows.Forms.Button();
			this.CommandPreset1Bt = new System.Windows.Forms.Button();
			this.groupBoxMonitor = new System.Windows.Forms.GroupBox();
			this.CommandMoniCurrBt = new System.Windows.Forms.Button();
			this.CommandMoniVoltBt = new System.Windows.Forms.Button();
			this.groupBoxSend = new System.Windows.Forms.GroupBox();
			this.TextSendBx = new System.Windows.Forms.TextBox();
			this.CommandSendBt = new System.Windows.Forms.Button();
			this.groupBoxReceive = new System.Windows.Forms.GroupBox();
			this.ListReceiveBx = new System.Windows.Forms.ListBox();
			this.LabelReciveWork = new System.Windows.Forms.Label();
			this.CommandClearBt = new System.Windows.Forms.Button();
			this.CommandInformationBt = new System.Windows.Forms.Button();
			this.CommandRatedBt = new System.Windows.Forms.Button();
			this.CommandRemOffBt = new System.Windows.Forms.Button();
			this.timerSocket = new System.Windows.Forms.Timer(this.components);
			this.groupBoxConnect.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureOffBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureOnOfBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureOnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericPortNoUpDown)).BeginInit();
			this.groupBoxOutput.SuspendLayout();
			this.groupBoxPreset.SuspendLayout();
			this.groupBoxMonitor.SuspendLayout();
			this.groupBoxSend.SuspendLayout();
			this.groupBoxReceive.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxConnect
			// 
			this.groupBoxConnect.Controls.Add(this.CommandSaveBt);
			this.groupBoxConnect.Controls.Add(this.PictureOffBox);
			this.groupBoxConnect.Controls.Add(this.PictureOnOfBox);
			this.groupBoxConnect.Controls.Add(this.PictureOnBox);
			this.groupBoxConnect.Controls.Add(this.CommandDevCloseBt);
			this.groupBoxConnect.Controls.Add(this.CommandDevOpenBt);
			this.groupBoxConnect.Controls.Add(this.NumericPortNoUpDown);
			this.groupBoxConnect.Controls.Add(this.TextIpAddr3Bx);
			this.groupBoxConnect.Controls.Add(this.TextIpAddr2Bx);
			this.groupBoxConnect.Controls.Add(this.TextIpAddr1Bx);
			this.groupBoxConnect.Controls.Add(this.TextIpAddr0Bx);
			this.groupBoxConnect.Controls.Add(this.label2);
			this.groupBoxConnect.Controls.Add(this.label1);
			this.groupBoxConnect.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxConnect.Location = new System.Drawing.Point(14, 11);
			this.groupBoxConnect.Name = "groupBoxConnect";
			this.groupBoxConnect.Size = new System.Drawing.Size(495, 73);
			this.groupBoxConnect.TabIndex = 0;
			this.groupBoxConnect.TabStop = false;
			this.groupBoxConnect.Text = "Connect";
			// 
			// CommandSaveBt
			// 
			this.CommandSaveBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandSaveBt.Location = new System.Drawing.Point(438, 24);
			this.CommandSaveBt.Name = "CommandSaveBt";
			this.CommandSaveBt.Size = new System.Drawing.Size(51, 24);
			this.CommandSaveBt.TabIndex = 7;
			this.CommandSaveBt.Text = "SAVE";
			this.CommandSaveBt.UseVisualStyleBackColor = true;
			this.CommandSaveBt.Click += new System.EventHandler(this.CommandSaveBt_Click);
			// 
			// PictureOffBox
			// 
			this.PictureOffBox.Image = ((System.Drawing.Image)(resources.GetObject("PictureOffBox.Image")));
			this.PictureOffBox.Location = new System.Drawing.Point(303, 24);
			this.PictureOffBox.Name = "PictureOffBox";
			this.PictureOffBox.Size = new System.Drawing.Size(32, 32);
			this.PictureOffBox.TabIndex = 11;
			this.PictureOffBox.TabStop = false;
			// 
			// PictureOnOfBox
			// 
			this.PictureOnOfBox.Image = ((System.Drawing.Image)(resources.GetObject("PictureOnOfBox.Image")));
			this.PictureOnOfBox.Location = new System.Drawing.Point(303, 24);
			this.PictureOnOfBox.Name = "PictureOnOfBox";
			this.PictureOnOfBox.Size = new System.Drawing.Size(32, 32);
			this.PictureOnOfBox.TabIndex = 10;
			this.PictureOnOfBox.TabStop = false;
			// 
			// PictureOnBox
			// 
			this.PictureOnBox.Image = ((System.Drawing.Image)(resources.GetObject("PictureOnBox.Image")));
			this.PictureOnBox.Location = new System.Drawing.Point(303, 24);
			this.PictureOnBox.Name = "PictureOnBox";
			this.PictureOnBox.Size = new System.Drawing.Size(32, 32);
			this.PictureOnBox.TabIndex = 9;
			this.PictureOnBox.TabStop = false;
			// 
			// CommandDevCloseBt
			// 
			this.CommandDevCloseBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandDevCloseBt.Location = new System.Drawing.Point(234, 41);
			this.CommandDevCloseBt.Name = "CommandDevCloseBt";
			this.CommandDevCloseBt.Size = new System.Drawing.Size(60, 24);
			this.CommandDevCloseBt.TabIndex = 6;
			this.CommandDevCloseBt.Text = "CLOSE";
			this.CommandDevCloseBt.UseVisualStyleBackColor = true;
			this.CommandDevCloseBt.Click += new System.EventHandler(this.CommandDevCloseBt_Click);
			// 
			// CommandDevOpenBt
			// 
			this.CommandDevOpenBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandDevOpenBt.Location = new System.Drawing.Point(234, 15);
			this.CommandDevOpenBt.Name = "CommandDevOpenBt";
			this.CommandDevOpenBt.Size = new System.Drawing.Size(60, 24);
			this.CommandDevOpenBt.TabIndex = 5;
			this.CommandDevOpenBt.Text = "OPEN";
			this.CommandDevOpenBt.UseVisualStyleBackColor = true;
			this.CommandDevOpenBt.Click += new System.EventHandler(this.CommandDevOpenBt_Click);
			// 
			// NumericPortNoUpDown
			// 
			this.NumericPortNoUpDown.Location = new System.Drawing.Point(92, 44);
			this.NumericPortNoUpDown.Maximum = new decimal(new int[] {65535, 0, 0, 0});
			this.NumericPortNoUpDown.Name = "NumericPortNoUpDown";
			this.NumericPortNoUpDown.Size = new System.Drawing.Size(84, 19);
			this.NumericPortNoUpDown.TabIndex = 4;
			this.NumericPortNoUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.NumericPortNoUpDown.Value = new decimal(new int[] {10001, 0, 0, 0});
			// 
			// TextIpAddr3Bx
			// 
			this.TextIpAddr3Bx.Location = new System.Drawing.Point(194, 18);
			this.TextIpAddr3Bx.Name = "TextIpAddr3Bx";
			this.TextIpAddr3Bx.Size = new System.Drawing.Size(32, 19);
			this.TextIpAddr3Bx.TabIndex = 3;
			this.TextIpAddr3Bx.Text = "1";
			this.TextIpAddr3Bx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextIpAddr3Bx.TextChanged += new System.EventHandler(this.TextIpAddrBx_TextChanged);
			this.TextIpAddr3Bx.Leave += new System.EventHandler(this.TextIpAddrBx_Leave);
			this.TextIpAddr3Bx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextIpAddrBx_KeyPress);
			// 
			// TextIpAddr2Bx
			// 
			this.TextIpAddr2Bx.Location = new System.Drawing.Point(160, 18);
			this.TextIpAddr2Bx.Name = "TextIpAddr2Bx";
			this.TextIpAddr2Bx.Size = new System.Drawing.Size(32, 19);
			this.TextIpAddr2Bx.TabIndex = 2;
			this.TextIpAddr2Bx.Text = "1";
			this.TextIpAddr2Bx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextIpAddr2Bx.TextChanged += new System.EventHandler(this.TextIpAddrBx_TextChanged);
			this.TextIpAddr2Bx.Leave += new System.EventHandler(this.TextIpAddrBx_Leave);
			this.TextIpAddr2Bx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextIpAddrBx_KeyPress);
			// 
			// TextIpAddr1Bx
			// 
			this.TextIpAddr1Bx.Location = new System.Drawing.Point(126, 18);
			this.TextIpAddr1Bx.Name = "TextIpAddr1Bx";
			this.TextIpAddr1Bx.Size = new System.Drawing.Size(32, 19);
			this.TextIpAddr1Bx.TabIndex = 1;
			this.TextIpAddr1Bx.Text = "168";
			this.TextIpAddr1Bx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextIpAddr1Bx.TextChanged += new System.EventHandler(this.TextIpAddrBx_TextChanged);
			this.TextIpAddr1Bx.Leave += new System.EventHandler(this.TextIpAddrBx_Leave);
			this.TextIpAddr1Bx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextIpAddrBx_KeyPress);
			// 
			// TextIpAddr0Bx
			// 
			this.TextIpAddr0Bx.Location = new System.Drawing.Point(92, 18);
			this.TextIpAddr0Bx.Name = "TextIpAddr0Bx";
			this.TextIpAddr0Bx.Size = new System.Drawing.Size(32, 19);
			this.TextIpAddr0Bx.TabIndex = 0;
			this.TextIpAddr0Bx.Text = "192";
			this.TextIpAddr0Bx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TextIpAddr0Bx.TextChanged += new System.EventHandler(this.TextIpAddrBx_TextChanged);
			this.TextIpAddr0Bx.Leave += new System.EventHandler(this.TextIpAddrBx_Leave);
			this.TextIpAddr0Bx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextIpAddrBx_KeyPress);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(23, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(46, 12);
			this.label2.TabIndex = 1;
			this.label2.Text = "Port No.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(23, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "IP Address";
			// 
			// groupBoxOutput
			// 
			this.groupBoxOutput.Controls.Add(this.CommandOutOffBt);
			this.groupBoxOutput.Controls.Add(this.CommandOutOnBt);
			this.groupBoxOutput.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxOutput.Location = new System.Drawing.Point(14, 90);
			this.groupBoxOutput.Name = "groupBoxOutput";
			this.groupBoxOutput.Size = new System.Drawing.Size(100, 50);
			this.groupBoxOutput.TabIndex = 1;
			this.groupBoxOutput.TabStop = false;
			this.groupBoxOutput.Text = "Output";
			// 
			// CommandOutOffBt
			// 
			this.CommandOutOffBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandOutOffBt.Location = new System.Drawing.Point(53, 18);
			this.CommandOutOffBt.Name = "CommandOutOffBt";
			this.CommandOutOffBt.Size = new System.Drawing.Size(41, 24);
			this.CommandOutOffBt.TabIndex = 1;
			this.CommandOutOffBt.Text = "OFF";
			this.CommandOutOffBt.UseVisualStyleBackColor = true;
			this.CommandOutOffBt.Click += new System.EventHandler(this.CommandOutOffBt_Click);
			// 
			// CommandOutOnBt
			// 
			this.CommandOutOnBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandOutOnBt.Location = new System.Drawing.Point(10, 18);
			this.CommandOutOnBt.Name = "CommandOutOnBt";
			this.CommandOutOnBt.Size = new System.Drawing.Size(41, 24);
			this.CommandOutOnBt.TabIndex = 0;
			this.CommandOutOnBt.Text = "ON";
			this.CommandOutOnBt.UseVisualStyleBackColor = true;
			this.CommandOutOnBt.Click += new System.EventHandler(this.CommandOutOnBt_Click);
			// 
			// groupBoxPreset
			// 
			this.groupBoxPreset.Controls.Add(this.CommandPreset3Bt);
			this.groupBoxPreset.Controls.Add(this.CommandPreset2Bt);
			this.groupBoxPreset.Controls.Add(this.CommandPreset1Bt);
			this.groupBoxPreset.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxPreset.Location = new System.Drawing.Point(120, 90);
			this.groupBoxPreset.Name = "groupBoxPreset";
			this.groupBoxPreset.Size = new System.Drawing.Size(96, 50);
			this.groupBoxPreset.TabIndex = 2;
			this.groupBoxPreset.TabStop = false;
			this.groupBoxPreset.Text = "Preset";
			// 
			// CommandPreset3Bt
			// 
			this.CommandPreset3Bt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandPreset3Bt.Location = new System.Drawing.Point(65, 18);
			this.CommandPreset3Bt.Name = "CommandPreset3Bt";
			this.CommandPreset3Bt.Size = new System.Drawing.Size(24, 24);
			this.CommandPreset3Bt.TabIndex = 2;
			this.CommandPreset3Bt.Text = "3";
			this.CommandPreset3Bt.UseVisualStyleBackColor = true;
			this.CommandPreset3Bt.Click += new System.EventHandler(this.CommandPreset3Bt_Click);
			// 
			// CommandPreset2Bt
			// 
			this.CommandPreset2Bt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandPreset2Bt.Location = new System.Drawing.Point(38, 18);
			this.CommandPreset2Bt.Name = "CommandPreset2Bt";
			this.CommandPreset2Bt.Size = new System.Drawing.Size(24, 24);
			this.CommandPreset2Bt.TabIndex = 1;
			this.CommandPreset2Bt.Text = "2";
			this.CommandPreset2Bt.UseVisualStyleBackColor = true;
			this.CommandPreset2Bt.Click += new System.EventHandler(this.CommandPreset2Bt_Click);
			// 
			// CommandPreset1Bt
			// 
			this.CommandPreset1Bt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandPreset1Bt.Location = new System.Drawing.Point(11, 18);
			this.CommandPreset1Bt.Name = "CommandPreset1Bt";
			this.CommandPreset1Bt.Size = new System.Drawing.Size(24, 24);
			this.CommandPreset1Bt.TabIndex = 0;
			this.CommandPreset1Bt.Text = "1";
			this.CommandPreset1Bt.UseVisualStyleBackColor = true;
			this.CommandPreset1Bt.Click += new System.EventHandler(this.CommandPreset1Bt_Click);
			// 
			// groupBoxMonitor
			// 
			this.groupBoxMonitor.Controls.Add(this.CommandMoniCurrBt);
			this.groupBoxMonitor.Controls.Add(this.CommandMoniVoltBt);
			this.groupBoxMonitor.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxMonitor.Location = new System.Drawing.Point(222, 90);
			this.groupBoxMonitor.Name = "groupBoxMonitor";
			this.groupBoxMonitor.Size = new System.Drawing.Size(142, 50);
			this.groupBoxMonitor.TabIndex = 3;
			this.groupBoxMonitor.TabStop = false;
			this.groupBoxMonitor.Text = "Monitor";
			// 
			// CommandMoniCurrBt
			// 
			this.CommandMoniCurrBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandMoniCurrBt.Location = new System.Drawing.Point(74, 18);
			this.CommandMoniCurrBt.Name = "CommandMoniCurrBt";
			this.CommandMoniCurrBt.Size = new System.Drawing.Size(63, 24);
			this.CommandMoniCurrBt.TabIndex = 1;
			this.CommandMoniCurrBt.Text = "Current";
			this.CommandMoniCurrBt.UseVisualStyleBackColor = true;
			this.CommandMoniCurrBt.Click += new System.EventHandler(this.CommandMoniCurrBt_Click);
			// 
			// CommandMoniVoltBt
			// 
			this.CommandMoniVoltBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandMoniVoltBt.Location = new System.Drawing.Point(10, 18);
			this.CommandMoniVoltBt.Name = "CommandMoniVoltBt";
			this.CommandMoniVoltBt.Size = new System.Drawing.Size(63, 24);
			this.CommandMoniVoltBt.TabIndex = 0;
			this.CommandMoniVoltBt.Text = "Voltage";
			this.CommandMoniVoltBt.UseVisualStyleBackColor = true;
			this.CommandMoniVoltBt.Click += new System.EventHandler(this.CommandMoniVoltBt_Click);
			// 
			// groupBoxSend
			// 
			this.groupBoxSend.Controls.Add(this.TextSendBx);
			this.groupBoxSend.Controls.Add(this.CommandSendBt);
			this.groupBoxSend.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxSend.Location = new System.Drawing.Point(14, 146);
			this.groupBoxSend.Name = "groupBoxSend";
			this.groupBoxSend.Size = new System.Drawing.Size(495, 44);
			this.groupBoxSend.TabIndex = 7;
			this.groupBoxSend.TabStop = false;
			this.groupBoxSend.Text = "Send Message";
			// 
			// TextSendBx
			// 
			this.TextSendBx.Location = new System.Drawing.Point(10, 17);
			this.TextSendBx.Name = "TextSendBx";
			this.TextSendBx.Size = new System.Drawing.Size(399, 19);
			this.TextSendBx.TabIndex = 0;
			// 
			// CommandSendBt
			// 
			this.CommandSendBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandSendBt.Location = new System.Drawing.Point(438, 14);
			this.CommandSendBt.Name = "CommandSendBt";
			this.CommandSendBt.Size = new System.Drawing.Size(51, 24);
			this.CommandSendBt.TabIndex = 1;
			this.CommandSendBt.Text = "Send";
			this.CommandSendBt.UseVisualStyleBackColor = true;
			this.CommandSendBt.Click += new System.EventHandler(this.CommandSendBt_Click);
			// 
			// groupBoxReceive
			// 
			this.groupBoxReceive.Controls.Add(this.ListReceiveBx);
			this.groupBoxReceive.Controls.Add(this.LabelReciveWork);
			this.groupBoxReceive.Controls.Add(this.CommandClearBt);
			this.groupBoxReceive.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxReceive.Location = new System.Drawing.Point(14, 196);
			this.groupBoxReceive.Name = "groupBoxReceive";
			this.groupBoxReceive.Size = new System.Drawing.Size(495, 183);
			this.groupBoxReceive.TabIndex = 8;
			this.groupBoxReceive.TabStop = false;
			this.groupBoxReceive.Text = "Receive Message";
			// 
			// ListReceiveBx
			// 
			this.ListReceiveBx.FormattingEnabled = true;
			this.ListReceiveBx.ItemHeight = 12;
			this.ListReceiveBx.Location = new System.Drawing.Point(10, 39);
			this.ListReceiveBx.Name = "ListReceiveBx";
			this.ListReceiveBx.Size = new System.Drawing.Size(399, 136);
			this.ListReceiveBx.TabIndex = 16;
			this.ListReceiveBx.TabStop = false;
			// 
			// LabelReciveWork
			// 
			this.LabelReciveWork.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.LabelReciveWork.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LabelReciveWork.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LabelReciveWork.ForeColor = System.Drawing.Color.Red;
			this.LabelReciveWork.Location = new System.Drawing.Point(10, 17);
			this.LabelReciveWork.Name = "LabelReciveWork";
			this.LabelReciveWork.Size = new System.Drawing.Size(399, 18);
			this.LabelReciveWork.TabIndex = 15;
			// 
			// CommandClearBt
			// 
			this.CommandClearBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandClearBt.Location = new System.Drawing.Point(438, 36);
			this.CommandClearBt.Name = "CommandClearBt";
			this.CommandClearBt.Size = new System.Drawing.Size(51, 24);
			this.CommandClearBt.TabIndex = 0;
			this.CommandClearBt.Text = "Clear";
			this.CommandClearBt.UseVisualStyleBackColor = true;
			this.CommandClearBt.Click += new System.EventHandler(this.CommandClearBt_Click);
			// 
			// CommandInformationBt
			// 
			this.CommandInformationBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandInformationBt.Location = new System.Drawing.Point(370, 90);
			this.CommandInformationBt.Name = "CommandInformationBt";
			this.CommandInformationBt.Size = new System.Drawing.Size(80, 24);
			this.CommandInformationBt.TabIndex = 4;
			this.CommandInformationBt.Text = "Information";
			this.CommandInformationBt.UseVisualStyleBackColor = true;
			this.CommandInformationBt.Click += new System.EventHandler(this.CommandInformationBt_Click);
			// 
			// CommandRatedBt
			// 
			this.CommandRatedBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandRatedBt.Location = new System.Drawing.Point(370, 116);
			this.CommandRatedBt.Name = "CommandRatedBt";
			this.CommandRatedBt.Size = new System.Drawing.Size(80, 24);
			this.CommandRatedBt.TabIndex = 5;
			this.CommandRatedBt.Text = "Rated";
			this.CommandRatedBt.UseVisualStyleBackColor = true;
			this.CommandRatedBt.Click += new System.EventHandler(this.CommandRatedBt_Click);
			// 
			// CommandRemOffBt
			// 
			this.CommandRemOffBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CommandRemOffBt.Location = new System.Drawing.Point(452, 90);
			this.CommandRemOffBt.Name = "CommandRemOffBt";
			this.CommandRemOffBt.Size = new System.Drawing.Size(51, 50);
			this.CommandRemOffBt.TabIndex = 6;
			this.CommandRemOffBt.Text = "Key Unlock";
			this.CommandRemOffBt.UseVisualStyleBackColor = true;
			this.CommandRemOffBt.Click += new System.EventHandler(this.CommandRemOffBt_Click);
			// 
			// timerSocket
			// 
			this.timerSocket.Tick += new System.EventHandler(this.timerSocket_Tick);
			// 
			// PDSA_Socket
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(515, 384);
			this.Controls.Add(this.CommandRemOffBt);
			this.Controls.Add(this.CommandRatedBt);
			this.Controls.Add(this.CommandInformationBt);
			this.Controls.Add(this.groupBoxReceive);
			this.Controls.Add(this.groupBoxSend);
			this.Controls.Add(this.groupBoxMonitor);
			this.Controls.Add(this.groupBoxPreset);
			this.Controls.Add(this.groupBoxOutput);
			this.Controls.Add(this.groupBoxConnect);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "PDSA_Socket";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PDS-A_Socket (VC++2008)";
			this.Load += new System.EventHandler(this.PDSA_Access_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PDSA_Access_FormClosing);
			this.groupBoxConnect.ResumeLayout(false);
			this.groupBoxConnect.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureOffBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureOnOfBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureOnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericPortNoUpDown)).EndInit();
			this.groupBoxOutput.ResumeLayout(false);
			this.groupBoxPreset.ResumeLayout(false);
			this.groupBoxMonitor.ResumeLayout(false);
			this.groupBoxSend.ResumeLayout(false);
			this.groupBoxSend.PerformLayout();
			this.groupBoxReceive.ResumeLayout(false);
			this.ResumeLayout(false);

		}
#endregion
		private void PDSA_Access_Load(object sender, System.EventArgs e) {
				//########## 初期化処理 ##########
				// IP、PORTファイル保存用ファイル名設定
				m_IpFileName = Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location );
				// The settings file sits in the folder of the running assembly, not the current
				// working directory.
				m_IpFileName = m_IpFileName + "\\PDSA_Socket.txt"; 

				// IP、PORTファイル読み込み
				IpSaveFileRead();

				//通信部のボタンを無効化
				PDSA_CommButtonEnable(0);
			 }
		/// <summary>
		/// PictureOnBox is visible only after PDSA_CommButtonEnable(1), so it acts as the
		/// "connected" flag here. GTL is sent while the stream is still open, the timer is stopped
		/// so no tick reads a closing socket, and the pause gives the send time to go out before
		/// SocketClose.
		/// </summary>
		private void PDSA_Access_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
				//通信中に終了した場合は通信を先に切断する
				if (PictureOnBox.Visible == true) {
                    SendDataSet( false, "GTL" );                    // SOCKET送信(内部処理メッセージ有り)
					PDSA_CommButtonEnable( 2 );
					LabelReciveWork.Text = " Close";
					this.Refresh();
					timerSocket.Enabled = false;
					System.Threading.Thread.Sleep(500);
					SocketClose();
				}
			 }

	//通信時と非通信時でボタンを有効活性無効活性を切り替えるメソッド
	//1: Open 正常終了 2:Open 処理中 3:Close 0:default
    private void PDSA_CommButtonEnable(int mode) {
		// The three pictures share one location, so the switches below choose which icon shows.
		// Mode 0 shows the Off icon and enables only the address inputs and OPEN. Mode 1 shows the
		// On icon and enables the device buttons and send box. Mode 2 shows the OnOf icon and
		// disables almost everything. Mode 3 is like 2 but keeps the send box enabled.
		switch (mode) {
		case 1 : // OPEN 正常終了のみ
		case 3 : // CLOSE
			groupBoxSend.Enabled = true;
			break;
		case 2 : // OPEN 処理中
		default :
			groupBoxSend.Enabled = false;
			break;
		}
		switch (mode) {
		case 2 : // OPEN 処理中
		case 3 : // CLOSE
			PictureOnOfBox.Visible = true;
			break;
		case 1 : // OPEN 正常終了のみ
		default :
			PictureOnOfBox.Visible = false;
			break;
		}
		switch (mode) {
		case 1 : // OPEN 正常終了
			PictureOnBox.Visible = true;
			groupBoxOutput.Enabled = true;
			groupBoxPreset.Enabled = true;
			groupBoxMonitor.Enabled = true;
			CommandInformationBt.Enabled = true;
			CommandRatedBt.Enabled = true;
			CommandRemOffBt.Enabled = true;
			CommandDevCloseBt.Enabled = true;
			break;
		case 2 : // OPEN 処理中
		case 3 : // CLOSE
		default :
			PictureOnBox.Visible = false;
			groupBoxOutput.Enabled = false;
			groupBoxPreset.Enabled = false;
			groupBoxMonitor.Enabled = false;
			CommandInformationBt.Enabled = false;
			CommandRatedBt.Enabled = false;
			CommandRemOffBt.Enabled = false;
			CommandDevCloseBt.Enabled = false;
			break;
		}
		switch (mode) {
		case 0 : // default
			TextIpAddr0Bx.Enabled = true;
			TextIpAddr1Bx.Enabled = true;
			TextIpAddr2Bx.Enabled = true;
			TextIpAddr3Bx.Enabled = true;
			NumericPortNoUpDown.Enabled = true;
			CommandDevOpenBt.Enabled = true;
			PictureOffBox.Visible = true;
			break;
		default :
			TextIpAddr0Bx.Enabled = false;
			TextIpAddr1Bx.Enabled = false;
			TextIpAddr2Bx.Enabled = false;
			TextIpAddr3Bx.Enabled = false;
			NumericPortNoUpDown.Enabled = false;
			CommandDevOpenBt.Enabled = false;
			PictureOffBox.Visible = false;
			break;
		}
	}

	//OPENクリック時処理
	private void CommandDevOpenBt_Click(object sender, System.EventArgs e) {
				 // The Refresh forces the "Open" text and the disabled buttons to paint before the
				 // blocking connect starts.
				 PDSA_CommButtonEnable(2);
				 LabelReciveWork.Text = " Open";
				 this.Refresh();
				 try {
					 // On failure SocketOpen has already released the client and nulled both
					 // fields; mode 0 is set again here after the error text is shown.
					 if (SocketOpen() == false) {
						LabelReciveWork.Text = " Connect Error";
						PDSA_CommButtonEnable(0);
						return;
					 }
					 // The pause comes before the two setup commands, and the timer starts only
					 // after they are sent. This keeps polling from running during the setup
					 // writes.
					 System.Threading.Thread.Sleep(500);
					 LabelReciveWork.Text = "";
					 SendDataSet( false, "ADRS 0" );              // SOCKET送信(内部処理メッセージ有り)
					 SendDataSet( false, "MONDSP 0" );            // SOCKET送信(内部処理メッセージ有り)
					 if (m_TcpClient == null) return;             // a failed send has closed the socket
					 PDSA_CommButtonEnable(1);
					 this.Refresh();
					 System.Threading.Thread.Sleep(100);
					 timerSocket.Enabled = true;
					 TextSendBx.Text = "";
				 }
				 catch(Exception) {
					 LabelReciveWork.Text = " Connect Error";
					 timerSocket.Enabled = false;
					 SocketClose();
					 PDSA_CommButtonEnable(0);
				 }
			 }

	//CLOSEクリック時処理
	private void CommandDevCloseBt_Click(object sender, System.EventArgs e) {
				 // Sent first, while the stream is open. The button is enabled only in mode 1, so
				 // a connection is expected to exist here.
				 SendDataSet( false, "GTL" );                    // SOCKET送信(内部処理メッセージ有り)
				 PDSA_CommButtonEnable(2);
				 LabelReciveWork.Text = " Close";
				 this.Refresh();
				 timerSocket.Enabled = false;
				 System.Threading.Thread.Sleep(500);
				 SocketClose();
				 TextSendBx.Text = "";
				 LabelReciveWork.Text = "";
				 PDSA_CommButtonEnable(0);
			 }

	//SAVEクリック時処理
	private void CommandSaveBt_Click(object sender, System.EventArgs e) {
				//IP、PORTファイル書き込み
				IpSaveFileWrite();
			 }

	//OUTPUT.ON.クリック時処理
	private void CommandOutOnBt_Click(object sender, System.EventArgs e) {
                // Passing true echoes the command into the send box, so the user sees what a
                // button sent; free-typed text is sent with false, so the box is left as typed.
                SendDataSet( true, "OUTPUT 1" );                // SOCKET送信(内部処理メッセージ有り)
			 }

	//OUTPUT.OFF.クリック時処理
	private void CommandOutOffBt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "OUTPUT 0" );                // SOCKET送信(内部処理メッセージ有り)
			 }

	//PRESET.1.クリック時処理
	private void CommandPreset1Bt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "PRESET 1" );                // SOCKET送信(内部処理メッセージ有り)
			 }

	//PRESET.2.クリック時処理
	private void CommandPreset2Bt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "PRESET 2" );                // SOCKET送信(内部処理メッセージ有り)
			 }

	//PRESET.3.クリック時処理
	private void CommandPreset3Bt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "PRESET 3" );                // SOCKET送信(内部処理メッセージ有り)
			 }

	//MONITOR.Voltage.クリック時処理
	private void CommandMoniVoltBt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "VREAD?" );                  // SOCKET送信(内部処理メッセージ有り)
			 }

	//MONITOR.Current.クリック時処理
	private void CommandMoniCurrBt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "AREAD?" );                  // SOCKET送信(内部処理メッセージ有り)
			 }

	//INFORMATON.クリック時処理
	private void CommandInformationBt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "*IDN?" );                   // SOCKET送信(内部処理メッセージ有り)
			 }

	//RATED.クリック時処理
	private void CommandRatedBt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "MODEL?" );                  // SOCKET送信(内部処理メッセージ有り)
			 }

	//REM/OFF.クリック時処理
	private void CommandRemOffBt_Click(object sender, System.EventArgs e) {
                SendDataSet( true, "GTL" );                     // SOCKET送信(内部処理メッセージ有り)
			 }

	//SEND.Sendクリック時処理
	private void CommandSendBt_Click(object sender, System.EventArgs e) {
                // An empty box sends nothing, because SendDataSet skips zero-length text.
                SendDataSet( false, TextSendBx.Text );          // SOCKET送信(内部処理メッセージ有り)
			 }

	//SEND.Clearクリック時処理
	private void CommandClearBt_Click(object sender, System.EventArgs e) {
				//受信監視テキストボックスのデータを消去する
				ListReceiveBx.Items.Clear();
			 }

    // SOCKET送信 //
    private void SendDataSet( bool sel, String buf )
    {
        // 送信データ表示 // 
        if ( sel == true ) TextSendBx.Text = buf;
        // SOCKET通信 //
        if ( 0 < buf.Length ) SocketSendData( buf + "\n" );
    }

	// IPアドレスをキー入力する際の制限処理
    private void TextIpAddrBx_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            // Only the digits 0 to 9 and backspace pass. Setting KeyChar to '\0' stops any other
            // key from reaching the box.
            if(( '0' <= e.KeyChar )&&( e.KeyChar <= '9' ))        return;
			else if( e.KeyChar == '\b' )		                    return;
			e.KeyChar = '\0';
		}
	// IPアドレスの制限処理
    private void TextIpAddrBx_Leave(object sender, System.EventArgs e) {
			//0～255の数字以外は変更する。
			TextBox m_Tb = (TextBox)sender;
			// An empty part becomes "0" and any value above 255 becomes "255". Text that does not
			// parse leaves Num at 0, so it is left as it is.
			if( m_Tb.Text.Length == 0 ) m_Tb.Text = "0";
			else {
				int Num;
				Int32.TryParse( m_Tb.Text, out Num );
				if( 255 < Num )	m_Tb.Text = "255";
			}
		}
	// IPアドレスの制限処理
	private void TextIpAddrBx_TextChanged(object sender, System.EventArgs e) {
			//3桁以上入力された場合は、3桁に抑制する。
			TextBox m_Tb = (TextBox)sender;
			// Past three characters, the first one is dropped and the caret moves back one. For
			// example, typing 5 after "192" gives "1925" and then "925", with the caret going from
			// 4 to 3. Setting Text raises this event again, but the length is then 3, so it stops.
			if( 3 < m_Tb.Text.Length ) {
				int WkLen = m_Tb.SelectionStart;
				m_Tb.Text = m_Tb.Text.Substring(1);
				if( 1 < WkLen ) m_Tb.SelectionStart = WkLen - 1;
			}
		}

	// IP、Portファイル読み込み
	private void IpSaveFileRead() {
			StreamReader  m_StreamReader = null;

			//変数初期化
			String m_Data0 = null;
			String m_Data1 = null;
			String m_Data2 = null;
			String m_Data3 = null;
			String m_Data4 = null;
			
			try {
				//ファイル読み込み
				if( File.Exists(m_IpFileName) ) {
					// The file holds five lines in the order that IpSaveFileWrite writes them:
					// four address parts, then the port.
					m_StreamReader = new StreamReader(m_IpFileName, Encoding.GetEncoding("shift_jis"));
					m_Data0 = m_StreamReader.ReadLine();
					m_Data1 = m_StreamReader.ReadLine();
					m_Data2 = m_StreamReader.ReadLine();
					m_Data3 = m_StreamReader.ReadLine();
					m_Data4 = m_StreamReader.ReadLine();
					
					m_StreamReader.Close();

					//画面に初期設定値を設定する
					TextIpAddr0Bx.Text = m_Data0;
					TextIpAddr1Bx.Text = m_Data1;
					TextIpAddr2Bx.Text = m_Data2;
					TextIpAddr3Bx.Text = m_Data3;

					int PortVal;
					// A port line that does not parse gives 0. A value outside the 0 to 65535
					// range makes the Value setter throw, and the catch then resets every field to
					// the defaults. If the file does not exist, the defaults set in the designer
					// stay.
					Int32.TryParse( m_Data4, out PortVal );
					NumericPortNoUpDown.Value = PortVal;
				}
			}
			catch(Exception) {
				//初期値(IP:192.168.1.1、Port:10001)を設定
				TextIpAddr0Bx.Text = "192";
				TextIpAddr1Bx.Text = "168";
				TextIpAddr2Bx.Text = "1";
				TextIpAddr3Bx.Text = "1";
				NumericPortNoUpDown.Value = 10001;
			}
		}

	// IP、Portファイル書き込み
	private void IpSaveFileWrite() {
			StreamWriter  m_StreamWriter = null;

			try {
				//ファイルに書込む
				//(IPアドレス1,IPアドレス2,IPアドレス3,IPアドレス4, PORTNO) 1行ずつ
				m_StreamWriter = new System.IO.StreamWriter(m_IpFileName, false, Encoding.GetEncoding("shift_jis"));
				m_StreamWriter.Write(TextIpAddr0Bx.Text + Environment.NewLine);
				m_StreamWriter.Write(TextIpAddr1Bx.Text + Environment.NewLine);
				m_StreamWriter.Write(TextIpAddr2Bx.Text + Environment.NewLine);
				m_StreamWriter.Write(TextIpAddr3Bx.Text + Environment.NewLine);
				m_StreamWriter.Write(NumericPortNoUpDown.Value.ToString() + Environment.NewLine);

				m_StreamWriter.Close();
			}
			catch(Exception e) {
				// A write failure is shown in a message box; the form and any open connection are
				// not affected.
				MessageBox.Show( e.Message, "Write Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

	//Socket通信オープン(成功はtrue)
	private bool SocketOpen() {
			bool RetVal = false;
			String m_IpAddr = null;

			//オブジェクト初期化
			m_NetworkStream = null;
			// Both fields are reset before connecting, so a failure leaves none of the old objects
			// in place.
			m_TcpClient = null;

			try {
				m_TcpClient = new TcpClient();
				PDSA_CommButtonEnable(2);
				groupBoxConnect.Refresh();
				// The address is joined as dotted text from the four boxes; the limits on those
				// boxes keep each part to a number from 0 to 255. Connect blocks until the
				// connection is made or fails.
				m_IpAddr	= TextIpAddr0Bx.Text + "." + TextIpAddr1Bx.Text + "." + TextIpAddr2Bx.Text + "." + TextIpAddr3Bx.Text;
				m_TcpClient.Connect( m_IpAddr, (int)NumericPortNoUpDown.Value );
				m_NetworkStream = m_TcpClient.GetStream();
				
				RetVal = true;
			}
			catch(Exception) {
				// Any failure, whether a bad address, a refused connection or a timeout, ends here
				// with the buttons in mode 0, both fields null and false returned.
				PDSA_CommButtonEnable(0);
				if( m_TcpClient != null ) m_TcpClient.Close();
				m_NetworkStream = null;
				m_TcpClient = null;
			}

			return RetVal;
		}

	//Socket通信クローズ
	private void SocketClose() {
			try {
				// A lost connection is closed too. Both fields are cleared either way, so
				// repeated closes are harmless.
				if( m_TcpClient != null ) {
					m_NetworkStream.Close();
					m_TcpClient.Close();
				}
				
				//オブジェクト初期化
				m_NetworkStream = null;
				m_TcpClient = null;
			}
			catch(Exception) {
				//オブジェクト初期化
				m_NetworkStream = null;
				m_TcpClient = null;
			}
		}

	//Socketデータ送信
	// (引数)buf: 送信パケット
	private void SocketSendData(String buf) {
			byte[] SendBytes = null;

			if( 0 < buf.Length ) {
				// Encoding.ASCII replaces each character outside ASCII with '?', so the bytes sent
				// may differ from the typed text.
				SendBytes = System.Text.Encoding.ASCII.GetBytes( buf );
				try {
					m_NetworkStream.Write( SendBytes, 0, SendBytes.Length );
				}
				catch(Exception) {
					// The connection is lost: close it and return the buttons to their state at start.
					LabelReciveWork.Text = " Connect Error";
					timerSocket.Enabled = false;
					SocketClose();
					PDSA_CommButtonEnable(0);
				}
			}
		}

	//Socketデータ受信
	private void SocketReadData() {
			byte[] RcvBytes = null;
			byte[] HexBytes = null;
			char[] RcvChars = null;

			//受信データ有り？
			int RcvLen;
			// Reads only what has already arrived, so the tick never waits for data. Zero bytes
			// means there is nothing to do this tick.
			RcvLen = m_TcpClient.Available;
			if( 0 < RcvLen ) {
				//データ読み込み
				RcvBytes = new byte[ RcvLen ];
				HexBytes = new byte[ 1 ];
				RcvChars = new char[ 2 ];	// a two-byte character is held in the decoder until its second byte
				m_NetworkStream.Read(RcvBytes, 0, RcvLen);

				for(int i=0; i<RcvLen; i++ ) {
					// A line feed ends a reply: the text gathered in the label moves to the list,
					// and empty lines are not added. For example, the bytes of "1.00" and then
					// 0x0a build "1.00" in the label and then move it to the list.
					if( RcvBytes[i] == 0x0a ) {	//改行
						if(LabelReciveWork.Text != "") { 
							ListReceiveBx.Items.Add( LabelReciveWork.Text );
							LabelReciveWork.Text = "";
						}
					} else {
						HexBytes[0] = RcvBytes[i];
						// One byte at a time goes through the decoder. It returns 0 characters for
						// a lead byte and 1 when that character is complete, so the string built
						// here can be empty.
						LabelReciveWork.Text = LabelReciveWork.Text + new String( RcvChars, 0, m_RcvDecoder.GetChars( HexBytes, 0, 1, RcvChars, 0 ) );
					}
				}

				// Each read removes at most one oldest line, and only when more than ten are
				// listed.
				if(ListReceiveBx.Items.Count > 10) {
					ListReceiveBx.Items.RemoveAt(0);
				}
			}
		}

	/// <summary>
	/// The designer sets no Interval, so the Windows Forms default of 100 ms applies. Reading runs
	/// only while OPEN has enabled the timer.
	/// </summary>
	private void timerSocket_Tick(object sender, System.EventArgs e) {
			   //Socket通信の受信データ読み込み
				SocketReadData();
			 }
	}
}
