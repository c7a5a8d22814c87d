/*
 * Tests the form's start state, its settings file and its IP address boxes with no device, and
 * provides the helpers that DeviceTests also uses. Open shows a form as Main would, and Find
 * locates a control by name anywhere in the control tree. Raise calls a protected On... method by
 * reflection, to fire events that outside code cannot raise. Test parallelization is off for the
 * assembly because both classes open forms that read the same settings file beside the program.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDSA_Socket.Tests {
	// Jobs that need no device: start, settings, IP entry.
	public class FormTests
	{
		// The real form, shown, as Main runs it.
		internal static PDSA_Socket Open()
		{
			PDSA_Socket form = new PDSA_Socket();
			form.Show();
			// Handles the messages that Show queued before the test inspects the form.
			Application.DoEvents();
			return form;
		}

		internal static T Find<T>(Form form, String name) where T : Control
		{
			// The search covers nested containers too and takes the first match; a missing name
			// throws.
			return (T)form.Controls.Find(name, true)[0];
		}

		// Raises a control's event through its own protected On... method.
		internal static void Raise(Control control, String method, EventArgs e)
		{
			// Non-public instance lookup is needed because On... methods are protected.
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		// Connected: CLOSE and the device buttons usable, OPEN not; at start the other way round.
		internal static void AssertConnected(Form form, bool connected)
		{
			Assert.Equal(!connected, Find<Button>(form, "CommandDevOpenBt").Enabled);
			Assert.Equal(connected, Find<Button>(form, "CommandDevCloseBt").Enabled);
			Assert.Equal(connected, Find<GroupBox>(form, "groupBoxOutput").Enabled);
			Assert.Equal(connected, Find<GroupBox>(form, "groupBoxSend").Enabled);
			Assert.Equal(connected, Find<Button>(form, "CommandRatedBt").Enabled);
			Assert.Equal(connected, Find<Button>(form, "CommandRemOffBt").Enabled);
		}

		/// <summary>
		/// The form keeps its settings in this file beside the program's assembly.
		/// </summary>
		private static readonly String SettingsFile = Path.Combine(Path.GetDirectoryName(typeof(PDSA_Socket).Assembly.Location), "PDSA_Socket.txt");

		private static String Address(Form form)
		{
			return Find<TextBox>(form, "TextIpAddr0Bx").Text + "." + Find<TextBox>(form, "TextIpAddr1Bx").Text + "."
				+ Find<TextBox>(form, "TextIpAddr2Bx").Text + "." + Find<TextBox>(form, "TextIpAddr3Bx").Text
				+ ":" + Find<NumericUpDown>(form, "NumericPortNoUpDown").Value;
		}

		[Fact]
		public void StartLeavesOnlyConnectSaveAndClearUsable()
		{
			using (PDSA_Socket form = Open()) {
				AssertConnected(form, false);
				Assert.True(Find<Button>(form, "CommandSaveBt").Enabled);
				Assert.True(Find<Button>(form, "CommandClearBt").Enabled);
			}
		}

		[Fact]
		public void SettingsAreSavedLoadedAndResetWhenBad()
		{
			// With no file present, the form starts on its defaults.
			File.Delete(SettingsFile);
			try {
				using (PDSA_Socket form = Open()) {
					Assert.Equal("192.168.1.1:10001", Address(form));
					Find<TextBox>(form, "TextIpAddr0Bx").Text = "127";
					Find<TextBox>(form, "TextIpAddr1Bx").Text = "0";
					Find<TextBox>(form, "TextIpAddr2Bx").Text = "0";
					Find<NumericUpDown>(form, "NumericPortNoUpDown").Value = 10002;
					Find<Button>(form, "CommandSaveBt").PerformClick();
				}
				// Settings are saved one value per line: the four octets, then the port.
				Assert.Equal(new[] { "127", "0", "0", "1", "10002" }, File.ReadAllLines(SettingsFile));
				using (PDSA_Socket form = Open()) {
					Assert.Equal("127.0.0.1:10002", Address(form));
				}
				File.WriteAllLines(SettingsFile, new[] { "10", "0", "0", "5", "70000" });
				using (PDSA_Socket form = Open()) {
					Assert.Equal("192.168.1.1:10001", Address(form));
				}
			}
			finally {
				File.Delete(SettingsFile);
			}
		}

		[Fact]
		public void IpBoxesTakeDigitsKeepThreeAndClampOnLeave()
		{
			using (PDSA_Socket form = Open()) {
				TextBox box = Find<TextBox>(form, "TextIpAddr2Bx");
				KeyPressEventArgs letter = new KeyPressEventArgs('a');
				KeyPressEventArgs digit = new KeyPressEventArgs('7');
				KeyPressEventArgs back = new KeyPressEventArgs('\b');
				Raise(box, "OnKeyPress", letter);
				Raise(box, "OnKeyPress", digit);
				Raise(box, "OnKeyPress", back);
				// The handler rejects a letter by setting KeyChar to '\0', and lets digits and
				// backspace through.
				Assert.Equal('\0', letter.KeyChar);
				Assert.Equal('7', digit.KeyChar);
				Assert.Equal('\b', back.KeyChar);

				box.Text = "1234";
				// Given more than three characters, the box keeps the last three: 1234 becomes
				// 234.
				Assert.Equal("234", box.Text);

				box.Text = "";
				Raise(box, "OnLeave", EventArgs.Empty);
				// On leave, an empty box becomes 0 and a value over 255 becomes 255.
				Assert.Equal("0", box.Text);
				box.Text = "300";
				Raise(box, "OnLeave", EventArgs.Empty);
				Assert.Equal("255", box.Text);
			}
		}
	}
}
