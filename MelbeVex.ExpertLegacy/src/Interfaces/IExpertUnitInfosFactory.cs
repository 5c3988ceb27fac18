/*
 * Typed factory contract that creates expert unit info objects and releases them.
 */
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.ExpertLegacy.Interfaces
{  
  public interface IExpertUnitInfosFactory
  {
    IExpertUnitInfos Create();
    void Dispose(IExpertUnitInfos input);
  }
}
