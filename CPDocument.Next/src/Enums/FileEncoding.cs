/*
 * Named text encodings that the loader maps to .NET Encoding objects.
 */
namespace CPDocument.Next.Enums
{
	public enum FileEncoding
	{
		ANSI,
		ASCII,
		UTF8,
		UTF16BE,
		UTF16LE,
		UTF32
	}
}
