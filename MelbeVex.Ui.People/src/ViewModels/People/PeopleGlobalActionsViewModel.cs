/*
 * Holds the commands behind the people screen's global action bar. AddPerson, Delete, ImportPeople
 * and ImportPlannedElementsAndMusic are assigned from outside by PeopleViewModel's constructor.
 * They carry Castle's DoNotWire attribute so the container does not try to inject them as
 * properties. Save and Cancel are composite commands created here; editors attach their own save
 * and cancel commands through RegisterCommands and detach them through UnregisterCommands.
 */
using System;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.ViewModels;
using DevExpress.Mvvm;
using ServiceContracts.Athletes;
using Castle.Core;

namespace MelbeVex.Ui.People.ViewModels.People
{
    public class PeopleGlobalActionsViewModel : ExtendedBaseViewModel, IPersonGlobalActionsViewModel, ICompetitorGlobalActionsViewModel
    {
        [DoNotWire]
        public ICommand AddPerson { get; set; }
        public AnyCanExecuteCompositeCommand Cancel { get; }
        [DoNotWire]
        public ICommand Delete { get; set; }
        [DoNotWire]
        public ICommand<ImportInformation?> ImportPeople { get; set; }
        [DoNotWire]
        public ICommand ImportPlannedElementsAndMusic { get; set; }
        public AnyCanExecuteCompositeCommand Save { get; }
        public PeopleGlobalActionsViewModel()
        {
            Save = new AnyCanExecuteCompositeCommand();
            Cancel = new AnyCanExecuteCompositeCommand();
        }
        /// <summary>
        /// The Contains checks stop a command from being registered a second time when the same
        /// editor registers again.
        /// </summary>
        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            if (!Save.RegisteredCommands.Contains(save))
                Save.RegisterCommand(save);

            if (!Cancel.RegisteredCommands.Contains(cancel))
                Cancel.RegisterCommand(cancel);
        }

        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            Save.UnregisterCommand(save);
            Cancel.UnregisterCommand(cancel);
        }

    }
}
