/*
 * Loads a .cp file into a document of DataTable sections, lists one entry per section by table
 * name, and hosts the grid generator that builds the grid of the chosen section. Setting
 * SelectedListItem hands the section name to the generator, whose GridChanged event copies
 * TableGrid into SectionGrid and so raises PropertyChanged for the view. Save and Save As write
 * the document, then OnContentChanged(false) clears IsChanged and tells ContentChanged listeners;
 * Save As also reports the old and new names through FilenameChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;
using System.Windows.Input;
using CPDocument.Next;
using CPDocument.Next.Enums;
using CPDocument.Next.Operations;
using CPEditor.BaseClasses;
using CPEditor.Commands;
using CPEditor.Interfaces;
using CPEditor.UIElementGenerator;
using CPEditor.XML;
using Microsoft.Win32;

namespace CPEditor.ViewModels
{
    /// <summary>
    /// One open .cp file: the loaded document, its section list and the grid of the selected
    /// section, with save and save as.
    /// </summary>
    public class FileViewModel : ModelBaseClass
    {
        private readonly ISectionDataGridGenerator _gridGenerator;
        private ListBoxItem _selectedListItem;
        private object _sectionGrid;
        private string _statusInfoText;
        private ICommand _saveCommand;
        private ICommand _saveAsCommand;

        public event Action<string, string> FilenameChanged;
        public event Action<bool> ContentChanged;

        public Document CpDocument { get; private set; }

        public ObservableCollection<ListBoxItem> SectionItems { get; private set; }

        public bool IsChanged { get; private set; }

        /// <summary>
        /// Selecting a section shows its grid.
        /// </summary>
        public ListBoxItem SelectedListItem
        {
            get { return _selectedListItem; }
            set
            {
                _selectedListItem = value;
                OnPropertyChanged("SelectedListItem");
                // A null selection leaves the current grid shown; otherwise the item's Content is
                // the table name set in the constructor, so it names the section to display.
                if (value != null)
                    _gridGenerator.CurentDisplayedSection = value.Content.ToString();
            }
        }

        public object SectionGrid
        {
            get { return _sectionGrid; }
            set { _sectionGrid = value; OnPropertyChanged("SectionGrid"); }
        }

        public string StatusInfoText
        {
            get { return _statusInfoText; }
            set { _statusInfoText = value; OnPropertyChanged("StatusInfoText"); }
        }

        public ICommand SaveCommand
        {
            // Both commands are built on first read and cached, so every binding gets the same
            // instance.
            get { return _saveCommand ?? (_saveCommand = new ActionCommand(HandleSave)); }
        }

        public ICommand SaveAsCommand
        {
            get { return _saveAsCommand ?? (_saveAsCommand = new ActionCommand(HandleSaveAs)); }
        }

        public FileViewModel(string file)
        {
            // The file is always read as ANSI, and any exception from Load leaves the constructor,
            // so no model is created.
            CpDocument = DocumentLoader.Load(file, FileEncoding.ANSI);
            SectionItems = new ObservableCollection<ListBoxItem>();
            foreach (DataTable table in CpDocument.Sections)
            {
                // The grid keeps column names with every underscore doubled (a single one would be
                // taken as an access key in the header); the definitions keep the file's names.
                foreach (DataColumn column in table.Columns)
                    column.ColumnName = column.ColumnName.Replace("_", "__");
                SectionItems.Add(new ListBoxItem { Content = table.TableName });
            }
            _gridGenerator = new DefaultDataGrid { Settings = Deserializer.DesirializeConfigFromXml(), ViewModel = this };
            _gridGenerator.GridChanged += sender => SectionGrid = _gridGenerator.TableGrid;
            // For example, a file with 3 sections shows "3 sections" and one with none shows "0
            // sections".
            StatusInfoText = string.Format("{0} sections", SectionItems.Count);
        }

        public void OnContentChanged(bool changed)
        {
            IsChanged = changed;
            ContentChanged?.Invoke(changed);
        }

        private void HandleSave()
        {
            CpDocument.Save(true);
            OnContentChanged(false);
        }

        private void HandleSaveAs()
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "CP files (*.cp)|*.cp|All files (*.*)|*.*",
                FileName = CpDocument.FileName
            };
            // ShowDialog returns null or false when the dialog is dismissed; then nothing is
            // written and no event fires.
            if (dialog.ShowDialog() != true)
                return;
            // Kept before FileName is overwritten so FilenameChanged can report both names;
            // setting FileName afterwards makes the next Save As dialog start from the new name.
            string oldFilename = CpDocument.FileName;
            CpDocument.SaveAs(dialog.FileName, true);
            CpDocument.FileName = dialog.FileName;
            FilenameChanged?.Invoke(oldFilename, dialog.FileName);
            OnContentChanged(false);
        }
    }
}
