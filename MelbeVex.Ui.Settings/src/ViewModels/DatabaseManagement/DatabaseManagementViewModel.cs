/*
 * Manages backend databases through the database hub: listing databases and backups, creating a
 * new database from the current one, switching the active database, deleting, backing up and
 * restoring. Each of the five operations sets IsChanging, awaits the hub and shows the reply
 * message. On IsError it clears IsChanging and stops; otherwise it refreshes the affected list,
 * shows a success message and clears IsChanging. Switching and restoring also publish change and
 * refresh events and reload nations. Delete and restore ask for confirmation first, and typed
 * names have their spaces removed as they are set.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.Properties;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Database;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.DatabaseManagement
{
    [RegionMemberLifetime(KeepAlive = false)]
    public class DatabaseManagementViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IHubProxy _databaseHubProxy;
        private readonly IEventAggregator _eventAggregator;
        private string _backupFileName;
        private bool _canCopySkaterData;
        private bool _isChanging;
        private string _newDataBaseName;
        private string _restoreDataBaseName;
        private DatabaseWrapper _selectedBackup;
        private DatabaseWrapper _selectedDatabase;
        private DatabaseWrapper _selectedDatabaseToDelete;

        /// <summary>
        /// Setting "my backup" stores "mybackup"; an empty or null value becomes null, which
        /// disables the backup command.
        /// </summary>
        public string BackupFileName
        {
            set
            {
                value = RemoveSpacesFrom(value);
                _backupFileName = value;
                RaisePropertyChanged(nameof(BackupFileName));
            }
            get { return _backupFileName; }
        }

        public ObservableCollection<DatabaseWrapper> Backups { get; }

        public bool CanCopySkaterData
        {
            set
            {
                _canCopySkaterData = value;
                RaisePropertyChanged(nameof(CanCopySkaterData));
            }
            get { return _canCopySkaterData; }
        }

        public ICommand CommandBackupDatabase { get; private set; }

        public ICommand CommandCreateNewDatabase { get; private set; }

        public ICommand CommandDeleteDatabase { get; private set; }

        public ICommand CommandLoadDatabase { get; private set; }

        public ICommand CommandRestoreDatabase { get; private set; }

        public ObservableCollection<DatabaseWrapper> Databases { get; }

        /// <summary>
        /// Holds every database except the current one, so the active database cannot be chosen for
        /// deletion.
        /// </summary>
        public ObservableCollection<DatabaseWrapper> DatabasesToDelete { get; }

        /// <summary>
        /// True while a hub operation runs; both the error and success paths set it back to false.
        /// </summary>
        public bool IsChanging
        {
            set
            {
                _isChanging = value;
                RaisePropertyChanged(nameof(IsChanging));
            }
            get { return _isChanging; }
        }

        /// <summary>
        /// Set from outside; it must be assigned before a switch or restore succeeds, because
        /// InitAfterDatabaseUpdate calls LoadNations on it.
        /// </summary>
        public INationProvider NationProvider { get; set; }

        public string NewDataBaseName
        {
            set
            {
                value = RemoveSpacesFrom(value);
                _newDataBaseName = value;
                RaisePropertyChanged(nameof(NewDataBaseName));
            }
            get { return _newDataBaseName; }
        }

        public IRegionManager RegionManager { get; set; }

        public string RestoreDataBaseName
        {
            set
            {
                value = RemoveSpacesFrom(value);                
                _restoreDataBaseName = value;
                RaisePropertyChanged(nameof(RestoreDataBaseName));
            }
            get { return _restoreDataBaseName; }
        }

        /// <summary>
        /// Selecting a backup proposes its name without extension as the restore target:
        /// "clubdata.bak" becomes "clubdata", and "a.b.bak" becomes "a" because the cut starts at
        /// the first dot. A null selection yields an empty string, which the RestoreDataBaseName
        /// setter turns into null.
        /// </summary>
        public DatabaseWrapper SelectedBackup
        {
            set
            {
                _selectedBackup = value;
                RestoreDataBaseName = RemoveFileTypeFrom(_selectedBackup?.Name);
                RaisePropertyChanged(nameof(SelectedBackup));
            }
            get { return _selectedBackup; }
        }

        public DatabaseWrapper SelectedDatabase
        {
            set
            {
                _selectedDatabase = value;
                RaisePropertyChanged(nameof(SelectedDatabase));
            }
            get { return _selectedDatabase; }
        }

        public DatabaseWrapper SelectedDatabaseToDelete
        {
            set
            {
                _selectedDatabaseToDelete = value;
                RaisePropertyChanged(nameof(SelectedDatabaseToDelete));
            }
            get { return _selectedDatabaseToDelete; }
        }

        /// <summary>
        /// used for designer
        /// </summary>
        public DatabaseManagementViewModel()
        {
        }

        /// <summary>
        /// CanCopySkaterData defaults to true, and the commands are created last, after the
        /// collections exist.
        /// </summary>
        public DatabaseManagementViewModel(IServiceFactory factory,
            IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _databaseHubProxy = factory.GetDatabaseHub();
            Databases = new ObservableCollection<DatabaseWrapper>();
            DatabasesToDelete = new ObservableCollection<DatabaseWrapper>();
            Backups = new ObservableCollection<DatabaseWrapper>();
            CanCopySkaterData = true;
            CreateCommands();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Both lists are reloaded on every navigation; the two loads are async void and are not
        /// awaited.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            LoadDatabases();
            LoadBackups();
        }

        /// <summary>
        /// Sends the selected database name unchanged. On success the change events go out before
        /// the lists are reloaded.
        /// </summary>
        private async void ChangeDatabaseNHibernate()
        {
            IsChanging = true;
            var response = await _databaseHubProxy.Invoke<DatabaseOperationResponse>("ChangeDatabase",
                new ChangeDatabaseRequest
                {
                    DatabaseName = SelectedDatabase?.Name
                });
            ShowUserNotification(response.Message);
            if (response.IsError)
            {
                IsChanging = false;
                return;
            }
            InitAfterDatabaseUpdate();
            SetBackupFileName();
            LoadDatabases();          
            ShowUserNotification(Resources.ChangeDatabaseMessage);
            IsChanging = false;
        }

        /// <summary>
        /// The AutoCanExecuteCommand instances take only a predicate. The Backup and Restore
        /// commands are Prism DelegateCommands whose ObservesProperty calls raise CanExecuteChanged
        /// when the named properties raise PropertyChanged. Restore needs both a selected backup
        /// with a name and a non-empty target name.
        /// </summary>
        private void CreateCommands()
        {
            CommandCreateNewDatabase = new AutoCanExecuteCommand(OnCreateDatabase,
                () => !string.IsNullOrEmpty(NewDataBaseName));
            CommandLoadDatabase = new AutoCanExecuteCommand(OnLoadDatabase,
                () => SelectedDatabase?.Name != null);
            CommandBackupDatabase = new DelegateCommand(OnBackup, () => !string.IsNullOrEmpty(BackupFileName))
                .ObservesProperty(() => BackupFileName);
            CommandRestoreDatabase = new DelegateCommand(OnRestore, () => SelectedBackup?.Name != null &&
                                                                          !string.IsNullOrEmpty(RestoreDataBaseName))
                .ObservesProperty(() => RestoreDataBaseName).ObservesProperty(() => SelectedBackup);
            CommandDeleteDatabase = new AutoCanExecuteCommand(OnDeleteDatabase,
                () => SelectedDatabaseToDelete?.Name != null);
        }

        /// <summary>
        /// Runs after the user confirms through OnDeleteDatabase. On success only the database
        /// lists are reloaded, and no change events are published.
        /// </summary>
        private async void DeleteDatabase()
        {
            IsChanging = true;
            var request = new DeleteDatabaseRequest
            {
                DatabaseName = SelectedDatabaseToDelete?.Name
            };
            var response = await _databaseHubProxy.Invoke<DatabaseOperationResponse>("DeleteDatabase", request);
            ShowUserNotification(response.Message);
            if (response.IsError)
            {
                IsChanging = false;
                return;
            }
            LoadDatabases();            
            ShowUserNotification(Resources.DeleteDatabaseMessage);
            IsChanging = false;
        }

        /// <summary>
        /// Shared by ChangeDatabaseNHibernate and Restore. It publishes DatabaseChanged and
        /// UpdateCache with true, asks the tree view to re-initialise everything and then reloads
        /// nations.
        /// </summary>
        private void InitAfterDatabaseUpdate()
        {
            _eventAggregator.GetEvent<DatabaseChangedEvent>().Publish(true);
            _eventAggregator.GetEvent<UpdateCacheEvent>().Publish(true);
            _eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>()
                .Publish(new SelectedCompetitionTreeItemChangedArgs {SelectedType = TreeViewSelectionTypes.ReInitAll});
            NationProvider.LoadNations();
        }
        private async void LoadBackups()
        {
            // The list is cleared before the await, so it stays empty while the hub call is
            // pending.
            Backups.Clear();
            var response = await _databaseHubProxy.Invoke<GetBackupNamesResponse>("GetBackupNames", new Request());
            foreach (var name in response.Names)
            {
                var newWrapper = new DatabaseWrapper
                {
                    Name = name
                };
                Backups.Add(newWrapper);
            }
            // Makes WPF re-query CanExecute for commands bound through CommandManager, since the
            // list changed without any property setter running.
            CommandManager.InvalidateRequerySuggested();            
        }

        /// <summary>
        /// Example: Names [A, B, C] with Current B give Databases A, B, C, DatabasesToDelete A, C,
        /// SelectedDatabase B and BackupFileName "B". If no name equals Current, SelectedDatabase
        /// keeps its previous value.
        /// </summary>
        private async void LoadDatabases()
        {
            Databases.Clear();
            DatabasesToDelete.Clear();
            var response = await _databaseHubProxy.Invoke<GetDatabaseNamesResponse>("GetDatabaseNames", new Request());
            foreach (var name in response.Names)
            {
                var newWrapper = new DatabaseWrapper
                {
                    Name = name
                };
                if (string.Equals(name, response.Current))
                {
                    SelectedDatabase = newWrapper;
                }
                else
                {
                    DatabasesToDelete.Add(newWrapper);
                }
                Databases.Add(newWrapper);
            }            
            SetBackupFileName();
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Sends the space-free BackupFileName; on success only the backup list is reloaded.
        /// </summary>
        private async void OnBackup()
        {
            IsChanging = true;
            var request = new BackupDatabaseRequest
            {
                FileName = BackupFileName
            };
            var response = await _databaseHubProxy.Invoke<DatabaseOperationResponse>("BackupDatabase", request);
            ShowUserNotification(response.Message);
            if (response.IsError)
            {
                IsChanging = false;
                return;
            }
            LoadBackups();
            ShowUserNotification(Resources.BackupDatabaseMessage);
            IsChanging = false;
        }

        private async void OnCreateDatabase()
        {
            IsChanging = true;
            var request = new CreateDatabaseRequest
            {
                DatabaseName = NewDataBaseName,
                CanCopySkaterData = CanCopySkaterData
            };
            // CanCopySkaterData is passed to the hub together with the new name.
            var response = await _databaseHubProxy.Invoke<DatabaseOperationResponse>("CreateNewDatabaseFromCurrent", request);
            ShowUserNotification(response.Message);
            if (response.IsError)
            {
                IsChanging = false;
                return;
            }
            LoadDatabases();
            ShowUserNotification(Resources.CreateDatabaseMessage);
            IsChanging = false;
        }
        /// <summary>
        /// DeleteDatabase runs only if the user confirms the prompt.
        /// </summary>
        private void OnDeleteDatabase()
        {
            MessageBox.AskUserConfirmation(Resources.DeleteDatabase, Resources.DeletePromptDatabase, DeleteDatabase);
        }

        private void OnLoadDatabase()
        {
            ChangeDatabaseNHibernate();
        }

        private void OnRestore()
        {
            MessageBox.AskUserConfirmation(Resources.RestoreDatabase, Resources.RestorePromptDatabase, Restore);
        }
        /// <summary>
        /// Cuts at the first dot, found with an invariant comparison. Null or empty input gives an
        /// empty string, and a name without a dot is returned as is.
        /// </summary>
        private static string RemoveFileTypeFrom(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            var index = fileName.IndexOf(".", StringComparison.InvariantCulture);
            if (index < 0)
            {
                return fileName;
            }
            return fileName.Remove(index, fileName.Length - index);
        }

        /// <summary>
        /// Empty input maps to null, so "" and null are stored alike; " a b " gives "ab", while a
        /// value made only of spaces becomes "" rather than null.
        /// </summary>
        private static string RemoveSpacesFrom(string input)
        {
            return string.IsNullOrEmpty(input)
                ? null
                : input.Replace(" ", string.Empty);
        }

        /// <summary>
        /// Reads SelectedBackup.Name directly and relies on the command's check that a backup is
        /// selected. On success it publishes the same events as a database switch before reloading
        /// the lists.
        /// </summary>
        private async void Restore()
        {
            IsChanging = true;
            var request = new RestoreDatabaseRequest
            {
                FileName = SelectedBackup.Name,
                DatabaseName = RestoreDataBaseName
            };
            var response = await _databaseHubProxy.Invoke<DatabaseOperationResponse>("RestoreDatabase", request);
            ShowUserNotification(response.Message);
            if (response.IsError)
            {
                IsChanging = false;
                return;
            }
            InitAfterDatabaseUpdate();
            LoadDatabases();
            ShowUserNotification(Resources.RestoreDatabaseMessage);
            IsChanging = false;
        }

        /// <summary>
        /// Defaults the backup name to the selected database name; the setter removes any spaces.
        /// </summary>
        private void SetBackupFileName()
        {
            BackupFileName = SelectedDatabase?.Name;
        }

        /// <summary>
        /// Null or empty messages are skipped, so a reply without a message shows nothing; the
        /// dialog is shown through the application dispatcher.
        /// </summary>
        private void ShowUserNotification(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(() =>
            {
                MessageBox.ShowUserNotification(Resources.ChangeDatabaseTitle, message, null);
            });
        }      
    }
}
