/*
 * Encoding choices for loading; the loader reads unmatched values as UTF-8.
 */
namespace CPDocument.Enums {
	public enum FileEncoding {
		ANSI = 0,
		ASCII,
		UTF8,
		UTF16BE,
		UTF16LE,
		UTF32
	}
}
