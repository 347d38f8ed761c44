/*
 * Installs a theme archive by unpacking its zip entries into a folder, named after the archive,
 * under the themes path. The folder is created first. Each file entry is then streamed out in
 * 2048-byte chunks, after its path is checked to stay inside that folder. The method returns true
 * only after every entry has been read.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace XStart.Libraries.Methods
{
	public struct theme_struct
	{
		public bool ImportThemeFile(string filePath)
		{
			if (!File.Exists(filePath))
			{return false;}
			XStart.Libraries.Variables.VariablesLib VariablesLibrary = new XStart.Libraries.Variables.VariablesLib();
			// Two extensions are stripped and "%20" is turned into spaces, so "My%20Theme.xst.zip"
			// becomes "My Theme".
			string themePath = VariablesLibrary.Path.ThemesPath + "\\" + Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(filePath)).Replace("%20", " ").TrimStart(new char[0])
			                                                                                                                    .TrimEnd(new char[0]);
			if (!Directory.Exists(themePath))
			{
				Directory.CreateDirectory(themePath);
			}
			ZipInputStream zipInputStream = null;
			ZipEntry zipEntry = null;
			try
			{
				// The trailing separator stops a sibling folder such as "BlueDark" from passing
				// the prefix check meant for "Blue". Any entry whose full path lands outside the
				// theme folder, for example one using "..", is skipped.
				string themeFolder = Path.GetFullPath(themePath + @"\");
				zipInputStream = new ZipInputStream(File.OpenRead(filePath));
				while ((zipEntry = zipInputStream.GetNextEntry()) != null)
				{
					// Directory entries have no file name and are skipped; a file's folders are
					// created before it is written.
					if (Path.GetFileName(zipEntry.Name) == string.Empty)
					{continue;}
					string entryPath = Path.GetFullPath(themePath + "\\" + zipEntry.Name);
					if (!entryPath.StartsWith(themeFolder, StringComparison.OrdinalIgnoreCase))
					{continue;}
					int count = 2048;
					byte[] buffer = new byte[2048];
					Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
					// File.Create replaces an existing file of the same name.
					FileStream fileStream = File.Create(entryPath);
					try
					{
						do
						{
							count = zipInputStream.Read(buffer, 0, buffer.Length);
							if (count > 0)
							{
								fileStream.Write(buffer, 0, count);
							}
						}
						while (count > 0);
					}
					finally
					{
						fileStream.Close();
					}
					fileStream = null;
				}
				zipEntry = null;
				zipInputStream.Close();
				zipInputStream = null;
				return true;
			}
			catch (Exception)
			{
				// On any failure the method returns false, but the created folder and the files
				// already extracted stay on disk.
				zipEntry = null;
				if (zipInputStream != null)
				{
					zipInputStream.Close();
				}
				zipInputStream = null;
			}
			return false;
		}
	}
}
