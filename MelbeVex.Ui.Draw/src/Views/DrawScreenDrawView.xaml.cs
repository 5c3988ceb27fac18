/*
 * Code-behind for the draw screen view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawScreenDrawView : UserControl
    {
        #region Public Constructors

        public DrawScreenDrawView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
