/*
 * Dance rhythm types numbered 1 to 30 without gaps, each with a Description that serves as the
 * display name and adds spaces where the member name runs words together, as in HipHop, PasoDoble
 * and ChaCha. No member has the value 0, so a default-initialized RhythmType matches no named
 * rhythm and has no Description; code that converts stored numbers has to allow for that case.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum RhythmType
{
    [Description("Quickstep")] Quickstep = 1,
    [Description("Blues")] Blues = 2,
    [Description("March")] March = 3,
    [Description("Polka")] Polka = 4,
    [Description("Foxtrot")] Foxtrot = 5,
    [Description("Swing")] Swing = 6,
    [Description("Charleston")] Charleston = 7,
    [Description("Waltz")] Waltz = 8,
    [Description("Disco")] Disco = 9,
    [Description("Funk")] Funk = 10,
    [Description("Hip Hop")] HipHop = 11,
    [Description("Krump")] Krump = 12,
    [Description("Popping")] Popping = 13,
    [Description("Reggae")] Reggae = 14,
    [Description("Tango")] Tango = 15,
    [Description("Paso Doble")] PasoDoble = 16,
    [Description("Flamenco")] Flamenco = 17,
    [Description("Spanish Waltz")] SpanishWaltz = 18,
    [Description("Fandango")] Fandango = 19,
    [Description("Bolero")] Bolero = 20,
    [Description("Jota")] Jota = 21,
    [Description("Sevillanas")] Sevillanas = 22,
    [Description("Milonga")] Milonga = 23,
    [Description("Salsa")] Salsa = 24,
    [Description("Bachata")] Bachata = 25,
    [Description("Merengue")] Merengue = 26,
    [Description("Mambo")] Mambo = 27,
    [Description("Cha Cha")] ChaCha = 28,
    [Description("Rhumba")] Rhumba = 29,
    [Description("Samba")] Samba = 30
}
