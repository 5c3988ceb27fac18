/*
 * Window that hosts a draw output screen. It attaches the injected region manager to itself before
 * loading its XAML, so regions in the markup use that manager. On closing it removes the
 * "DrawMain" and "DrawHost" regions, which frees those names for a later host window.
 */
using Prism.Regions;
using System;
using System.Windows;

namespace MelbeVex.Ui.Draw.Views
{
    public partial class DrawScreenHost : Window, IDrawScreenHost, IDisposable
    {
        #region Private Fields

        private readonly IRegionManager _regionManager;

        #endregion Private Fields

        #region Public Constructors

        public DrawScreenHost(IRegionManager regionManager)
        {
            _regionManager = regionManager;

            SetValue(RegionManager.RegionManagerProperty, regionManager);

            InitializeComponent();
            Closed += WindowsView_Closed;
        }

        #endregion Public Constructors

        #region Public Methods

        public void Dispose()
        {
        }

        #endregion Public Methods

        #region Private Methods

        private void WindowsView_Closed(object sender, EventArgs e)
        {
            _regionManager.Regions.Remove("DrawMain");
            _regionManager.Regions.Remove("DrawHost");
        }

        #endregion Private Methods

        /// <summary>
        /// These members forward position, showing and closing to the Window's own members, so
        /// callers can place and drive it through IDrawScreenHost.
        /// </summary>
        double IDrawScreenHost.Left { get => Left; set => Left = value; }
        double IDrawScreenHost.Top { get => Top; set => Top = value; }
        public Window Window => this;
        void IDrawScreenHost.Close() => Close();

        void IDrawScreenHost.Show() => Show();
    }
}
