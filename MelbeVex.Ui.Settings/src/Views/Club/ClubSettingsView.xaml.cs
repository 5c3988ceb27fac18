/*
 * Code-behind that loads ClubSettingsView's XAML; Prism orders views within a region by comparing
 * hint strings such as "06".
 */
using System.Windows.Controls;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.Views.Club
{
    /// <summary>
    ///     Interaktionslogik für ClubSettingsView.xaml
    /// </summary>
    [ViewSortHint("06")]
    public partial class ClubSettingsView : UserControl
    {
        public ClubSettingsView()
        {
            InitializeComponent();
        }
    }
}
