/*
 * Base view model adding a message box and a permission provider, both publicly settable after
 * construction.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Mvvm;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class ExtendedBaseViewModel : BindableBase
    {
        public IPrismMessageBox MessageBox { get; set; }

        public IPermissionProvider PermissionProvider { get; set; }
    }
}
