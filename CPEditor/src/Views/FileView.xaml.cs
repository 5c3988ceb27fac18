using System;
using System.Windows.Controls;
using CPEditor.Interfaces;
using CPEditor.ViewModels;

namespace CPEditor.Views
{
    /// <summary>
    /// Tab content for one open .cp file: the section list, the grid of the selected section and
    /// the save buttons. The FileViewModel is its DataContext.
    /// </summary>
    public partial class FileView : UserControl, IAdditionalActions
    {
        public event Action<string, string> FilenameChanged;
        public event Action<bool> ContentChanged;

        public bool IsChanged
        {
            get { return ((FileViewModel) DataContext).IsChanged; }
        }

        public FileView(string file)
        {
            InitializeComponent();
            FileViewModel model = new FileViewModel(file);
            model.FilenameChanged += (oldFilename, filename) => FilenameChanged?.Invoke(oldFilename, filename);
            model.ContentChanged += changed => ContentChanged?.Invoke(changed);
            DataContext = model;
        }
    }
}
