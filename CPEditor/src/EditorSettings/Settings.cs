using System.Collections.ObjectModel;

namespace CPEditor.EditorSettings
{
    /// <summary>
    /// The editor's stored settings: the recent files (newest first) and the optional grid style.
    /// </summary>
    public class Settings
    {
        public Settings()
        {
            RecentFiles = new ObservableCollection<string>();
        }

        public ObservableCollection<string> RecentFiles { get; set; }

        /// <summary>
        /// Null (the default) gives the grid's built-in style.
        /// </summary>
        public StyleSettings StyleSettings { get; set; }
    }

    public class StyleSettings
    {
        public Table Table { get; set; }
        public TableHead TableHead { get; set; }
    }

    public class Table
    {
        public double FontSize { get; set; }
    }

    public class TableHead
    {
        public byte BackgroundRed { get; set; }
        public byte BackgroundGreen { get; set; }
        public byte BackgroundBlue { get; set; }
        public byte FontRed { get; set; }
        public byte FontGreen { get; set; }
        public byte FontBlue { get; set; }
        public byte BorderRed { get; set; }
        public byte BorderGreen { get; set; }
        public byte BorderBlue { get; set; }
        public double BorderThickness { get; set; }
        public double Padding { get; set; }
        /// <summary>
        /// "Bold", "Light" or anything else for normal.
        /// </summary>
        public string FontWeight { get; set; }
        public double FontSize { get; set; }
    }
}
