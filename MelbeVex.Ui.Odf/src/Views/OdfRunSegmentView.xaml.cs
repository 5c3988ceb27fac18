/*
 * User control that loads its XAML; OdfModule registers it for PostSegmentOutputRegion.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfRunSegmentView : UserControl
    {
        public OdfRunSegmentView()
        {
            InitializeComponent();
        }
    }
}
