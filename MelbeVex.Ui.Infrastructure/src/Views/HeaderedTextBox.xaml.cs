/*
 * Headered text box whose Text and TextChanged reuse the TextBox definitions through AddOwner,
 * with flags for multiline and digits-only input. OnPreviewTextInput enforces the digits-only flag
 * by handling typed input before it reaches text editing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure.Views
{
    public partial class HeaderedTextBox : HeaderedContentControl
    {
        public HeaderedTextBox()
        {
            InitializeComponent();
        }

        #region PROPERTIES

        public bool IsMultiline
        {
            get { return (bool)GetValue(IsMultilineProperty); }
            set { SetValue(IsMultilineProperty, value); }
        }

        public bool IsNumberOnly
        {
            get { return (bool)GetValue(IsNumberOnlyProperty); }
            set { SetValue(IsNumberOnlyProperty, value); }
        }


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty IsMultilineProperty =
        DependencyProperty.Register("IsMultiline", typeof(bool), typeof(HeaderedTextBox), new PropertyMetadata(false));

        public static readonly DependencyProperty IsNumberOnlyProperty =
        DependencyProperty.Register("IsNumberOnly", typeof(bool), typeof(HeaderedTextBox), new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// TextBoxBase.TextChanged bubbles, so handlers added through TextChanged here receive
        /// changes raised by text boxes inside this control.
        /// </summary>
        public static readonly RoutedEvent TextChangedEvent =
            TextBoxBase.TextChangedEvent.AddOwner(typeof(HeaderedTextBox));

        /// <summary>
        /// Two-way by default, so a binding on Text writes edits back without stating a mode.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            TextBox.TextProperty.AddOwner(typeof(HeaderedTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public event RoutedEventHandler TextChanged
        {
            add => AddHandler(TextChangedEvent, value);
            remove => RemoveHandler(TextChangedEvent, value);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (IsNumberOnly)
            {
                // Marks the input handled, which discards it, when any character fails
                // Char.IsNumber. Typing "7" passes and "7a" is blocked. Null text counts as empty
                // and passes.
                e.Handled = (e.Text ?? String.Empty).Any(ch => !Char.IsNumber(ch));
            }

            base.OnPreviewTextInput(e);
        }
        #endregion
    }

    
}
