// Stand-in list tool: gives PDFsharp a TrueType font installed on the machine (DejaVu Sans, or
// Arial on Windows) for every font the renderer asks for.
using PdfSharp.Fonts;

namespace ListTool;

public sealed class SystemFontResolver : IFontResolver
{
    private static readonly string[] RegularFonts =
    {
        "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
        "/usr/share/fonts/dejavu/DejaVuSans.ttf",
        @"C:\Windows\Fonts\arial.ttf"
    };

    private static readonly string[] BoldFonts =
    {
        "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf",
        "/usr/share/fonts/dejavu/DejaVuSans-Bold.ttf",
        @"C:\Windows\Fonts\arialbd.ttf"
    };

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
    {
        return new FontResolverInfo(bold ? "bold" : "regular");
    }

    public byte[] GetFont(string faceName)
    {
        var candidates = faceName == "bold" ? BoldFonts.Concat(RegularFonts) : RegularFonts;
        var file = candidates.FirstOrDefault(File.Exists)
                   ?? throw new FileNotFoundException("No TrueType font found (install fonts-dejavu-core).");
        return File.ReadAllBytes(file);
    }
}
