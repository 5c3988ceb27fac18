/*
 * Typed factory contract that creates judges input objects and releases them.
 */
using ServiceContracts.Judges;

namespace MelbeVex.ExpertLegacy.Interfaces
{  
  public interface IJudgesInputFactory
  {
    IJudgesInput Create();
    void Dispose(IJudgesInput input);
  }
}
