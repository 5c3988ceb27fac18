/*
 * User control that only loads its XAML; OdfModule puts it in the competition schedule output
 * region.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Odf.Views
{
    public partial class OdfScheduleImportView : UserControl
    {
        public OdfScheduleImportView()
        {
            InitializeComponent();
        }
    }
}
