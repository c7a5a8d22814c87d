// Device stand-in: a plain replacement for the programmable DC power supply that PDSA_Socket
// drives over TCP, so that the form's jobs can run on a machine without the device. It is not
// the device: it keeps only the state that the form's commands set and answers its queries.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DeviceStandIn {
	public class DeviceStandIn
	{
		// Three presets, each a set voltage and a current limit, driving a fixed load.
		private static readonly double[] PresetVolts = { 5.0, 12.0, 24.0 };
		private static readonly double[] PresetAmps = { 1.0, 0.5, 2.0 };
		private const double LoadOhms = 10.0;

		private TcpListener m_Listener;
		private TextWriter m_Log;
		private bool m_Output;
		private int m_Preset;

		public DeviceStandIn(int port, TextWriter log)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			m_Log = log;
		}

		public int Port
		{
			get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
		}

		// Takes one connection at a time and the next when one ends, until Stop.
		public void Serve()
		{
			try {
				while (true) {
					using (TcpClient client = m_Listener.AcceptTcpClient()) {
						try {
							NetworkStream stream = client.GetStream();
							StreamReader reader = new StreamReader(stream, Encoding.ASCII);
							StreamWriter writer = new StreamWriter(stream, Encoding.ASCII);
							writer.NewLine = "\n";
							writer.AutoFlush = true;
							String line;
							while ((line = reader.ReadLine()) != null) {
								m_Log.WriteLine(line);
								String reply = Answer(line);
								if (reply != null) writer.WriteLine(reply);
							}
						}
						catch (IOException) {
						}
					}
				}
			}
			catch (SocketException) {
			}
			catch (ObjectDisposedException) {
			}
		}

		public void Stop()
		{
			m_Listener.Stop();
		}

		// Sets the state a command names and returns the reply of a query, or null for none.
		private String Answer(String command)
		{
			switch (command) {
			case "OUTPUT 1": m_Output = true; return null;
			case "OUTPUT 0": m_Output = false; return null;
			case "PRESET 1": m_Preset = 0; return null;
			case "PRESET 2": m_Preset = 1; return null;
			case "PRESET 3": m_Preset = 2; return null;
			case "*IDN?": return "PDSA_Socket device stand-in,0,1.0";
			case "MODEL?": return Number(30.0) + "," + Number(5.0);
			case "VREAD?": return Number(Volts());
			case "AREAD?": return Number(Math.Min(Volts() / LoadOhms, PresetAmps[m_Preset]));
			default: return null; // ADRS n, MONDSP n, GTL and anything else change nothing
			}
		}

		private double Volts()
		{
			return m_Output ? PresetVolts[m_Preset] : 0.0;
		}

		private static String Number(double value)
		{
			return value.ToString("0.000", CultureInfo.InvariantCulture);
		}

		static void Main(string[] args)
		{
			DeviceStandIn device = new DeviceStandIn(args.Length > 0 ? Int32.Parse(args[0]) : 10001, Console.Out);
			Console.WriteLine("listening on 127.0.0.1:" + device.Port);
			device.Serve();
		}
	}
}
