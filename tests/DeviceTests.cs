using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDSA_Socket.Tests.FormTests;

namespace PDSA_Socket.Tests {
	// Jobs that talk to the device, through the form and the stand-in on a free loopback port.
	public class DeviceTests : IDisposable
	{
		private readonly StringWriter m_Received = new StringWriter();
		private readonly TextWriter m_Log;
		private readonly DeviceStandIn.DeviceStandIn m_Device;
		private readonly PDSA_Socket m_Form;

		public DeviceTests()
		{
			// Serve writes from its own thread while the test reads, so writes go through this
			// synchronized wrapper, and Received locks on the same wrapper.
			m_Log = TextWriter.Synchronized(m_Received);
			// Port 0 lets the system pick a free port, which is read back through Port.
			m_Device = new DeviceStandIn.DeviceStandIn(0, m_Log);
			// The thread is a background thread, so a Serve still blocked in accept cannot keep
			// the test process alive.
			new Thread(m_Device.Serve) { IsBackground = true }.Start();
			m_Form = Open();
		}

		public void Dispose()
		{
			m_Form.Dispose();
			// Stopping the listener makes the blocked accept throw, which Serve catches in order
			// to return.
			m_Device.Stop();
		}

		// The lines that the stand-in has received so far.
		private String[] Received()
		{
			String text;
			lock (m_Log) text = m_Received.ToString();
			// An empty log gives no lines. Otherwise the last character of the final line end is
			// dropped, so the split yields no empty trailing entry.
			return text == "" ? new String[0] : text.Remove(text.Length - 1).Split('\n');
		}

		// Pumps the form's messages until the condition holds, for at most five seconds.
		private static bool Until(Func<bool> done)
		{
			DateTime limit = DateTime.Now.AddSeconds(5);
			while (!done() && DateTime.Now < limit) {
				Application.DoEvents();
				Thread.Sleep(10);
			}
			// The condition is checked once more, so one met just at the deadline still passes.
			return done();
		}

		private void Connect(int port)
		{
			Find<TextBox>(m_Form, "TextIpAddr0Bx").Text = "127";
			Find<TextBox>(m_Form, "TextIpAddr1Bx").Text = "0";
			Find<TextBox>(m_Form, "TextIpAddr2Bx").Text = "0";
			Find<TextBox>(m_Form, "TextIpAddr3Bx").Text = "1";
			Find<NumericUpDown>(m_Form, "NumericPortNoUpDown").Value = port;
			Find<Button>(m_Form, "CommandDevOpenBt").PerformClick();
		}

		private void Press(String button, String expected)
		{
			// Counting first means the line at index before is the one this click caused.
			int before = Received().Length;
			Find<Button>(m_Form, button).PerformClick();
			Assert.True(Until(() => Received().Length > before), button);
			Assert.Equal(expected, Received()[before]);
		}

		private String Reply(String button)
		{
			ListBox list = Find<ListBox>(m_Form, "ListReceiveBx");
			// The list is cleared first, so its first item is the reply to this click.
			list.Items.Clear();
			Find<Button>(m_Form, button).PerformClick();
			Assert.True(Until(() => list.Items.Count > 0), button);
			return (String)list.Items[0];
		}

		[Fact]
		public void OpenSendsSetupAndEnablesTheDeviceButtons()
		{
			Connect(m_Device.Port);
			Assert.True(Until(() => Received().Length == 2));
			Assert.Equal(new[] { "ADRS 0", "MONDSP 0" }, Received());
			AssertConnected(m_Form, true);
		}

		[Fact]
		public void OpenWhereNothingListensGivesConnectError()
		{
			// Binding port 0 and then stopping yields a port on which nothing listens, so the
			// connect fails.
			TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
			unused.Start();
			int port = ((IPEndPoint)unused.LocalEndpoint).Port;
			unused.Stop();
			Connect(port);
			Assert.Equal(" Connect Error", Find<Label>(m_Form, "LabelReciveWork").Text);
			AssertConnected(m_Form, false);
		}

		[Fact]
		public void DeviceButtonsSendTheirCommands()
		{
			Connect(m_Device.Port);
			String[][] buttons = {
				new[] { "CommandOutOnBt", "OUTPUT 1" }, new[] { "CommandOutOffBt", "OUTPUT 0" },
				new[] { "CommandPreset1Bt", "PRESET 1" }, new[] { "CommandPreset2Bt", "PRESET 2" },
				new[] { "CommandPreset3Bt", "PRESET 3" }, new[] { "CommandMoniVoltBt", "VREAD?" },
				new[] { "CommandMoniCurrBt", "AREAD?" }, new[] { "CommandInformationBt", "*IDN?" },
				new[] { "CommandRatedBt", "MODEL?" }, new[] { "CommandRemOffBt", "GTL" } };
			foreach (String[] b in buttons) {
				Press(b[0], b[1]);
				Assert.Equal(b[1], Find<TextBox>(m_Form, "TextSendBx").Text);
			}
			// The replies to the four queries arrive before the next ones are asked.
			Assert.True(Until(() => Find<ListBox>(m_Form, "ListReceiveBx").Items.Count == 4));

			Press("CommandOutOnBt", "OUTPUT 1");
			Press("CommandPreset2Bt", "PRESET 2");
			Assert.Equal("12.000", Reply("CommandMoniVoltBt"));
			Press("CommandOutOffBt", "OUTPUT 0");
			Assert.Equal("0.000", Reply("CommandMoniVoltBt"));
		}

		[Fact]
		public void SendSendsTheTypedTextAndNothingWhenEmpty()
		{
			Connect(m_Device.Port);
			Find<TextBox>(m_Form, "TextSendBx").Text = "PRESET 3";
			Press("CommandSendBt", "PRESET 3");
			Find<TextBox>(m_Form, "TextSendBx").Text = "";
			// An empty box sends nothing, so the line before MODEL? is still PRESET 3.
			Find<Button>(m_Form, "CommandSendBt").PerformClick();
			Press("CommandRatedBt", "MODEL?");
			Assert.Equal("PRESET 3", Received()[Received().Length - 2]);
		}

		[Fact]
		public void RepliesFillTheListUpToTenLinesAndClearEmptiesIt()
		{
			Connect(m_Device.Port);
			ListBox list = Find<ListBox>(m_Form, "ListReceiveBx");
			Assert.Equal("30.000,5.000", Reply("CommandRatedBt"));
			// Replies alternate, so each new one shows as the last line.
			for (int i = 0; i < 11; i++) {
				object last = list.Items[list.Items.Count - 1];
				Find<Button>(m_Form, i % 2 == 0 ? "CommandInformationBt" : "CommandRatedBt").PerformClick();
				Assert.True(Until(() => !last.Equals(list.Items[list.Items.Count - 1])));
				Assert.True(list.Items.Count <= 10);
			}
			// Twelve replies arrived in all, but the list keeps ten.
			Assert.Equal(10, list.Items.Count);
			Find<Button>(m_Form, "CommandClearBt").PerformClick();
			Assert.Empty(list.Items);
		}

		[Fact]
		public void CloseSendsGtlAndRestoresTheStartState()
		{
			Connect(m_Device.Port);
			Assert.True(Until(() => Received().Length == 2));
			Find<Button>(m_Form, "CommandDevCloseBt").PerformClick();
			Assert.True(Until(() => Received().Length == 3));
			// Close sends GTL after the two setup lines that open sent.
			Assert.Equal("GTL", Received()[2]);
			AssertConnected(m_Form, false);
		}

		[Fact]
		public void ADroppedConnectionGivesConnectErrorOnSendAndCloses()
		{
			TcpListener device = new TcpListener(IPAddress.Loopback, 0);
			device.Start();
			try {
				Connect(((IPEndPoint)device.LocalEndpoint).Port);
				// Accepting and closing at once leaves the form holding a connection whose peer
				// has gone.
				device.AcceptTcpClient().Close();
				// Several sends with pauses give the form time to meet the broken connection and
				// report it.
				for (int i = 0; i < 3; i++) {
					Find<Button>(m_Form, "CommandOutOnBt").PerformClick();
					Thread.Sleep(100);
				}
				Assert.Equal(" Connect Error", Find<Label>(m_Form, "LabelReciveWork").Text);
				AssertConnected(m_Form, false);

				Connect(((IPEndPoint)device.LocalEndpoint).Port);
				device.AcceptTcpClient().Close();
				Thread.Sleep(100);
				// There is no assertion here: closing while the peer is gone has only to return
				// without throwing.
				Raise(m_Form, "OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
			}
			finally {
				device.Stop();
			}
		}

		[Fact]
		public void ClosingTheWindowWhileConnectedSendsGtl()
		{
			Connect(m_Device.Port);
			Assert.True(Until(() => Received().Length == 2));
			m_Form.Close();
			Assert.True(Until(() => Received().Length == 3));
			// Closing the window sends GTL, just as the CLOSE button does.
			Assert.Equal("GTL", Received()[2]);
		}
	}
}
