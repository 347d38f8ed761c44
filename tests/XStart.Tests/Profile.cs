using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using XStart.Libraries.Variables;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XStart.Tests
{
	/// <summary>
	/// Each test starts from a fresh profile: no XStart or trial keys, no data folder.
	/// </summary>
	public abstract class FreshProfile
	{
		protected readonly VariablesLib Var = new VariablesLib();

		protected FreshProfile()
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Lordero", false);
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Lib7", false);
			if (Directory.Exists(Var.Path.ApplicationPath))
				Directory.Delete(Var.Path.ApplicationPath, true);
			Directory.CreateDirectory(Var.Path.ApplicationPath);
		}
	}
}
