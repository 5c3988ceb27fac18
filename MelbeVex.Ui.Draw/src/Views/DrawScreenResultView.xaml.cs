/*
 * Code-behind for the result screen view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawScreenResultView : UserControl
    {
        #region Public Constructors

        public DrawScreenResultView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
