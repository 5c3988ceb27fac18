using System;
using System.Windows.Controls;

namespace Simulator.Views
{
    /// <summary>
    /// Interaction logic for SimulatorView.xaml
    /// </summary>
    public partial class SimulatorView : UserControl
    {
        public SimulatorView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;

            // Acts only when the offset already matches the scrollable height, so a view scrolled
            // up stays where it is.
            if (scrollViewer != null && Math.Abs(scrollViewer.VerticalOffset - scrollViewer.ScrollableHeight) < double.Epsilon)
            {
                scrollViewer.ScrollToEnd();
            }
        }
    }
}
