/*
 * Kinds of description output, from ODF and print to screen and television forms, numbered 0 to 21
 * explicitly and without gaps.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum OutputDescriptionType
{
    Odf = 0,
    Print = 1,
    Csv = 2,
    Frontend = 3,
    Scb = 4,
    Tsf = 5,
    OfficialOutput = 6,
    ShortName = 7,
    PdfOutput = 8,
    Abbreviation = 9,
    ShortWithParenthesis = 10,
    Short = 11,
    ScreenText = 12,
    CodeDescription = 13,
    ClassText = 14,
    WebsiteNames = 15,
    Television = 16,
    PrintTest = 17,
    NoBlank = 18,
    Long = 19,
    Extensive = 20,
    Both = 21
}
