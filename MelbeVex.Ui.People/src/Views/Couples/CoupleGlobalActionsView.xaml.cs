namespace MelbeVex.Ui.People.Views.Couples {
    /// <summary>
    /// Interaction logic for CoupleGlobalActionsView.xaml
    /// </summary>
    public partial class CoupleGlobalActionsView {
        /// <summary>
        /// This view relies on InitializeComponent, unlike the browse views that load their XAML by
        /// URI.
        /// </summary>
        public CoupleGlobalActionsView()
        {
            InitializeComponent();
        }
    }
}
