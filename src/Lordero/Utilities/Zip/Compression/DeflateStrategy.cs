using Lordero.Utilities.Zip .Checksums ;

namespace Lordero.Utilities.Zip.Compression
{
	/// <summary>
	/// Identify algorythm parameters for use with compression.
	/// </summary>
	public enum DeflateStrategy
	{
		/// <summary>
		///  The default strategy. Compression.
		/// </summary>
		Default = 0,
		
		/// <summary>
		/// This strategy will only allow longer string repetitions instead of
		/// a lot of short matches.  
		/// </summary>
		Filtered = 1,

		/// <summary>
		/// This strategy will not look for string repetitions at all.  Only
		/// symbols are Huffman compressed.
		/// </summary>
		HuffmanOnly = 2
	}
}
