/*
 * Extracts each file entry of a zip archive into an output folder, walking the entries in order
 * through one ZipInputStream, and declares an exception type that passes its three constructors to
 * ApplicationException.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;
using ICSharpCode.SharpZipLib.Zip;

namespace Lordero.Utilities.Zip
{
	#region SharpZipLib

	public class ZipObject
	{
		public void UnZip(string inputPath, string outputPath)
		{
			using (ZipInputStream s = new ZipInputStream(File.OpenRead(inputPath)))
			{
				ZipEntry theEntry;

				while((theEntry = s.GetNextEntry()) != null)
				{
					System.IO.Directory.CreateDirectory(outputPath);

					// Names ending in a separator have an empty file name and are skipped; their
					// folders are made when a file inside them is written.
					if(Path.GetFileName(theEntry.Name) != String.Empty)
					{
						string strNewFile = outputPath + @"\" + theEntry.Name;
						string baseFolder = Path.GetFullPath(outputPath + @"\");
						// A name like "..\x.txt" resolves outside the output folder, fails this
						// check and is skipped.
						if(!Path.GetFullPath(strNewFile).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}
						// An entry inside a subfolder needs its folders made first.
						Directory.CreateDirectory(Path.GetDirectoryName(strNewFile));
						using (FileStream streamWriter = File.Create(strNewFile))
						{

							int size = 2048;
							byte[] data = new byte[2048];
				
							while(true)
							{
								// Read returns only the current entry's bytes and then 0 at that
								// entry's end, which ends this file.
								size = s.Read(data, 0, data.Length);
								if(size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else break;
							}

							streamWriter.Close();
						}
					}
				}
				s.Close();
			}
		}
	}

	#endregion

	public class SharpZipBaseException : ApplicationException
	{
		public SharpZipBaseException() : base()
		{
		}
		
		public SharpZipBaseException(string msg) : base(msg)
		{
		}
		
		public SharpZipBaseException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
