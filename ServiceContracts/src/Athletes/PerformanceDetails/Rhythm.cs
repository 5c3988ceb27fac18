/*
 * Dance rhythms, numbered from 0 in declared order and, unlike most enums here, with no
 * Description attributes.
 */
namespace ServiceContracts.Athletes.PerformanceDetails
{
    public enum Rhythm
    {
        /// <summary>
        /// Inserting a member anywhere but the end shifts the numbers of every member after it.
        /// </summary>
        Quickstep,
        Blues,
        March,
        Polka,
        Foxtrot,
        Swing,
        Charleston,
        Waltz,
        Disco,
        Funk,
        HipHop,
        Krump,
        Popping,
        Reggae,
        Tango,
        PasoDoble,
        Flamenco,
        SpanishWaltz,
        Fandango,
        Bolero,
        Jota,
        Sevillanas,
        Milonga,
        Salsa,
        Bachata,
        Merengue,
        Mambo,
        ChaCha,
        Rhumba,
        Samba
    }
}
