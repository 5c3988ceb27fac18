using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Print.ViewModels.Navigation;

namespace MelbeVex.Ui.Print.Navigation
{
   /// <summary>
   /// Interface der OutputNavigationViewModelFactory.
   /// </summary>
   public interface IOutputsNavigationViewModelFactory
   {
      /// <summary>
      /// Erzeugt einen OutputsNavigationItem.
      /// </summary>
      /// <returns>ViewModel für einen OutputsNavigationItem</returns>
      OutputsNavigationViewModel CreateOutputsItem();

      /// <summary>
      /// Disposes the OutputsNavigationViewModel.
      /// </summary>
      void Dispose(NavigationViewModel topMenuItem);
   }
}
