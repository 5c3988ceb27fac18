/*
 * Backs the editor's main window with tabs of .cp files plus single About and Options tabs, the
 * commands that open, close and save them, and a recent-files menu. Each tab's Name is "_" plus
 * the eight-hex-digit hash of its file path or key; LoadFiles, HasFileInTab, FilenameChanged and
 * the About and Options handlers must all build it the same way, or duplicates and renames go
 * unnoticed. The recent list lives in the XML settings: LoadFiles reads it, reorders it and writes
 * it back, while the menu is built from it once in the constructor. The window title follows
 * SelectedTab through the model's own PropertyChanged handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using CPEditor.BaseClasses;
using CPEditor.Commands;
using CPEditor.EditorSettings;
using CPEditor.Interfaces;
using CPEditor.Properties;
using CPEditor.Views;
using CPEditor.XML;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Application = System.Windows.Application;

namespace CPEditor.ViewModels
{
    /// <summary>
    /// View model bound by the main window; it owns the tab collection and reacts to tab header,
    /// file view and menu events wired up as tabs are created.
    /// </summary>
    internal class MainEditorModel : ModelBaseClass
    {
        #region DropCommand

        private ICommand _dropCommand;

        public ICommand DropCommand
        {
            // The command is created on first read and kept, so every binding shares one instance
            // that routes dropped data to HandleDrop.
            get { return _dropCommand ?? (_dropCommand = new DropCommand(new Action<object>(HandleDrop))); }
            set
            {
                _dropCommand = value;
                // Inside a setter the method is named "set_DropCommand", so splitting on '_' and
                // taking element 1 yields "DropCommand"; a property whose name held an underscore
                // would be cut at it.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region LoadCommand

        private ICommand _loadCommand;

        public ICommand LoadCommand
        {
            get
            {
                // LoadCommand passes a string array of paths to HandleLoad.
                return _loadCommand ?? (_loadCommand = new LoadCommand(new Action<string[]>(HandleLoad)));
            }
            set
            {
                _loadCommand = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region CloseCommand

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            // Closes only the selected tab; tabs whose own header asks to close use the
            // HandleClose overload that takes a TabItem.
            get { return _closeCommand ?? (_closeCommand = new ActionCommand(new Action(HandleClose))); }
            set
            {
                _closeCommand = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region CloseAll

        private ICommand _closeAllCommand;

        public ICommand CloseAllCommand
        {
            get { return _closeAllCommand ?? (_closeAllCommand = new ActionCommand(new Action(HandleCloseAll))); }
            set
            {
                _closeAllCommand = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region AboutCommand

        private ICommand _aboutCommand;

        public ICommand AboutCommand
        {
            get { return _aboutCommand ?? (_aboutCommand = new ActionCommand(new Action(HandleAbout))); }
            set
            {
                _aboutCommand = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region OptionsCommand

        private ICommand _optionsCommand;

        public ICommand OptionsCommand
        {
            get { return _optionsCommand ?? (_optionsCommand = new ActionCommand(new Action(HandleOptions))); }
            set
            {
                _optionsCommand = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region SaveAllCommand

        private ICommand _saveAllCommand;

        public ICommand SaveAllCommand
        {
            get { return _saveAllCommand ?? (_saveAllCommand = new ActionCommand(new Action(HandleSaveAll))); }
            set
            {
                _saveAllCommand = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region TabEntries

        private ObservableCollection<TabItem> _tabEntries;

        /// <summary>
        /// Not created lazily: the constructor assigns it before anything reads it.
        /// </summary>
        public ObservableCollection<TabItem> TabEntries
        {
            get { return _tabEntries; }
            set
            {
                _tabEntries = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region SelectedTab

        private TabItem _selectedTab;

        public TabItem SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }
        #endregion

        #region RecentItems

        private List<MenuItem> _recentItems;

        public List<MenuItem> RecentItems
        {
            // GenerateRecentItemsMenu clears and refills this same list in place.
            get { return _recentItems ?? (_recentItems = new List<MenuItem>()); }
            set
            {
                _recentItems = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Split('_')[1]);
            }
        }

        #endregion

        #region Pictures

        private ImageSource _saveAllImage;

        public ImageSource SaveAllImage
        {
            get { return _saveAllImage; }
            // The image properties are filled once by InitPictures from embedded resources.
            set { _saveAllImage = value; OnPropertyChanged("SaveAllImage"); }
        }

        private ImageSource _closeAllImage;

        public ImageSource CloseAllImage
        {
            get { return _closeAllImage; }
            set { _closeAllImage = value; OnPropertyChanged("CloseAllImage"); }
        }

        private ImageSource _closeImage;

        public ImageSource CloseImage
        {
            get { return _closeImage; }
            set { _closeImage = value; OnPropertyChanged("CloseImage"); }
        }


        private ImageSource _loadImage;

        public ImageSource LoadImage
        {
            get { return _loadImage; }
            set { _loadImage = value; OnPropertyChanged("LoadImage"); }
        }

        private ImageSource _recentImage;

        public ImageSource RecentImage
        {
            get { return _recentImage; }
            set { _recentImage = value; OnPropertyChanged("RecentImage"); }
        }

        #endregion

        #region Constructor

        public MainEditorModel()
        {
            // Any exception reaching the app domain is shown in a message box by
            // CurrentDomain_UnhandledException.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            TabEntries = new ObservableCollection<TabItem>();
            
            // Set before the handler below is attached, so no title update runs here.
            SelectedTab = null;
            // Attached before LoadFiles so that files opened from the command line already set the
            // window title.
            PropertyChanged += MainEditorModel_PropertyChanged;
            // The first argument is the program's own path; LoadFiles skips it unless it ends in
            // ".cp" and exists.
            LoadFiles(Environment.GetCommandLineArgs());

            GenerateRecentItemsMenu();
            InitPictures();
        }

        void MainEditorModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedTab":
                    // No tab, an empty tab, or an About or Options tab all reset the title to the
                    // plain program name.
                    if (SelectedTab == null || SelectedTab.Content == null)
                    {
                        Application.Current.MainWindow.Title = "CPEditor 2.0";
                        break;
                    }
                    FileView fileView = SelectedTab.Content as FileView;
                    if (fileView == null)
                    {
                        Application.Current.MainWindow.Title = "CPEditor 2.0";
                        break;
                    }
                    FileViewModel model = fileView.DataContext as FileViewModel;
                    // If the view's DataContext is not a FileViewModel, the title is left as it
                    // was.
                    if (model == null) return;

                    // For example a tab for "test.cp" gives "CPEditor 2.0 - " followed by the
                    // document's FileName.
                    Application.Current.MainWindow.Title = string.Format("CPEditor 2.0 - {0}", model.CpDocument.FileName);
                    break;
            }
        }

        private void GenerateRecentItemsMenu()
        {
            // Settings are read afresh from XML, so the menu reflects what LoadFiles last saved.
            Settings configFromXml = Deserializer.DesirializeConfigFromXml();
            RecentItems.Clear();

            foreach (string filename in configFromXml.RecentFiles)
            {
                MenuItem item = new MenuItem
                {
                    Header = filename
                };
                // Each entry's Header is the full path, which item_Click passes back to LoadFiles.
                item.Click += item_Click;
                RecentItems.Add(item);
            }
        }

        private void InitPictures()
        {
            // Each resource bitmap is turned into a GDI handle and wrapped as a WPF BitmapSource
            // for binding.
            IntPtr bitmapPointer = Resources.document_save_all.GetHbitmap();
            SaveAllImage = GetBitmapSource(bitmapPointer);

            bitmapPointer = Resources.project_development_close_all_red.GetHbitmap();
            CloseAllImage = GetBitmapSource(bitmapPointer);

            bitmapPointer = Resources.project_development_close_red.GetHbitmap();
            CloseImage = GetBitmapSource(bitmapPointer);

            bitmapPointer = Resources.document_open_4.GetHbitmap();
            LoadImage = GetBitmapSource(bitmapPointer);

            bitmapPointer = Resources.document_open_recent_3_grey.GetHbitmap();
            RecentImage = GetBitmapSource(bitmapPointer);
        }

        private BitmapSource GetBitmapSource(IntPtr hBitmap)
        {
            // Int32Rect.Empty takes the whole bitmap, and no palette handle is passed.
            return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
        #endregion

        #region command handler

        private void HandleDrop(object obj)
        {
            IDataObject data = obj as IDataObject;
            if (data == null) return;
            // A drop of files carries a "FileDrop" format holding a string array of full paths;
            // plain text is only written to the console.
            string[] formats = data.GetFormats();
            if (formats.Contains("FileDrop"))
            {
                string[] fileList = data.GetData("FileDrop") as string[];
                LoadFiles(fileList);
            }
            else if (formats.Contains("Text"))
            {
                string textList = data.GetData("Text") as string;
                Console.WriteLine(textList);
            }
        }

        private void HandleLoad(string[] files)
        {
            LoadFiles(files);
        }

        private void HandleClose()
        {
            // Nothing is selected when there are no tabs, so the command does nothing.
            if (SelectedTab == null) return;
            FileView fileView = SelectedTab.Content as FileView;
            if (fileView == null)
            {
                // Tabs that are not file views, such as About and Options, close with no prompt.
                TabEntries.Remove(SelectedTab);
                return;
            }
            if (fileView.IsChanged)
            {
                // Answering No keeps the tab open; Yes discards unsaved edits.
                MessageBoxResult result = MessageBox.Show("The file was changed. Do you want to close this file without saving?", "File Changed", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.No)
                    return;
            }
            TabEntries.Remove(SelectedTab);
        }

        /// <summary>
        /// Called through RequestClose from tab headers and the Options view, so it closes the tab
        /// that raised the request rather than the selected one.
        /// </summary>
        private void HandleClose(TabItem target)
        {
            FileView fileView = target.Content as FileView;
            if (fileView == null)
            {
                TabEntries.Remove(target);
                return;
            }
            if (fileView.IsChanged)
            {
                MessageBoxResult result = MessageBox.Show("The file was changed. Do you want to close this file without saving?", "File Changed", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.No)
                    return;
            }
            TabEntries.Remove(target);
        }

        private void HandleCloseAll()
        {
            // A snapshot is iterated so tabs can be removed from TabEntries during the loop
            // without breaking enumeration.
            TabItem[] closeAllList = TabEntries.ToArray();
            foreach (TabItem closingTab in closeAllList)
            {
                FileView fileView = closingTab.Content as FileView;
                if (fileView == null)
                {
                    TabEntries.RemoveAt(TabEntries.IndexOf(closingTab));
                    continue;
                }
                if (fileView.IsChanged)
                {
                    MessageBoxResult result = MessageBox.Show("The file was changed. Do you want to close this file without saving?", "File Changed", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // A declined tab is kept and the loop moves on, so some tabs may stay open
                    // after Close All.
                    if (result == MessageBoxResult.No)
                        continue;
                }
                TabEntries.RemoveAt(TabEntries.IndexOf(closingTab));
            }
        }

        private void HandleAbout()
        {
            // The key "AboutBox" goes through the same hash naming as files, so a second request
            // finds the open tab and returns.
            if (HasFileInTab("AboutBox")) return;
            TabHeader header = new TabHeader("AboutBox");
            ((IAdditionalTabActions) header).RequestClose += HandleClose;
            // The leading underscore keeps the Name a valid WPF element name even when the hex
            // text starts with a digit.
            TabItem item = new TabItem
            {
                Name = "_" + "AboutBox".GetHashCode().ToString("X8"),
                Header = header,
                Content = new AboutBox()
            };
            TabEntries.Add(item);
            // Selecting it raises PropertyChanged, which sets the plain title because the content
            // is not a FileView.
            SelectedTab = item;
        }

        private void HandleOptions()
        {
            // Only one Options tab may exist; HasFileInTab matches its hashed Name.
            if (HasFileInTab("Options")) return;
            TabHeader header = new TabHeader("Options");
            ((IAdditionalTabActions) header).RequestClose += HandleClose;
            OptionsView view = new OptionsView();
            ((IAdditionalTabActions) view).RequestClose += HandleClose;
            TabItem item = new TabItem
            {
                Name = "_" + "Options".GetHashCode().ToString("X8"),
                Header = header,
                Content = view
            };
            TabEntries.Add(item);
            SelectedTab = item;
        }

        private void HandleSaveAll()
        {
            // Only FileView tabs are saved; each view's DataContext is cast to FileViewModel and
            // its SaveCommand runs with this model as the parameter.
            foreach (FileView fileView in TabEntries.Select(tabEntry => tabEntry.Content).OfType<FileView>())
                ((FileViewModel)fileView.DataContext).SaveCommand.Execute(this);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            // Exception objects that are not Exception instances are ignored.
            if (ex == null) return;
            MessageBox.Show(string.Format("Message: {0}{1}StackTrace: {2}", ex.Message, Environment.NewLine, ex.StackTrace), "CPEdit Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion

        #region other events
        private void item_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null) return;
            // LoadFiles applies its usual checks, so a recent file that is missing or already open
            // is skipped.
            LoadFiles(new[] {item.Header.ToString()});
        }
        #endregion

        #region utilities

        /// <summary>
        /// Opens a tab for every acceptable path, updates the recent-files order, then saves the
        /// settings once at the end.
        /// </summary>
        private void LoadFiles(IEnumerable<string> fileList)
        {
            Settings settings = Deserializer.DesirializeConfigFromXml();
            foreach (string file in fileList)
            {
                // A path is skipped unless it ends in ".cp" in any letter case, is not already
                // open, and exists on disk.
                if (!file.ToLower().EndsWith(".cp") || HasFileInTab(file) || !File.Exists(file))
                    continue;
                if (!settings.RecentFiles.Contains(file))
                {
                    // A new path is appended and then moved to the front; with ten entries it
                    // becomes eleven and the last one is dropped, keeping at most ten.
                    settings.RecentFiles.Add(file);
                    int index = settings.RecentFiles.IndexOf(file);
                    settings.RecentFiles.Move(index, 0);
                    if (settings.RecentFiles.Count > 10)
                        settings.RecentFiles.RemoveAt(settings.RecentFiles.Count - 1);
                }
                else
                {
                    // A known path is only moved to the front, so the most recently opened file is
                    // always first.
                    int index = settings.RecentFiles.IndexOf(file);
                    settings.RecentFiles.Move(index, 0);
                }
                // Takes the text after the last backslash, for example "C:\\work\\my_file.cp"
                // gives "my_file.cp", which the next line turns into "my__file.cp" for the header.
                string filename = file.Substring(file.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                TabHeader header = new TabHeader(filename.Replace("_", "__"));
                ((IAdditionalTabActions) header).RequestClose += HandleClose;
                // The Name built from the full path is what HasFileInTab and
                // MainEditorModel_FilenameChanged look up later.
                TabItem item = new TabItem
                {
                    Name = "_" + file.GetHashCode().ToString("X8"),
                    Header = header,
                    Content = new FileView(file)
                };
                ((IAdditionalActions) item.Content).FilenameChanged += MainEditorModel_FilenameChanged;
                ((IAdditionalActions) item.Content).ContentChanged += MainEditorModel_ContentChanged;
                TabEntries.Add(item);
                // Each selection updates the title, so after a multi-file load the last file
                // opened is selected.
                SelectedTab = item;
            }
            if (Application.Current.Windows.Count > 0)
            {
                // The first window in the application's list is brought to the front, for example
                // after a drop from another program.
                Window activeWindow = Application.Current.Windows[0];
                if (activeWindow != null)
                    activeWindow.Activate();
            }
            // Runs even when no file was opened, writing the settings back unchanged.
            Serializer.SerializeConfigToXml(settings);
        }

        /// <summary>
        /// The bool argument is not used; every FileView tab's header is refreshed from that view's
        /// IsChanged.
        /// </summary>
        private void MainEditorModel_ContentChanged(bool obj)
        {
            foreach (TabItem entry in TabEntries)
            {
                FileView view = entry.Content as FileView;
                if (view == null)
                    continue;
                TabHeader header = entry.Header as TabHeader;
                if (header == null)
                    continue;
                header.SetChangeState(view.IsChanged);
            }
        }

        private void MainEditorModel_FilenameChanged(string oldFilename, string filename)
        {
            // The tab is found by the hashed Name of the old path, which is why the Name must be
            // rebuilt below.
            foreach (TabItem entry in TabEntries.Where(entry => entry.Name.Equals("_" + oldFilename.GetHashCode().ToString("X8"))))
            {
                // A fresh header replaces the old one, so it needs its own RequestClose
                // subscription to keep the close button working.
                TabHeader header = new TabHeader(filename.Substring(filename.LastIndexOf("\\", StringComparison.Ordinal) + 1).Replace("_", "__"));
                ((IAdditionalTabActions) header).RequestClose += HandleClose;
                // Renaming keeps HasFileInTab in step, so reopening the new path finds this tab
                // and the old path no longer does.
                entry.Name = "_" + filename.GetHashCode().ToString("X8");
                entry.Header = header;
            }
        }

        private bool HasFileInTab(string file)
        {
            // Builds the Name the same way tabs are named, so "AboutBox" and "Options" are checked
            // exactly like file paths.
            return TabEntries.Any(entry => entry.Name.Equals("_" + file.GetHashCode().ToString("X8")));
        }
        #endregion
    }
}
