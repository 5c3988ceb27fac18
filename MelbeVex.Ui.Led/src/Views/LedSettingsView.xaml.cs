/*
 * Code-behind for the LED settings control; ViewSortHint "12" orders it among views sharing its
 * region.
 */
namespace MelbeVex.Ui.Led.Views
{
    using System.Windows.Controls;

    using Prism.Regions;

    [ViewSortHint("12")]
    public partial class LedSettingsView : UserControl
    {
        public LedSettingsView()
        {
            InitializeComponent();
        }
    }
}
