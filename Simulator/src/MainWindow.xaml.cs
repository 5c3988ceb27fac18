/*
 * Shows the main window with the assembly version in its title, and broadcasts "close" on the
 * Messenger when the window is closing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Simulator.Helpers;

namespace Simulator
{
  /// <summary>
  /// Interaction logic for Simulator.xaml
  /// </summary>
  public partial class MainWindow
  {
    public MainWindow()
    {
      InitializeComponent();

      var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
      Title = string.Format("{0} {1}.{2}.{3}", Title, version.Major, version.Minor, version.Build);
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      Messenger.Invoke("close");
    }
  }
}
