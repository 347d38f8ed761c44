using System.IO;
using Microsoft.Win32;
using Xunit;

namespace XStart.Tests
{
	public class StartTests : FreshProfile
	{
		[Fact]
		public void ContinuingTheTrialShowsTheWindow()
		{
			WindowBox window = Program.StartInTrial(null);
			Assert.True(window.Visible);
			Assert.True(Directory.Exists(Var.Path.ApplicationPath + "/Root"));
			window.Dispose();
		}
	}
}
