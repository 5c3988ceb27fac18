/*
 * User control whose constructor loads its XAML; OdfModule registers it for SettingsGeneralRegion.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfConnectionView : UserControl
    {
        public OdfConnectionView()
        {
            InitializeComponent();
        }
    }
}
