/*
 * Runs the PDSA_Socket form as the application's main window and message loop.
 */
using System;
using System.Windows.Forms;

namespace PDSA_Socket {
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new PDSA_Socket());
		}
	}
}
