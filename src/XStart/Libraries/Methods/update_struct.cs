/*
 * Reads the update page and keeps its answer in the struct's fields. ReadUpdatePage builds the
 * request URL through url_struct and applies the proxy choice stored in the program's registry
 * key. It then parses the [general] section into IsEnabled, LatestVersion and the three private
 * banned fields. IsAvailable must be called afterwards on the same struct value, since it compares
 * LatestVersion with the running version. After a successful read, UpdateBanned stores a changed
 * banned_version in the registry, rewrites cvar.dat and has trial_struct recheck the trial status.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Management;
using Microsoft.Win32;

namespace XStart.Libraries.Methods
{

	public struct update_struct
	{

		public bool IsEnabled;

		public bool IsRead;

		public string LatestVersion;


		/// <summary>
		/// The three banned fields are filled only from the update page and are read only by
		/// UpdateBanned.
		/// </summary>
		private string code_banned;

		private string name_banned;

		private string banned_version;

		/// <summary>
		/// A "Proxy Settings" value of 1 uses the request's default proxy. A value of 2 uses the
		/// stored "Proxy Address", with local addresses bypassed. Any other value, a missing key or
		/// a failed cast leaves a WebProxy with no address, so the request goes out directly.
		/// </summary>
		private IWebProxy GetProxy(WebRequest webRequest)
		{
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			IWebProxy result = new WebProxy();
			using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(VariablesLibrary.Path.ProgramKey))
			{
				try
				{
					if ((int)registryKey.GetValue("Proxy Settings") == 1)
					{
						result = webRequest.Proxy;
					}
					else if ((int)registryKey.GetValue("Proxy Settings") == 2 && (string)registryKey.GetValue("Proxy Address") != null)
					{
						result = new WebProxy((string)registryKey.GetValue("Proxy Address"), true);
					}
				}
				catch
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Does its work only when the stored "Bnd" value is absent or differs from banned_version;
		/// an unchanged value returns early. When the program key itself is missing, flag stays
		/// true and the file is still written.
		/// </summary>
		private void UpdateBanned()
		{
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			bool flag = true;
			RegistryKey registryKey = Registry.CurrentUser;
			try
			{
				if (registryKey.OpenSubKey(VariablesLibrary.Path.ProgramKey) != null)
				{
					if (registryKey.OpenSubKey(VariablesLibrary.Path.ProgramKey).GetValue("Bnd") == null)
					{
						registryKey = registryKey.OpenSubKey(VariablesLibrary.Path.ProgramKey, true);
						registryKey.SetValue("Bnd", this.banned_version);
						flag = true;
					}
					else if (((string)registryKey.OpenSubKey(VariablesLibrary.Path.ProgramKey).GetValue("Bnd")) != this.banned_version)
					{
						registryKey = registryKey.OpenSubKey(VariablesLibrary.Path.ProgramKey, true);
						registryKey.SetValue("Bnd", this.banned_version);
						flag = true;
					}
					else
					{flag = false;}
				}
			}
			catch (Exception)
			{
			}
			registryKey = null;
			if (!flag)
			{return;}
			// cvar.dat is recreated with two lines: "x" plus code_banned, then "z" plus
			// name_banned. Afterwards GetTrialStatus is called on a fresh trial_struct.
			if (File.Exists(VariablesLibrary.Path.ApplicationPath + "\\cvar.dat"))
			{
				File.Delete(VariablesLibrary.Path.ApplicationPath + "\\cvar.dat");
			}
			try
			{
				FileStream fileStream = new FileStream(VariablesLibrary.Path.ApplicationPath + "\\cvar.dat", FileMode.Create, FileAccess.Write);
				StreamWriter streamWriter = new StreamWriter(fileStream);
				streamWriter.WriteLine("x" + this.code_banned);
				streamWriter.WriteLine("z" + this.name_banned);
				streamWriter.Close();
				fileStream.Close();
				trial_struct trial_struct = default(trial_struct);
				trial_struct.GetTrialStatus();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// IsEnabled defaults to true so a failed or partial read never disables the feature;
		/// IsRead tells callers whether the page was parsed.
		/// </summary>
		public void ReadUpdatePage()
		{
			this.IsEnabled = true;
			url_struct url = default(url_struct);
			// Building this URL already runs the registry and WMI reads in url_struct, before the
			// 3-second request timeout applies.
			WebRequest webRequest = WebRequest.Create(url.GenerateWebUpdates());
			webRequest.Proxy = this.GetProxy(webRequest);
			webRequest.Timeout = 3000;
			try
			{
				WebResponse webResponse = webRequest.GetResponse();
				Stream responseStream = webResponse.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream, Encoding.Default, true);
				string text;
				do
				{
					text = streamReader.ReadLine();
					// Keys are matched by substring, not exactly, and in the order shown. A line
					// containing "enabled" is therefore always read as that key. The value is
					// everything after the last '=', with spaces trimmed. The section ends at the
					// next line containing '['.
					if (text != null && text.LastIndexOf("[general]") != -1)
					{
						do
						{
							text = streamReader.ReadLine();
							if (text != null)
							{
								if (text.LastIndexOf("enabled") != -1)
								{
									string value = text.Substring(text.LastIndexOf("=") + 1).TrimStart(new char[]{' '}).TrimEnd(new char[]{' '});
									// Only the exact lowercase "true" keeps the feature on; "True"
									// or "1" turns it off.
									if (value == "true")
									{
										this.IsEnabled = true;
									}
									else
									{
										this.IsEnabled = false;
									}
								}
								else if (text.LastIndexOf("latest_version") != -1)
								{
									this.LatestVersion = text.Substring(text.LastIndexOf("=") + 1).TrimStart(new char[]{' '}).TrimEnd(new char[]{' '});
								}
								else if (text.LastIndexOf("code_banned") != -1)
								{
									this.code_banned = text.Substring(text.LastIndexOf("=") + 1).TrimStart(new char[]{' '}).TrimEnd(new char[]{' '});
								}
								else if (text.LastIndexOf("name_banned") != -1)
								{
									this.name_banned = text.Substring(text.LastIndexOf("=") + 1).TrimStart(new char[]{' '}).TrimEnd(new char[]{' '});
								}
								else if (text.LastIndexOf("banned_version") != -1)
								{
									this.banned_version = text.Substring(text.LastIndexOf("=") + 1).TrimStart(new char[]{' '}).TrimEnd(new char[]{' '});
								}
							}
						}
						while (text != null && text.LastIndexOf("[") == -1);
					}
				}
				while (text != null);
				streamReader.Close();
				webResponse.Close();
				// Banned data is applied only after the whole page has been read. A network or
				// read error skips this step and leaves IsRead false.
				this.UpdateBanned();
				this.IsRead = true;
			}
			catch
			{
				this.IsRead = false;
			}
		}

		/// <summary>
		/// Versions take the form "major.minor" or "major.minor.patch", with a missing patch
		/// counted as 0, and are compared field by field. Example: latest "2.1" against current
		/// "2.0.5" gives [2,1,0] against [2,0,5], so the result is true. Any parse failure,
		/// including a null LatestVersion before ReadUpdatePage, gives false. Parts beyond the
		/// third are ignored.
		/// </summary>
		public bool IsAvailable()
		{
			bool result = false;
			try
			{
				XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
				string[] parts;
				int[] latest = new int[3];
				int[] current = new int[3];
				parts = this.LatestVersion.Split(new char[]{
					'.'
				});
				latest[0] = int.Parse(parts[0]);
				latest[1] = int.Parse(parts[1]);
				if (parts.Length == 2)
				{
					latest[2] = 0;
				}
				else
				{
					latest[2] = int.Parse(parts[2]);
				}
				parts = VariablesLibrary.Product.ProgramVersion.Split(new char[]{
					'.'
				});
				current[0] = int.Parse(parts[0]);
				current[1] = int.Parse(parts[1]);
				if (parts.Length == 2)
				{
					current[2] = 0;
				}
				else
				{
					current[2] = int.Parse(parts[2]);
				}
				if (latest[0] > current[0])
				{result = true;
				}
				else if (latest[0] == current[0])
				{
					if (latest[1] > current[1])
					{result = true;
					}
					else if (latest[1] == current[1] && latest[2] > current[2])
					{result = true;}
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}
	}
}
