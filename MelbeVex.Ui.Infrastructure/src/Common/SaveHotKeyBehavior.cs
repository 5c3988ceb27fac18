/*
 * Attached IsEnabled property that, once set on a control, waits for the control to load and then
 * routes Ctrl+S on the application's main window to the Save command of the control's ISaveable
 * DataContext. Setting the property hooks the Loaded handler. That handler either re-points every
 * existing Ctrl+S KeyBinding on the main window to the newly loaded view model, or adds one if
 * none exists, so each load hands the shortcut to the latest saveable control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Interfaces;

namespace MelbeVex.Ui.Infrastructure.Common
{
    public class SaveHotKeyBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(SaveHotKeyBehavior),
                new PropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsEnabledProperty, value);
        }

        private static void ControlOnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (sender as Control)?.DataContext as ISaveable;
            var mainWindow = Application.Current.MainWindow;

            // Without a main window or a saveable DataContext there is nothing to bind, so this
            // load is ignored.
            if (mainWindow == null || viewModel == null)
            {
                return;
            }

            var hasKeyBinding = false;

            foreach (KeyBinding inputBinding in mainWindow.InputBindings)
            {
                if (inputBinding == null || inputBinding.Key != Key.S ||
                    inputBinding.Modifiers != ModifierKeys.Control)
                {
                    continue;
                }

                hasKeyBinding = true;
                inputBinding.Command = viewModel.Save;
            }

            // Re-pointing the existing bindings keeps a single Ctrl+S binding on the window when
            // several views load in turn.
            if (hasKeyBinding)
            {
                return;
            }

            var binding = new KeyBinding(viewModel.Save, Key.S, ModifierKeys.Control);
            mainWindow.InputBindings.Add(binding);
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;

            if (control == null)
            {
                return;
            }

            control.Loaded += ControlOnLoaded;
            control.Unloaded -= ControlOnLoaded;
        }
    }
}
