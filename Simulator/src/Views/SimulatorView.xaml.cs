using System;
using System.Windows.Controls;

namespace Simulator.Views
{
    /// <summary>
    /// Interaction logic for SimulatorView.xaml
    /// </summary>
    public partial class SimulatorView : UserControl
    {
        private bool _autoScroll = true;

        public SimulatorView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;

            // Follows new content only when the offset matched the scrollable height before the
            // content grew, so a view scrolled up stays where it is.
            if (scrollViewer != null)
            {
                if (e.ExtentHeightChange == 0)
                {
                    _autoScroll = Math.Abs(scrollViewer.VerticalOffset - scrollViewer.ScrollableHeight) < double.Epsilon;
                }
                else if (_autoScroll)
                {
                    scrollViewer.ScrollToEnd();
                }
            }
        }
    }
}
