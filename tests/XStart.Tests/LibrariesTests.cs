/*
 * Tests the update-page reader and theme import. Serve answers one request with a given page on a
 * fixed local address while the reader runs, and the listener is closed even if reading throws.
 * The theme test builds a zip with one entry naming a parent folder, to check the import keeps
 * entries inside the theme's own folder.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using XStart.Libraries.Methods;

namespace XStart.Tests
{
	public class LibrariesTests : FreshProfile
	{
		[Fact]
		public void UpdatePageGivesVersionStateAndBannedLists()
		{
			// The page is ini-style text with one [general] section.
			string page = "[general]\nenabled = true\nlatest_version = 2.1.0\ncode_banned = 11*22\nname_banned = Bad Name\nbanned_version = 3\n";
			update_struct update = Serve(page, u => { u.ReadUpdatePage(); return u; });
			Assert.True(update.IsRead);
			Assert.True(update.IsEnabled);
			Assert.Equal("2.1.0", update.LatestVersion);
			Assert.False(update.IsAvailable());
			// Banned codes and names are written to cvar.dat one per line, a code prefixed with
			// 'x' and a name with 'z'.
			Assert.Equal(new[] { "x11*22", "zBad Name" }, File.ReadAllLines(Var.Path.ApplicationPath + "/cvar.dat"));

			update.LatestVersion = "2.2";
			Assert.True(update.IsAvailable());
			// A second page with enabled = false turns IsEnabled off.
			update = Serve("[general]\nenabled = false\n", u => { u.ReadUpdatePage(); return u; });
			Assert.False(update.IsEnabled);
		}

		[Fact]
		public void ThemeUnpacksIntoItsOwnFolderAndSkipsEntriesClimbingOut()
		{
			// The file name without its extension, Blue, becomes the theme's folder name.
			string zip = Path.Combine(Path.GetTempPath(), "Blue.rxt");
			using (ZipOutputStream output = new ZipOutputStream(File.Create(zip)))
			{
				foreach (string name in new[] { "theme.ini", "images/top.png", "../escaped.ini" })
				{
					output.PutNextEntry(new ZipEntry(name));
					byte[] data = Encoding.ASCII.GetBytes("[theme]");
					output.Write(data, 0, data.Length);
				}
			}

			Assert.True(new theme_struct().ImportThemeFile(zip));
			Assert.True(File.Exists(Var.Path.ThemesPath + "/Blue/theme.ini"));
			Assert.True(File.Exists(Var.Path.ThemesPath + "/Blue/images/top.png"));
			// The entry "../escaped.ini" would have landed in ThemesPath itself.
			Assert.False(File.Exists(Var.Path.ThemesPath + "/escaped.ini"));

			// The library's own unzip makes the folder of an entry inside a subfolder.
			using (ZipOutputStream output = new ZipOutputStream(File.Create(zip)))
				output.PutNextEntry(new ZipEntry("Images/screenshot.png"));
			new Lordero.Utilities.Zip.ZipObject().UnZip(zip, Var.Path.ApplicationPath + "/Unzipped");
			Assert.True(File.Exists(Var.Path.ApplicationPath + "/Unzipped/Images/screenshot.png"));
		}

		/// <summary>
		/// Serves one update page on the address the tests give the program.
		/// </summary>
		internal static T Serve<T>(string page, Func<update_struct, T> read)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:18731/");
			listener.Start();
			try
			{
				// BeginGetContext is called once, so only one request is answered on each Serve.
				listener.BeginGetContext(asyncResult =>
				{
					HttpListenerContext context = listener.EndGetContext(asyncResult);
					byte[] data = Encoding.ASCII.GetBytes(page);
					context.Response.OutputStream.Write(data, 0, data.Length);
					context.Response.Close();
				}, null);
				// The reader runs on the calling thread while the callback serves the page.
				return read(new update_struct());
			}
			finally
			{
				listener.Close();
			}
		}
	}
}
