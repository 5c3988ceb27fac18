/*
 * Holds the toolbar commands shared by the couple screens. Save and Cancel are composite commands
 * created here. The other commands are assigned from outside after construction. A couple wrapper
 * adds its own save and cancel commands to the composites while it is selected and removes them
 * when it is deselected.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Castle.Core;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.People.ViewModels.Couples
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    public class CoupleGlobalActionsViewModel : ExtendedBaseViewModel, ICoupleGlobalActionsViewModel, ICompetitorGlobalActionsViewModel
    {
        public CoupleGlobalActionsViewModel()
        {
            // Both composites are created once and are get-only, so every wrapper registers into
            // the same two instances.
            Cancel = new AnyCanExecuteCompositeCommand();
            Save = new AnyCanExecuteCompositeCommand();
        }

        #region Navigation Commands

        [DoNotWire] public ICommand AddCouple { get; set; }
        public AnyCanExecuteCompositeCommand Cancel { get; }
        [DoNotWire] public ICommand Delete { get; set; }
        /// <summary>
        /// The argument may be null; the handler assigned to this command treats null as no import
        /// option.
        /// </summary>
        [DoNotWire] public DevExpress.Mvvm.ICommand<ImportInformation?> ImportCouple { get; set; }
        [DoNotWire] public ICommand ImportPlannedElementsAndMusic { get; set; }
        public AnyCanExecuteCompositeCommand Save { get; }

        /// <summary>
        /// The Contains checks keep a command from being added twice when the same couple is
        /// registered again without being unregistered first.
        /// </summary>
        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            if (!Save.RegisteredCommands.Contains(save))
                Save.RegisterCommand(save);
            if (!Cancel.RegisteredCommands.Contains(cancel))
                Cancel.RegisterCommand(cancel);
        }

        /// <summary>
        /// Called with the same pair that was passed to RegisterCommands when a couple stops being
        /// the selected one.
        /// </summary>
        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            Save.UnregisterCommand(save);
            Cancel.UnregisterCommand(cancel);
        }

        #endregion
    }
}
