/*
 * Code-behind that only loads the connection view's XAML; ViewSortHint orders it among the
 * region's views.
 */
using Prism.Regions;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace MelbeVex.Ui.Welvitor.Views
{
    [ViewSortHint("04")]
    public partial class WelvitorConnectionView
    {
        public WelvitorConnectionView()
        {
            this.InitializeComponent();
        }
    }
}
