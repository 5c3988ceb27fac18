/*
 * Contract for computing competition-level output for one WelvitorMessageType.
 */
namespace MelbeVex.Welvitor.WelvitorHandling.Interfaces
{
    public interface IWelvitorCompetitionCreator
    {
        void Compute(WelvitorMessageType messageType);
    }
}
