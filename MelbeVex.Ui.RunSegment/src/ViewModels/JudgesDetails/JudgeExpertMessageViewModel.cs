/*
 * Exposes judge-control commands to the view. Each command takes a judge index as its parameter
 * and sends a JudgeExpertMessageRequest of the matching type through the run segment hub's
 * "SendJudgeExpertMessage" method. The hub proxy is obtained once in the constructor and reused by
 * every handler. The handlers are async void, so the command returns before the hub call
 * completes, and the Response is not inspected.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AutoMapper;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.Native;
using MelbeVex.Ui.RunSegment.Properties;
using MelbeVex.Ui.RunSegment.Views.JudgesDetails;
using ServiceContracts;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.SignalR;
using ServiceContracts.TechnicalPanel;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class JudgeExpertMessageViewModel : ViewModelBase
    {
        /// <summary>
        /// A single hub proxy shared by every command. Each handler calls it directly, so the
        /// service factory must supply it at construction.
        /// </summary>
        private readonly IHubProxy _runSegmentHub;

        /// <summary>
        /// These six commands are get-only and are fixed once the constructor has run.
        /// </summary>
        public ICommand CheckComponentsCommand { get; }

        public ICommand CheckElementsCommand { get; }

        public ICommand HurryUpCommand { get; }

        public ICommand LockCommand { get; }

        public ICommand ResetHelpRequestCommand { get; }

        public ICommand UnlockCommand { get; }

        /// <summary>
        /// The judge on/off, backup and main judge commands have public setters, so a caller can
        /// replace them after construction.
        /// </summary>
        public ICommand JudgeOnCommand { get; set; }

        public ICommand JudgeOffCommand { get; set; }

        public ICommand JudgeBackupOnCommand { get; set; }

        public ICommand JudgeBackupOffCommand { get; set; }

        public ICommand MainJudgeOnCommand { get; set; }

        public ICommand MainJudgeOffCommand { get; set; }

        public JudgeExpertMessageViewModel(IServiceFactory serviceFactory)
        {
            _runSegmentHub = serviceFactory.GetRunSegmentHub();
            // Each command is bound to exactly one handler with DelegateCommand<int>, and no
            // CanExecute predicate is supplied.
            HurryUpCommand = new DelegateCommand<int>(OnHurryUp);
            CheckElementsCommand = new DelegateCommand<int>(OnCheckElements);
            CheckComponentsCommand = new DelegateCommand<int>(OnCheckComponents);
            ResetHelpRequestCommand = new DelegateCommand<int>(OnResetHelpRequest);
            LockCommand = new DelegateCommand<int>(OnLock);
            UnlockCommand = new DelegateCommand<int>(OnUnlock);
            JudgeOnCommand = new DelegateCommand<int>(OnJudgeOn);
            JudgeOffCommand = new DelegateCommand<int>(OnJudgeOff);
            JudgeBackupOnCommand = new DelegateCommand<int>(OnBackupJudgeOn);
            JudgeBackupOffCommand = new DelegateCommand<int>(OnBackupJudgeOff);
            MainJudgeOnCommand = new DelegateCommand<int>(OnMainJudgeOn);
            MainJudgeOffCommand = new DelegateCommand<int>(OnMainJudgeOff);
        }

        /// <summary>
        /// Sends JudgeOn for the given index. OnJudgeOff below differs only in the message type.
        /// </summary>
        private async void OnJudgeOn(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.JudgeOn
                                                  });
        }

        /// <summary>
        /// Sends JudgeOff with the same request shape as OnJudgeOn.
        /// </summary>
        private async void OnJudgeOff(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.JudgeOff
                                                  });
        }

        /// <summary>
        /// Sends MainJudgeOn for the index. It is paired with OnMainJudgeOff, which sends
        /// MainJudgeOff.
        /// </summary>
        private async void OnMainJudgeOn(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.MainJudgeOn
                                                  });
        }

        /// <summary>
        /// Counterpart of OnMainJudgeOn, sending MainJudgeOff for the same kind of index.
        /// </summary>
        private async void OnMainJudgeOff(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.MainJudgeOff
                                                  });
        }

        /// <summary>
        /// Sends BackupJudgeOn. The method names put "Backup" first, while the command property is
        /// JudgeBackupOnCommand.
        /// </summary>
        private async void OnBackupJudgeOn(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.BackupJudgeOn
                                                  });
        }

        /// <summary>
        /// Sends BackupJudgeOff. It is bound to JudgeBackupOffCommand in the constructor.
        /// </summary>
        private async void OnBackupJudgeOff(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.BackupJudgeOff
                                                  });
        }

        /// <summary>
        /// Sends CheckComponents for the judge. The index is forwarded unchanged, with no range
        /// check in this class.
        /// </summary>
        private async void OnCheckComponents(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.CheckComponents
                                                  });
        }

        /// <summary>
        /// Sends CheckElements. It uses the same hub method and request shape as CheckComponents.
        /// </summary>
        private async void OnCheckElements(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.CheckElements
                                                  });
        }

        /// <summary>
        /// Sends HurryUp to the selected judge index through the shared hub proxy.
        /// </summary>
        private async void OnHurryUp(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.HurryUp
                                                  });
        }

        /// <summary>
        /// Sends Lock. OnUnlock below is its counterpart and sends Unlock for the same index.
        /// </summary>
        private async void OnLock(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.Lock
                                                  });
        }

        /// <summary>
        /// Sends ResetHelpRequest for the judge. Like every handler here, it awaits the call but
        /// does not read the Response.
        /// </summary>
        private async void OnResetHelpRequest(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.ResetHelpRequest
                                                  });
        }

        /// <summary>
        /// Sends Unlock, reversing the message type sent by OnLock.
        /// </summary>
        private async void OnUnlock(int judgeIndex)
        {
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertMessage",
                                                  new JudgeExpertMessageRequest
                                                  {
                                                      JudgeIndex = judgeIndex,
                                                      Type = JudgeExpertMessageType.Unlock
                                                  });
        }
    }
}
