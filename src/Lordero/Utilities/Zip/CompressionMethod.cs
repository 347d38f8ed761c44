using Lordero.Utilities.Zip ;
using Lordero.Utilities.Zip.Checksums;
using Lordero.Utilities.Zip.Compression;

namespace Lordero.Utilities.Zip
{
	/// <summary>
	/// Defines the compression methods that can be used for an archive entry.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// These are the method numbers written into an archive entry, so they are not a running
		/// count and must not be renumbered.
		/// </summary>
		Stored   = 0,
		Deflated = 8,
		Deflate64  = 9,
		BZip2    = 12,
		WinZipAES = 99,
	}
}
