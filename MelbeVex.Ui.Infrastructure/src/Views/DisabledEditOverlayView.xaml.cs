/*
 * Code-behind for an overlay control whose only addition is a bindable ItemToCheck value.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelbeVex.Ui.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for DisabledEditOverlayView.xaml
    /// </summary>
    public partial class DisabledEditOverlayView : UserControl
    {
        public DisabledEditOverlayView()
        {
            InitializeComponent();
        }

        public object ItemToCheck
        {
            get { return GetValue(ItemToCheckProperty); }
            set { SetValue(ItemToCheckProperty, value); }
        }

        /// <summary>
        /// Typed as object, with a null default and no change callback, so binding any item to it
        /// runs no code here.
        /// </summary>
        public static readonly DependencyProperty ItemToCheckProperty = DependencyProperty.Register(
            "ItemToCheck", typeof(object), typeof(DisabledEditOverlayView), new PropertyMetadata(null));


    }
}
