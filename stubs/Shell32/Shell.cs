// Stand-in for the Windows Shell automation object (COM Shell.Application, "Microsoft Shell Controls And
// Automation"): there is no COM here, so each call only reports itself on stderr.
using System;

namespace Shell32
{

	/// <summary>
	/// The calls of the Shell automation object that the menu makes.
	/// </summary>
	public interface Shell
	{
		void FindFiles();

		void FileRun();

		void ShutdownWindows();
	}

	public class ShellClass : Shell
	{

		/// <summary>
		/// Stands in for the Windows Search dialog.
		/// </summary>
		public void FindFiles()
		{
			Console.Error.WriteLine("[Shell32] FindFiles()");
		}

		/// <summary>
		/// Stands in for the Run dialog.
		/// </summary>
		public void FileRun()
		{
			Console.Error.WriteLine("[Shell32] FileRun()");
		}

		/// <summary>
		/// Stands in for the Shut Down dialog.
		/// </summary>
		public void ShutdownWindows()
		{
			Console.Error.WriteLine("[Shell32] ShutdownWindows()");
		}
	}
}
