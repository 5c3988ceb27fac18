/*
 * Builds a window with a text box above a right-aligned OK and Cancel row; OK sets Result to OK
 * and then closes, while every other way of closing keeps the initial CANCEL.
 */
using System.Windows;
using System.Windows.Controls;

namespace CPEditor.Views
{
    /// <summary>
    /// Small modeless prompt for one line of text. Callers read Text and Result in its Closing
    /// handler; closing it any way other than OK gives CANCEL.
    /// </summary>
    public class TextInputWindow : Window
    {
        public enum DialogResults
        {
            OK,
            CANCEL
        }

        private readonly TextBox _textBox;

        public DialogResults Result { get; private set; }

        public string Text
        {
            get { return _textBox.Text; }
        }

        public TextInputWindow(string title) : this(title, string.Empty)
        {
        }

        public TextInputWindow(string title, string text)
        {
            Title = title;
            // Set before anything can close the window, so Esc, Cancel and the title bar close all
            // report CANCEL.
            Result = DialogResults.CANCEL;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _textBox = new TextBox { Text = text, MinWidth = 250, Margin = new Thickness(10) };
            // IsDefault makes Enter click this button.
            Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(10, 0, 5, 10) };
            ok.Click += (sender, e) =>
            {
                Result = DialogResults.OK;
                Close();
            };
            // IsCancel makes Esc click this button, and its handler closes the window.
            Button cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(5, 0, 10, 10) };
            cancel.Click += (sender, e) => Close();
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(_textBox);
            panel.Children.Add(buttons);
            Content = panel;
            // Focus waits for Loaded, since the box cannot take focus before the window is shown.
            Loaded += (sender, e) => _textBox.Focus();
        }
    }
}
