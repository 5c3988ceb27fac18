/*
 * Shows one fixed text block naming the program and how to open, edit and save files, with a
 * 10-unit margin.
 */
using System.Windows;
using System.Windows.Controls;

namespace CPEditor.Views
{
    public class AboutBox : UserControl
    {
        public AboutBox()
        {
            Content = new TextBlock
            {
                Text = "CPEditor 2.0\nEditor for .cp section files: open by drag and drop or from the recent files, edit the sections in the grid, save.",
                Margin = new Thickness(10)
            };
        }
    }
}
