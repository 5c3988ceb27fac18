/*
 * Makes every editable TextBox in the application select all its text when it gets keyboard focus
 * through Tab. Call the enable method once, because each call registers another class handler.
 */
namespace MelbeVex.Ui.Infrastructure.Common {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public static class FocusHelper {
        public static void EnableSelectAllOnFocusTextBox() {
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent,
                new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus));
        }

        static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            var textBox = sender as TextBox;
            // Read-only boxes are skipped, and clicks keep the caret where the user clicked,
            // because the Tab key must be down.
            if (textBox != null && !textBox.IsReadOnly) {
                if (e.KeyboardDevice.IsKeyDown(Key.Tab)) {
                    textBox.SelectAll();
                }
            }
        }
    }
}
