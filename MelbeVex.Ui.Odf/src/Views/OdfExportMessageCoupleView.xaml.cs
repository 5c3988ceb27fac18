/*
 * User control that only loads its XAML markup; OdfModule adds it to the ODF export region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfExportMessageCoupleView : UserControl
    {
        public OdfExportMessageCoupleView()
        {
            InitializeComponent();
        }
    }
}
