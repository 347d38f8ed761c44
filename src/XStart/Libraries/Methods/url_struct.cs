/*
 * Builds the two query URLs the program sends to its web service. Both carry the encoded
 * registration data as rid2 and the machine's network adapter MAC addresses as mid.
 * GenerateWebLink targets link.php with a link id, while GenerateWebUpdates targets the update URL
 * that update_struct reads. When a generator returns null, concatenation turns it into an empty
 * parameter.
 */
using System;
using Microsoft.Win32;
using System.Management;

namespace XStart.Libraries.Methods
{

	public struct url_struct
	{

		/// <summary>
		/// Reads RegName and RegControlCode from the program's HKCU key. Each name character
		/// becomes its code minus 30, zero-padded to three digits: 'A' (65) gives "035", so "AB"
		/// gives "035036". The control code is parsed as a long and reduced by a fixed offset. The
		/// result is the name digits, then "-78", then the code. If reading fails partway, the
		/// values keep whatever was read before the failure. With neither value present, the result
		/// is null.
		/// </summary>
		private string GenerateRID2()
		{
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			string text = null;
			string text2 = null;
			string text3 = null;
			try
			{
				RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(VariablesLibrary.Path.ProgramKey);
				text2 = (string)registryKey.GetValue("RegName");
				text3 = (string)registryKey.GetValue("RegControlCode");
				long num = long.Parse(text3);
				num -= 12211458L;
				text3 = num.ToString();
			}
			catch (Exception)
			{
			}
			string text4 = null;
			if (text2 != null && (text2 != ""))
			{
				for (int i = 0; i < text2.Length; i++)
				{
					if (text2[i] - '\u001e' < '\n')
					{
						text4 = text4 + "00" + (text2[i] - '\u001e');
					}
					else if ((int)(text2[i] - '\u001e') < 100)
					{
						text4 = text4 + "0" + (text2[i] - '\u001e');
					}
					else
					{text4 = text4 + (text2[i] - '\u001e');}
				}
			}
			text = text4;
			if (text3 != null && (text3 != ""))
			{text = text + "-78" + text3;}
			return text;
		}

		/// <summary>
		/// Queries Win32_NetworkAdapterConfiguration twice: once to size the array, then again to
		/// fill it with every non-null MacAddress. Later duplicates are set to null so each address
		/// appears once. Colons are then removed and the rest joined with '-': "AA:BB", "CC:DD",
		/// "AA:BB" gives "AABB-CCDD". When no MAC is found or WMI fails, the result is null.
		/// </summary>
		private string GenerateMID()
		{
			string text = null;
			try
			{
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				int count = managementObjectCollection.Count;
				managementObjectCollection.Dispose();
				managementObjectSearcher.Dispose();
				if (count > 0)
				{
					managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
					managementObjectCollection = managementObjectSearcher.Get();
					string[] array = new string[count];
					int num = 0;
					using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementObjectCollection.GetEnumerator())
					{
						while (managementObjectEnumerator.MoveNext())
						{
							ManagementObject managementObject = (ManagementObject)managementObjectEnumerator.Current;
							if (managementObject["MacAddress"] != null)
							{
								array[num] = managementObject["MacAddress"].ToString();
								num++;
							}
						}
						for (int num2 = 0; num2 < count; num2++)
						{
							for (int num3 = 0; num3 < count; num3++)
							{
								if (array[num2] == array[num3] && num2 != num3)
								{
									array[num3] = null;
								}
							}
						}
						for (int num4 = 0; num4 < count; num4++)
						{
							if (array[num4] != null)
							{
								array[num4] = array[num4].Replace(":", "");
								text = text + array[num4] + "-";
							}
						}
						text = text.TrimEnd(new char[]{
							'-'
						});
					}
					managementObjectCollection.Dispose();
					managementObjectSearcher.Dispose();
				}
			}
			catch (Exception)
			{
				text = null;
			}
			return text;
		}

		/// <summary>
		/// Each call re-runs the registry and WMI reads, so building a link is not instant.
		/// </summary>
		public string GenerateWebLink(string id)
		{
			XStart.Libraries.Languages.LanguagesLib LanguageLibrary = new XStart.Libraries.Languages.LanguagesLib();
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			return VariablesLibrary.Path.LorderoUrl + "link.php?id=" + id + "&language=" + LanguageLibrary.GetId() + "&product=" + VariablesLibrary.Product.ProgramName + "&version=" + VariablesLibrary.Product.ProgramVersion + "&product_id=" + VariablesLibrary.Product.ProductID + "&rid2=" +
				this.GenerateRID2() + "&mid=" + this.GenerateMID();
		}

		public string GenerateWebUpdates()
		{
			XStart.Libraries.Languages.LanguagesLib LanguageLibrary = new XStart.Libraries.Languages.LanguagesLib();
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			return VariablesLibrary.Path.LorderoUpdateUrl + "?version=" + VariablesLibrary.Product.ProgramVersion + "&language=" + LanguageLibrary.GetId() + "&product_id=" + VariablesLibrary.Product.ProductID + "&rid2=" + this.GenerateRID2() + "&mid=" + this.GenerateMID();
		}
	}
}
