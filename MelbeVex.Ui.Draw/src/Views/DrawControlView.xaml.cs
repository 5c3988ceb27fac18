/*
 * Code-behind for the draw control view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawControlView : UserControl
    {
        #region Public Constructors

        public DrawControlView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
