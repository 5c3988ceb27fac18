/*
 * Contract with one method per discipline, each taking an Element and returning an Element; ice
 * dance and singles/pairs also take the Season, but synchronized skating does not.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer
{
    public interface IScaleOfValueCalc
    {
        Element SovForIceDanceElement(Element element, Season season);
        Element SovForSinglesAndPairsElement(Element element, Season season);
        Element SovForSynchronizedSkatingElement(Element element);
    }
}
