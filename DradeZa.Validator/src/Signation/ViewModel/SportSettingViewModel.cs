/*
 * Modal editor for the sports of one group, working like the group editor: navigation, add and
 * remove use the SportSettingExtension helpers on the caller's list, which therefore changes in
 * place. It shows the path, name and filter expression of the current sport. The path is written
 * back on every text change through TextChanged, while name and filter are written only on
 * LostFocus. Closing the dialog raises ClosedSignationSettingView with the sport last shown, and
 * the caller then saves the list.
 */
using DradeZa.Validator.Signation.Forms;
using DradeZa.Validator.Signation.Model;
using System.Collections.Generic;
using System;

namespace DradeZa.Validator.Signation.ViewModel
{
    class SportSettingViewModel
    {
        private readonly List<SportSetting> _sportSettings;
        /// <summary>
        /// Every edit handler writes to this object, so it must always be the sport on screen.
        /// </summary>
        private SportSetting _currentsportsetting;
        private SportSettingView _settingView;
        public event Action<SportSetting> ClosedSignationSettingView;

        private void OnClosedSignationSetting(SportSetting currentproject)
        {
            ClosedSignationSettingView?.Invoke(currentproject);
        }

        public SportSettingViewModel(List<SportSetting> sportSettings)
        {
           _sportSettings = sportSettings;
        }


        public void InitializeSignationSetting(SportSetting currentsetting)
        {
            _settingView = new SportSettingView();
            _settingView.NavLeftButton.Click += OnGetPrviousElement;
            _settingView.NavRightButton.Click += OnGetNextElement;
            _settingView.NewButton.Click += OnCreateElement;
            _settingView.RemoveButton.Click += OnRemoveCurrentElement;
            // TextChanged also fires when OnUpdateCurrentElement fills the box, which writes the
            // same path back to the sport just selected.
            _settingView.MainPathTextBox.TextChanged += OnTextChangedMainPath;
            _settingView.ProjectTextBox.LostFocus += OnLostFocusProjectName;
            _settingView.RegExpTextBox.LostFocus += OnLostFocusRegExp;
            _settingView.Closed += (sender, args) =>
            {
                OnClosedSignationSetting(_currentsportsetting);
            };
           
            OnUpdateCurrentElement(currentsetting);
            _settingView.ShowDialog();
        }

        private void OnUpdateCurrentElement(SportSetting currentsetting)
        {
            // Assigned before the text boxes are filled, so the TextChanged write caused by the
            // next line goes to the new sport, not the old one.
            _currentsportsetting = currentsetting;
            _settingView.MainPathTextBox.Text = currentsetting.FileFolderPath;
            _settingView.ProjectTextBox.Text = currentsetting.Name;
            _settingView.RegExpTextBox.Text = currentsetting.ExpressionFilter;
        }


        private void OnCreateElement(object sender, EventArgs e)
        {
            OnUpdateCurrentElement(_sportSettings.AddElementToSettings());
        }

        private void OnGetNextElement(object sender, EventArgs e)
        {
            // Returns the same sport when the current one is last.
            OnUpdateCurrentElement(_sportSettings.GetNextElementFromSettings(_currentsportsetting));
        }


        private void OnGetPrviousElement(object sender, EventArgs e)
        {
            // Returns the same sport when the current one has index 0.
            OnUpdateCurrentElement(_sportSettings.GetPreviousElementFromProject(_currentsportsetting));
        }

        private void OnTextChangedMainPath(object sender, EventArgs e)
        {
            _currentsportsetting.FileFolderPath = ((System.Windows.Forms.TextBox) sender).Text;
        }

        private void OnLostFocusProjectName(object sender, EventArgs e)
        {
            _currentsportsetting.Name = ((System.Windows.Forms.TextBox)sender).Text;
        }

        private void OnLostFocusRegExp(object sender, EventArgs e)
        {
            _currentsportsetting.ExpressionFilter = ((System.Windows.Forms.TextBox)sender).Text;
        }

        private void OnRemoveCurrentElement(object sender, EventArgs e)
        {
            // After removal the remaining sports are renumbered from 0. The sport shown is the one
            // now at the removed index, or else the last.
            OnUpdateCurrentElement(_sportSettings.RemoveElementFromSettings(_currentsportsetting));
        }
    }
}
