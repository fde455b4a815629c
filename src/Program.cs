/*
 * Starts the message loop on the start form; closing that form ends the program.
 */
using System;
using System.Windows.Forms;

namespace Gapple
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new StartForm());
		}
	}
}
