using System;
using System.Windows;
using System.Windows.Controls;
using CPEditor.Interfaces;

namespace CPEditor.Views
{
    /// <summary>
    /// Tab header: the title (an access text, so "__" shows one underscore), a "*" while the file
    /// has unsaved changes, and a close button that asks the owner to close this tab.
    /// </summary>
    public class TabHeader : StackPanel, IAdditionalTabActions
    {
        private readonly string _title;
        private readonly AccessText _text;

        public event Action<TabItem> RequestClose;

        public TabHeader(string title)
        {
            _title = title;
            Orientation = Orientation.Horizontal;
            _text = new AccessText { Text = title, VerticalAlignment = VerticalAlignment.Center };
            Button close = new Button { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0) };
            close.Click += (sender, e) => RequestClose?.Invoke(Parent as TabItem);
            Children.Add(_text);
            Children.Add(close);
        }

        public void SetChangeState(bool changed)
        {
            _text.Text = changed ? _title + " *" : _title;
        }
    }
}
