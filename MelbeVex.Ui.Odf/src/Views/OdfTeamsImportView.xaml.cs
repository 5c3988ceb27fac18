/*
 * User control that loads its XAML; OdfModule puts it in the competition entry output region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfTeamsImportView : UserControl
    {
        public OdfTeamsImportView()
        {
            InitializeComponent();
        }
    }
}
