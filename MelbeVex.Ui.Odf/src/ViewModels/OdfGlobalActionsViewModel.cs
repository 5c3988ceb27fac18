/*
 * Bindable view model that declares no members of its own.
 */
using Prism.Mvvm;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfGlobalActionsViewModel : BindableBase
    {

    }
}
