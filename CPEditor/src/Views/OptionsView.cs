/*
 * Builds the Options tab content: one button empties the recent files list in the settings file,
 * the other asks the host to close the tab.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CPEditor.EditorSettings;
using CPEditor.Interfaces;
using CPEditor.XML;

namespace CPEditor.Views
{
    /// <summary>
    /// Options tab: clears the recent files list, and closes itself.
    /// </summary>
    public class OptionsView : UserControl, IAdditionalTabActions
    {
        public event Action<TabItem> RequestClose;

        public OptionsView()
        {
            Button clear = new Button { Content = "Clear recent files", Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Left };
            clear.Click += (sender, e) =>
            {
                // Settings are reloaded at click time and written back whole, so only RecentFiles
                // changes on disk.
                Settings settings = Deserializer.DesirializeConfigFromXml();
                settings.RecentFiles.Clear();
                Serializer.SerializeConfigToXml(settings);
            };
            Button close = new Button { Content = "Close", Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Left };
            // The argument is the parent TabItem, or null when this control is not placed directly
            // in one.
            close.Click += (sender, e) => RequestClose?.Invoke(Parent as TabItem);
            StackPanel panel = new StackPanel();
            panel.Children.Add(clear);
            panel.Children.Add(close);
            Content = panel;
        }
    }
}
