/*
 * Code-behind for the entries screen view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawScreenEntriesView : UserControl
    {
        #region Public Constructors

        public DrawScreenEntriesView()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
