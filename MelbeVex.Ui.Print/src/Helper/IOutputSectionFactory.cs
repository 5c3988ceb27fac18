/*
 * Builds OutputSection instances, either for a fixed type or for a user-defined group, and
 * disposes them.
 */
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.Helper
{
   public interface IOutputSectionFactory
   {
      OutputSection Create(OutputSectionTypes type);

      OutputSection Create(OutputGroupDto group);

      void Dispose(OutputSection group);
   }
}
