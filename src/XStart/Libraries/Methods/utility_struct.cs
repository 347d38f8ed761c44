/*
 * Provides helpers for file names, registry key trees, directory trees and fonts. Registry copying
 * works top-down. CopyKeyTree checks the source and destination and creates the destination key.
 * CopyKeyValues then copies its values, and CopySubKeys recurses through the children. RenameKey
 * is a copy followed by deletion of the source. Directory copying mirrors this through
 * CopyDirectoryTree, CopySubFiles and CopySubDirectories, and also gives each destination folder a
 * desktop.ini. Every copy step ANDs its success into one bool and turns exceptions into false, so
 * a false result can mean a partial copy.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Text;

namespace XStart.Libraries.Methods
{

	public struct utility_struct
	{
		/// <summary>
		/// The check is case-sensitive, so "app.LNK" is not treated as a link.
		/// </summary>
		public bool IsLink(string path)
		{
			if (Path.GetExtension(path) == ".lnk")
			{return true;}
			if (Path.GetExtension(path) == ".url")
			{return true;}
			return false;
		}

		/// <summary>
		/// Rejects the nine characters Windows forbids in file names; an empty string returns true.
		/// </summary>
		public bool IsValidSystemName(string input)
		{
			char[] chars = input.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] == '"')
				{return false;}
				if (chars[i] == '*')
				{return false;}
				if (chars[i] == '|')
				{return false;}
				if (chars[i] == '?')
				{return false;}
				if (chars[i] == ':')
				{return false;}
				if (chars[i] == '\\')
				{return false;}
				if (chars[i] == '<')
				{return false;}
				if (chars[i] == '>')
				{return false;}
				if (chars[i] == '/')
				{return false;}
			}
			return true;
		}

		/// <summary>
		/// Returns a new array in reverse order and leaves the input unchanged.
		/// </summary>
		public string[] InvertString(string[] input)
		{
			string[] inverted = new string[input.Length];
			int j = 0;
			for (int i = input.Length - 1; i >= 0; i--)
			{
				inverted[j] = input[i];
				j++;
			}
			return inverted;
		}

		/// <summary>
		/// Each child is created under destinationKey, then reopened writable to receive the source
		/// child's values and, recursively, its own children. A failed value copy or deeper copy is
		/// recorded while the remaining siblings continue.
		/// </summary>
		public bool CopySubKeys(RegistryKey sourceKey, RegistryKey destinationKey)
		{
			bool result = true;
			try
			{
				int subKeyCount = sourceKey.SubKeyCount;
				if (subKeyCount > 0)
				{
					string[] subKeyNames = sourceKey.GetSubKeyNames();
					for (int i = 0; i < subKeyCount; i++)
					{
						destinationKey.CreateSubKey(subKeyNames[i]).Close();
						using (RegistryKey sourceSubKey = sourceKey.OpenSubKey(subKeyNames[i]))
						using (RegistryKey destinationSubKey = destinationKey.OpenSubKey(subKeyNames[i], true))
						{
							result &= this.CopyKeyValues(sourceSubKey, destinationSubKey);
							result &= this.CopySubKeys(sourceSubKey, destinationSubKey);
						}
					}
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// SetValue(name, object) picks the registry type from each value's .NET type. A value with
		/// the same name in the destination is overwritten.
		/// </summary>
		public bool CopyKeyValues(RegistryKey sourceKey, RegistryKey destinationKey)
		{
			bool result = true;
			try
			{
				int valueCount = sourceKey.ValueCount;
				if (valueCount > 0)
				{
					string[] valueNames = sourceKey.GetValueNames();
					for (int i = 0; i < valueCount; i++)
					{
						destinationKey.SetValue(valueNames[i], sourceKey.GetValue(valueNames[i]));
					}
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public bool CopyKeyTree(string sourcePath, string destinationPath)
		{
			return this.CopyKeyTree(Registry.CurrentUser, Registry.CurrentUser, sourcePath, destinationPath, false);
		}

		public bool CopyKeyTree(string sourcePath, string destinationPath, bool overwrite)
		{
			return this.CopyKeyTree(Registry.CurrentUser, Registry.CurrentUser, sourcePath, destinationPath, overwrite);
		}

		public bool CopyKeyTree(RegistryKey sourceKey, RegistryKey destinationKey, string sourcePath, string destinationPath)
		{
			return this.CopyKeyTree(sourceKey, destinationKey, sourcePath, destinationPath, false);
		}

		/// <summary>
		/// Returns false without copying when the source is missing or the destination already
		/// exists; with overwrite set, an existing destination is deleted first. Example: copying
		/// "A" to "B" when "B" exists and overwrite is false leaves both keys untouched and returns
		/// false.
		/// </summary>
		public bool CopyKeyTree(RegistryKey sourceKey, RegistryKey destinationKey, string sourcePath, string destinationPath, bool overwrite)
		{
			bool result = true;
			try
			{
				if (sourceKey.OpenSubKey(sourcePath) == null)
				{
					return false;
				}
				if (overwrite && destinationKey.OpenSubKey(destinationPath) != null)
				{
					destinationKey.DeleteSubKeyTree(destinationPath);
				}
				if (destinationKey.OpenSubKey(destinationPath) != null)
				{
					return false;
				}
				destinationKey.CreateSubKey(destinationPath).Close();
				using (RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourcePath))
				using (RegistryKey destinationSubKey = destinationKey.OpenSubKey(destinationPath, true))
				{
					result &= this.CopyKeyValues(sourceSubKey, destinationSubKey);
					result &= this.CopySubKeys(sourceSubKey, destinationSubKey);
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public bool RenameKey(string sourcePath, string destinationPath)
		{
			return this.RenameKey(Registry.CurrentUser, sourcePath, destinationPath);
		}

		/// <summary>
		/// Runs with overwrite off, so an existing destination makes the rename fail and the source
		/// stays. Both paths sit under the same key.
		/// </summary>
		public bool RenameKey(RegistryKey key, string sourcePath, string destinationPath)
		{
			bool result = true;
			try
			{
				// The source is deleted only when the copy succeeded.
				result = this.CopyKeyTree(key, key, sourcePath, destinationPath);
				if (result)
				{
					key.DeleteSubKeyTree(sourcePath);
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public void CheckDeleteOrderGroupKey(string registryPath)
		{
			this.CheckDeleteOrderGroupKey(Registry.CurrentUser, registryPath);
		}

		/// <summary>
		/// Removes the Order value, then deletes the key if it is now empty. A missing key, or an
		/// Order value that is not a string, throws; the throw is ignored and the key stays as it
		/// was.
		/// </summary>
		public void CheckDeleteOrderGroupKey(RegistryKey registryKey, string registryPath)
		{
			try
			{
				using (RegistryKey groupKey = registryKey.OpenSubKey(registryPath, true))
				{
					if ((string)groupKey.GetValue("Order") != null)
					{
						groupKey.DeleteValue("Order");
					}
					if (groupKey.SubKeyCount == 0 && groupKey.ValueCount == 0)
					{
						registryKey.DeleteSubKeyTree(registryPath);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public bool CopySubDirectories(string sourcePath, string destinationPath)
		{
			bool result = true;
			try
			{
				string[] directories = Directory.GetDirectories(sourcePath);
				foreach (string path in directories)
				{
					Directory.CreateDirectory(destinationPath + "\\" + Path.GetFileName(path));
					result &= this.CopySubFiles(path, destinationPath + "\\" + Path.GetFileName(path));
					result &= this.CopySubDirectories(path, destinationPath + "\\" + Path.GetFileName(path));
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Copies only the files directly inside sourcePath. File.Copy does not overwrite, so an
		/// existing target file ends the loop and the method returns false. If no desktop.ini was
		/// copied, one is written pointing at an icon in shell32.dll, with the icon index chosen by
		/// the OS major version.
		/// </summary>
		public bool CopySubFiles(string sourcePath, string destinationPath)
		{
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			bool result = true;
			try
			{
				string[] files = Directory.GetFiles(sourcePath);
				foreach (string file in files)
				{
					File.Copy(file, destinationPath + "\\" + Path.GetFileName(file));
				}
				if (!File.Exists(destinationPath + "\\desktop.ini"))
				{
					try
					{
						FileStream fileStream = new FileStream(destinationPath + "\\desktop.ini", FileMode.Create, FileAccess.Write);
						StreamWriter streamWriter = new StreamWriter(fileStream);
						streamWriter.WriteLine("[.ShellClassInfo]");
						streamWriter.WriteLine("IconFile=" + Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\shell32.dll");
						if (VariablesLibrary.Product.OSVersion.Major >= 6)
						{
							streamWriter.WriteLine("IconIndex=3");
						}
						else
						{
							streamWriter.WriteLine("IconIndex=19");
						}
						streamWriter.Close();
					}
					catch (Exception)
					{
					}
				}
				// Hidden and System on desktop.ini, together with System on the folder, are what
				// make Explorer apply it. If the file could not be written, SetAttributes throws
				// and the result is false.
				File.SetAttributes(destinationPath + "\\desktop.ini", FileAttributes.Hidden | FileAttributes.System);
				File.SetAttributes(destinationPath, FileAttributes.System);
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public bool CopyDirectoryTree(string sourcePath, string destinationPath)
		{
			return this.CopyDirectoryTree(sourcePath, destinationPath, false);
		}

		/// <summary>
		/// Follows the same rules as CopyKeyTree: false on a missing source or an existing
		/// destination, unless overwrite deletes the destination first.
		/// </summary>
		public bool CopyDirectoryTree(string sourcePath, string destinationPath, bool overwrite)
		{
			bool result = true;
			try
			{
				if (!Directory.Exists(sourcePath))
				{
					return false;
				}
				if (overwrite && Directory.Exists(destinationPath))
				{
					Directory.Delete(destinationPath, true);
				}
				if (Directory.Exists(destinationPath))
				{
					return false;
				}
				Directory.CreateDirectory(destinationPath);
				result &= this.CopySubFiles(sourcePath, destinationPath);
				result &= this.CopySubDirectories(sourcePath, destinationPath);
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Compares name case-insensitively with each installed font family name and stops at the
		/// first match.
		/// </summary>
		public bool CheckFontInstalled(string name)
		{
			bool result = false;
			name = name.ToLower();
			FontFamily[] families = FontFamily.Families;
			foreach (FontFamily fontFamily in families)
			{
				if (fontFamily.Name.ToLower() == name)
				{
					result = true;
					break;
				}
			}
			return result;
		}
	}
}
