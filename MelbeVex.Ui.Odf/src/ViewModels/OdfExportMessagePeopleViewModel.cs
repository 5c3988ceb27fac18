/*
 * Adds to the shared export base class one command that passes the Partic table to the inherited
 * SendCompetitionParticMessage; the command is built in the constructor after the base constructor
 * has run, so it is set as soon as the view model exists.
 */
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Odf.Models;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfExportMessagePeopleViewModel : OdfExportMessageViewModelBase
    {
        #region Public Properties
        public ICommand CommandGenerateParticUpdate { get; private set; }

        #endregion

        #region Constructor

        public OdfExportMessagePeopleViewModel(IEventAggregator eventAggregator, IServiceFactory factory) 
            : base (eventAggregator, factory)
        {
            CreateCommands();
        }

        #endregion

        #region Private Methods

        private void CreateCommands()
        {
            CommandGenerateParticUpdate = new DelegateCommand(() =>
            {
                SendCompetitionParticMessage(OdfTableCompetition.Partic);
            });
        }

        #endregion
    }
}
