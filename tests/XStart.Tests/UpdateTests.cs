using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lordero.Dialogs.MsgBoxEx;
using Lordero.Dialogs.ProxyBoxEx;
using Microsoft.Win32;
using Xunit;
using XStart.Libraries.Languages;
using XStart.Libraries.Methods;

namespace XStart.Tests
{
	public class UpdateTests : FreshProfile
	{
		[Fact]
		public void ManualCheckTellsLatestVersionOrOffersTheNewOne()
		{
			LanguagesLib lang = new LanguagesLib();
			WindowBox window = Program.StartInTrial(null);

			Assert.Equal(lang.Text("LatestVersion"), Check(window, Var.Product.ProgramVersion, "okButton"));
			Assert.Equal(lang.Text("NewVersionAvailable"), Check(window, "99.0", "yesButton"));
			// Yes hides the window and hands over the download link.
			Assert.False(window.Visible);
			window.Dispose();
		}

		[Fact]
		public void NoConnectionOffersTheProxySettingsAndTheNextRequestGoesThroughTheProxy()
		{
			// Nothing answers the update address: the message's proxy button opens the proxy settings.
			WindowBox window = Program.StartInTrial(null);
			string message = null;
			Program.OnDialog<MsgBox>(box =>
			{
				message = box.Controls["textLabel"].Text;
				Program.OnDialog<ProxyBox>(proxyBox =>
				{
					Program.Field<CheckBox>(proxyBox, "enableProxy").Checked = true;
					Program.Field<RadioButton>(proxyBox, "httpProxy").Checked = true;
					Program.Field<TextBox>(proxyBox, "addressProxy").Text = "127.0.0.1";
					Program.Field<TextBox>(proxyBox, "portProxy").Text = "18731";
					Program.Field<Button>(proxyBox, "okButton").PerformClick();
				});
				((Button)box.Controls["proxyButton"]).PerformClick();
			});
			Program.Click(window, "setUpdate_Click");
			window.Dispose();
			Assert.Equal(new LanguagesLib().Text("NoInternetConnection"), message);
			Assert.Equal(2, Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("Proxy Settings"));

			// No proxy is used for an address of this machine, so the page is asked of a host only the proxy answers.
			SettingsBase settings = Program.Settings();
			settings["LorderoUpdateUrl"] = "http://update.invalid/update.php";
			// The system's proxy (setting 1) is that proxy too, handed over as Windows does: as no WebProxy.
			IWebProxy system = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new SystemProxy();
			TcpListener proxy = new TcpListener(IPAddress.Loopback, 18731);
			proxy.Start();
			try
			{
				foreach (int setting in new[] { 2, 1 })
				{
					Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey, true).SetValue("Proxy Settings", setting);
					Task<update_struct> check = Task.Run(() => { update_struct u = new update_struct(); u.ReadUpdatePage(); return u; });
					Task<TcpClient> accept = proxy.AcceptTcpClientAsync();
					// The program's window made this thread's context a message loop's: the test waits instead of awaiting.
					Assert.True(accept.Wait(5000));
					using (TcpClient client = accept.Result)
					{
						StreamReader reader = new StreamReader(client.GetStream());
						Assert.StartsWith("GET http://update.invalid/update.php?version=", reader.ReadLine());
						while (reader.ReadLine() != "") { }
						byte[] data = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n[general]\nlatest_version = 9.0\n");
						client.GetStream().Write(data, 0, data.Length);
					}
					Assert.Equal("9.0", check.Result.LatestVersion);
				}
			}
			finally
			{
				proxy.Stop();
				settings["LorderoUpdateUrl"] = Var.Path.LorderoUpdateUrl;
				WebRequest.DefaultWebProxy = system;
			}
		}

		/// <summary>
		/// Runs the menu's update check against a page naming the version, answers the message
		/// with the given button and returns its text.
		/// </summary>
		private static string Check(WindowBox window, string version, string button)
		{
			string text = null;
			return LibrariesTests.Serve("[general]\nenabled = true\nlatest_version = " + version + "\n", u =>
			{
				Program.OnDialog<MsgBox>(box =>
				{
					text = box.Controls["textLabel"].Text;
					((Button)box.Controls[button]).PerformClick();
				});
				Program.Click(window, "setUpdate_Click");
				return text;
			});
		}

		class SystemProxy : IWebProxy
		{
			public ICredentials Credentials { get; set; }
			public Uri GetProxy(Uri destination) { return new Uri("http://127.0.0.1:18731/"); }
			public bool IsBypassed(Uri host) { return false; }
		}
	}
}
