/*
 * Typed factory contract that creates technical panel input objects and releases them.
 */
using ServiceContracts.TechnicalPanel;

namespace MelbeVex.ExpertLegacy.Interfaces
{  
  public interface ITechnicalPanelInputFactory
  {
    ITechnicalPanelInput Create();
    void Dispose(ITechnicalPanelInput input);
  }
}
