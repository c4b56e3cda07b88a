namespace Zallavio.RapidSpell.Compression.Wpf
{
	// should not be exposed.
	internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }
}
