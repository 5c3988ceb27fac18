/*
 * Code-behind for the current-result button view; its constructor only loads the XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Television.Views.General
{
    // <inheritdoc />
    public partial class TvSendCurrentResultView : UserControl
    {
        // <inheritdoc />
        public TvSendCurrentResultView()
        {
            InitializeComponent();
        }
    }
}
