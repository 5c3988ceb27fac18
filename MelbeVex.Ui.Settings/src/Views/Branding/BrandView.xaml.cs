/*
 * Code-behind for BrandView that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Settings.Views.Branding
{
    /// <summary>
    ///     Interaktionslogik für BrandView.xaml
    /// </summary>
    public partial class BrandView : UserControl
    {
        public BrandView()
        {
            InitializeComponent();
        }
    }
}
