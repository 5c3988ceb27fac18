/*
 * Gives a headered content control the IsChecked state and the Checked and Unchecked events of
 * ToggleButton, by adding this class as an owner instead of registering new ones.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MelbeVex.Ui.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for HeaderedCheckBox.xaml
    /// </summary>
    public partial class HeaderedCheckBox : HeaderedContentControl
    {
        public HeaderedCheckBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// AddOwner reuses ToggleButton's identifiers, so code that refers to
        /// ToggleButton.IsCheckedProperty or CheckedEvent also matches this control.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = ToggleButton.IsCheckedProperty.AddOwner(typeof(HeaderedCheckBox));

        public static readonly RoutedEvent CheckedEvent =
            ToggleButton.CheckedEvent.AddOwner(typeof(HeaderedCheckBox));

        public static readonly RoutedEvent UncheckedEvent =
            ToggleButton.UncheckedEvent.AddOwner(typeof(HeaderedCheckBox));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// The accessors route handlers through AddHandler and RemoveHandler, so they take part in
        /// routed bubbling like ToggleButton's own events.
        /// </summary>
        public event RoutedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        public event RoutedEventHandler Unchecked
        {
            add { AddHandler(UncheckedEvent, value); }
            remove { RemoveHandler(UncheckedEvent, value); }
        }
    }
}
