/*
 * User control that loads its XAML; OdfModule places it in the competition entry output region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfEntryListView : UserControl
    {
        public OdfEntryListView()
        {
            InitializeComponent();
        }
    }
}
