/*
 * Attaches output to a client with Activate and detaches it with Deactivate.
 */
using MelbeVex.Infrastructure.Common.Connections;

namespace MelbeVex.ExpertLegacy.Interfaces
{  
  public interface IExpertOutPut
  {
    void Activate(IExpertTcpClient client);
    void Deactivate();
  }
}
