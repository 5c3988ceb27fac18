/*
 * Drives the admin signing window. It loads sport groups from master.cp in the working directory,
 * binds them and the selected group's sports to two combo boxes, opens modal editors whose lists
 * are saved when they close, and runs the signing on a BackgroundWorker. ShowSignationView must be
 * called first, because every handler reads _signationView. Changing the selected group replaces
 * _sportSettings with the sports loaded from that group's FileFolderPath. Starting a run asks for
 * the listtool version in a dialog, cycles the progress bar on a timer, lets SigCollector gather
 * files per sport and SigCore sign them, and on completion colors the bar from
 * ErrorHandler.CollectedIssues.
 */
using DradeZa.Validator.Model;
using DradeZa.Validator.Signation.Controller;
using DradeZa.Validator.Signation.Forms;
using DradeZa.Validator.Signation.Model;
using DradeZa.Validator.Signation.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
namespace DradeZa.Validator.Signation.ViewModel
{
    public class SignationViewModel
    {
        /// <summary>
        /// Replaced by a new list whenever the selected group changes. The sport editor gets this
        /// very instance, so its adds, removals and edits change it in place before it is saved.
        /// </summary>
        private List<SportSetting> _sportSettings;
        private List<SportGroupSetting> _sportGroupSettings; 
        private readonly IFilesOperation _filesOperation;
        private AdminSignationView _signationView;

        /// <summary>
        /// A new timer is created for every run, and only the latest one is stopped in
        /// OnRunWorkerCompleted.
        /// </summary>
        private Timer _timer;
        public event Action SignationViewClosed;


        private void OnViewClosed()
        {
            SignationViewClosed?.Invoke();
        }

        private readonly BindingSource _sportBindings = new BindingSource();
        private readonly BindingSource _sportGroupBindings = new BindingSource();


        public SignationViewModel()
        {
           _filesOperation = new FilesOperation();
            
        }

        public void ShowSignationView()
        {
            // Each call builds a new window and attaches fresh handlers to it.
            _signationView = new AdminSignationView();
            _signationView.StartSigningOfFormatfilesButton.Click += OnClickBeginSigningFiles;
            _signationView.SportGroupSettingButton.Click += ClickSportGroupSetting;
            _signationView.SportSettingButton.Click += ClickSportSettingButton;
            _signationView.Closed += (sender, args) =>
            {
                OnViewClosed();
            };

            // Order matters: groups must be loaded and bound before ReinitSportsFromSportGroup
            // reads the group combo's SelectedItem, or no sports would be loaded.
            LoadSelectSportGroup();
            BindSportGroupToView();
            
            ReinitSportsFromSportGroup();

            _signationView.Show();
        }

        private void LoadSelectSportGroup()
        {
            // The path depends on Environment.CurrentDirectory, so the working directory decides
            // which master.cp is read.
            _sportGroupSettings = SportGroupSetting.LoadSportGroupSettings(Path.Combine(Environment.CurrentDirectory, "master.cp"));
            // A missing or empty master.cp still leaves one "Standard" group pointing at
            // project.cp. That group reaches disk only when the group editor closes and saves.
            if (_sportGroupSettings.Count == 0)
            {
                var standardGroup = new SportGroupSetting() { InternalIndex = 0, Name = "Standard", 
                    FileFolderPath = Path.Combine(Environment.CurrentDirectory, "project.cp") };
                _sportGroupSettings.Add(standardGroup);
            }
       }

        private void BindSportGroupToView()
        {
            _sportGroupBindings.DataSource = _sportGroupSettings;
            _signationView.SportGroupSettingCombox.DataSource = _sportGroupBindings;
            _signationView.SportGroupSettingCombox.DisplayMember = "Name";

            // Every selection change reloads the sports of the newly selected group and rebinds
            // the sport combo.
            _signationView.SportGroupSettingCombox.SelectedValueChanged += (sender, args) =>
            {
                ReinitSportsFromSportGroup();
            };
        }


        private void ReinitSportsFromSportGroup()
        {
            // With no selected group, LoadSelectSport returns at once and the previous
            // _sportSettings is bound again unchanged.
            SportGroupSetting selectedsport = _signationView.SportGroupSettingCombox.SelectedItem as SportGroupSetting;
            LoadSelectSport(selectedsport);

            _sportBindings.DataSource = _sportSettings;
            _signationView.SportSettingCombox.DataSource = _sportBindings;
            _signationView.SportSettingCombox.DisplayMember = "Name";
        }


        private void LoadSelectSport(SportGroupSetting selectedsport)
        {
            if (selectedsport is null)
            {
                return;
            }

            var selectedpath = selectedsport.FileFolderPath;
            
            _sportSettings = SportSetting.LoadSportSettings(selectedpath);
            if (_sportSettings.Count == 0)
            {
                // An empty or unreadable sports file yields one "Standard" sport whose path is
                // sign.cp in the working directory.
                var standardSport = new SportSetting() { InternalIndex = 0, Name = "Standard", 
                    FileFolderPath = Path.Combine(Environment.CurrentDirectory, "sign.cp") };
                _sportSettings.Add(standardSport);
            }
        }

        private void ClickSportGroupSetting(object sender, EventArgs eventArgs)
        {
            var selectedgroup = _signationView.SportGroupSettingCombox.SelectedItem as SportGroupSetting;
            // The editor works on _sportGroupSettings itself. InitializeSportGroupSetting below
            // blocks in ShowDialog until the editor closes.
            var controller = new SportGroupSettingViewModel(_sportGroupSettings);

            controller.ClosedSportGroupSettingView += sportgroup =>
            {
                // The save result is ignored. The group last shown in the editor is then
                // reselected; if the selection changed, this fires SelectedValueChanged and
                // reloads that group's sports.
                SportGroupSetting.SaveSportGroupSettings(Path.Combine(Environment.CurrentDirectory, "master.cp"), _sportGroupSettings);
                _sportGroupBindings.SuspendBinding();
                _sportGroupBindings.ResumeBinding();
                _signationView.SportGroupSettingCombox.SelectedItem = sportgroup;
            };
            
            controller.InitializeSportGroupSetting(selectedgroup);
        }

        
        private void ClickSportSettingButton(object sender, EventArgs eventArgs)
        {
            var selectedsport = _signationView.SportSettingCombox.SelectedItem as SportSetting;
            var settingcontroller = new SportSettingViewModel(_sportSettings);

            settingcontroller.ClosedSignationSettingView += sport =>
            {
                var selecteddgroup = _signationView.SportGroupSettingCombox.SelectedItem as SportGroupSetting;
                // Sports are written to the selected group's FileFolderPath, the same file
                // LoadSelectSport read them from.
                SportSetting.SaveSportSettings(selecteddgroup.FileFolderPath, _sportSettings);
                _sportBindings.SuspendBinding();
                _sportBindings.ResumeBinding();
                _signationView.SportSettingCombox.SelectedItem = sport;
            };
            
            settingcontroller.InitializeSignationSetting(selectedsport);
        }


        /// <summary>
        /// Maximum of the progress bar. The tick handler wraps the bar from this value back to 0,
        /// so the bar shows activity rather than measured progress.
        /// </summary>
        private const int Maxtime = 120;
        /// <summary>
        /// Is called when signing process is started.
        /// </summary>
        private void OnClickBeginSigningFiles(object sender, EventArgs eventArgs)
        {
            // Issues are collected globally, so they are cleared first to let the count and bar
            // color describe this run only.
            ErrorHandler.CollectedIssues.Clear();
            _signationView.Errorlabel.Text = ErrorHandler.CollectedIssues.Count.ToString(CultureInfo.InvariantCulture);
            _signationView.StateOfSigningProcessProgressBar.ForeColor = Color.DodgerBlue;
            _signationView.StateOfSigningProcessProgressBar.Value = 0;
            _signationView.StateOfSigningProcessProgressBar.Minimum = 0;
            _signationView.StateOfSigningProcessProgressBar.Maximum = Maxtime;
            
            // Wenn die Formatfiles gesigned werden soll, dann ggf. das Listtool auswählen.
            RequestForListtoolVersion();

            // The listtool dialog above is modal, so the timer and the worker start only after the
            // user closes it.
            _timer = new Timer {Interval = 500};
            _timer.Tick += (ticksender, args) =>
            {
                // Fine-controlling of the progress-state.
                if (_signationView.StateOfSigningProcessProgressBar.Value == Maxtime)
                {
                    // PerformStep clamps at Maximum, so the value lands exactly on Maxtime before
                    // this reset.
                    _signationView.StateOfSigningProcessProgressBar.Value = 0;
                }
                
                _signationView.StateOfSigningProcessProgressBar.PerformStep();
            };
            
           
            _timer.Start();
            var worker = new BackgroundWorker {WorkerReportsProgress = true, WorkerSupportsCancellation = true};
            worker.DoWork += OnDoWork;
            worker.RunWorkerCompleted += OnRunWorkerCompleted;
            // The selected sport is read here on the UI thread and reaches OnDoWork as its
            // Argument.
            worker.RunWorkerAsync(_signationView.SportSettingCombox.SelectedItem);
        }

        /// <summary>
        /// Wenn die Formatfiles gesigned werden soll, dann ggf. das Listtool auswählen
        /// </summary>
        private void RequestForListtoolVersion()
        {
            // FileFolderPath is used as a folder here, with sign.cp joined to it. The version
            // found there is offered as a default, and whatever the user leaves in the text box is
            // stored on the sport in memory only.
            var selectedsport = _signationView.SportSettingCombox.SelectedItem as ISport;
            var listtoolversion = ReadListoolVersion(Path.Combine(selectedsport.FileFolderPath,"sign.cp"));
            var listtoolversionView = new ListtoolVersionView();
            listtoolversionView.Listtooltextbox.Text = listtoolversion;
            listtoolversionView.ShowDialog(_signationView);
            selectedsport.ListtoolVersion = listtoolversionView.Listtooltextbox.Text;
        }


        /// <summary>
        /// Read the listtool-Version
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string ReadListoolVersion(string path)
        {
            // A missing file gives an empty string, so the dialog opens blank.
            if (_filesOperation.IsExistsFile(path) == false)
            {
                return string.Empty;
            }
            var signationlines = _filesOperation.GetAllLinesFromFile(path);
            var searching = false;
            // Returns the first line after "[Listtool]" that does not begin with "[", trimmed. For
            // example, "[Listtool]" followed by " X1 " yields "X1". A blank line right after the
            // header yields an empty string, and a following header does not stop the search.
            foreach (string line in signationlines)
            {
                string entryline = line;
                if (line.StartsWith("[") == false && searching)
                {
                    return entryline.Trim();
                }

                if (line.Equals("[Listtool]"))
                {
                    searching = true;
                }
            }
            
            return string.Empty;
        }


        /// <summary>
        /// Das Signing ist gestartet (Worker)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="doWorkEventArgs"></param>
        private void OnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Runs on the worker thread. When unchecked, only the sport passed in is signed. When
            // checked, every sport of the current group is signed, each first given the passed-in
            // sport's listtool version.
            if (!_signationView.SignAllProjects.Checked)
            {
                var selectedsport = (ISport) doWorkEventArgs.Argument;
                CollectPathesForSign(selectedsport);
            }
            else
            {
                // ALLE Sports sollen gesigned werden. Alle Sports-Files einlesen.
                var selectedsport = (ISport)doWorkEventArgs.Argument;
                foreach (var sportsetting in _sportSettings)
                {
                    // Wichtig ist nur die Listtool-Version
                    sportsetting.ListtoolVersion = selectedsport.ListtoolVersion;
                    CollectPathesForSign(sportsetting);
                }
               
            }
        }

/// <summary>
/// Dateien beschaffen
/// </summary>
/// <param name="eleProject"></param>
        private void CollectPathesForSign(ISport eleProject)
        {
            // A new collector is used per sport. The handler is attached before
            // GetFilesFormatfiles so the collected list reaches OnCollectedFiles.
            var controller = new SigCollector();
            controller.ResultfilelistAction += OnCollectedFiles;
            controller.GetFilesFormatfiles(eleProject);
        }


        private void OnCollectedFiles(ISport sport, List<IFormatFile> workFiles)
        {
            // Signs the files collected for this one sport with a fresh SigCore.
            var worker = new SigCore();
            worker.DoSignFiles(workFiles, sport);
        }


        /// <summary>
        /// ",Rundown" Aktion des Signing wenn Signing Process beendet ist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _timer.Stop();
            // The bar is set full on completion; it turns red when the worker failed or at least
            // one issue has a Level below 3, and only then is the error count refreshed.
            _signationView.StateOfSigningProcessProgressBar.Value = Maxtime;

            // Rote Farbe des Fortschrittsbalkens, wenn schwerwiegende Issues vorhanden
            var redframe = e.Error != null;
            // For example, issues of Level 3 and 5 leave the bar blue and the label at the 0
            // written at the start. A single Level 2 issue turns the bar red and shows the full
            // count.
            foreach (var issue in ErrorHandler.CollectedIssues)
            {
                if (issue.Level < 3)
                {
                    redframe = true;
                }
            }
            if(redframe)
            {
                _signationView.StateOfSigningProcessProgressBar.ForeColor = Color.Red;
                _signationView.Errorlabel.Text = ErrorHandler.CollectedIssues.Count.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _signationView.StateOfSigningProcessProgressBar.ForeColor = Color.DodgerBlue;
            }
            



            // Focus setzen, dass beim Drücken von ESC oder Enter die App geschlossen wird.
            _signationView.CloseApp_BTN.Focus();
        }
    }
}
