/*
 * Factory that creates individual or team medal instances and disposes of them after use.
 */
using MelbeVex.Odf.Builder.SubElements.Interfaces;

namespace MelbeVex.Odf.Builder;

public interface IMedalFactory
{
    void Dispose(IMedal medal);
    IMedal GetMedal();
    IMedal GetMedalTeam();
}
