using System;
using System.Windows.Controls;
using CPEditor.EditorSettings;
using CPEditor.ViewModels;

namespace CPEditor.Interfaces
{
    /// <summary>
    /// Builds the grid for the displayed section and raises GridChanged whenever it replaces
    /// TableGrid.
    /// </summary>
    public interface ISectionDataGridGenerator
    {
        event Action<object> GridChanged;
        Settings Settings { get; set; }
        FileViewModel ViewModel { get; set; }
        string CurentDisplayedSection { get; set; }
        DataGrid TableGrid { get; }
    }
}
