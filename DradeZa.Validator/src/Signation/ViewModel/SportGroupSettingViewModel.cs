/*
 * Modal editor that steps through the caller's group list one group at a time, showing the current
 * group's name and path in two text boxes. Navigation, add and remove call the
 * SportSettingExtension helpers on that same list, so every change lands in the caller's list at
 * once. Typed text is written back to the current group on LostFocus. When the dialog closes, the
 * event reports the group last shown. Handlers must be attached before
 * InitializeSportGroupSetting, since it blocks in ShowDialog.
 */
using DradeZa.Validator.Signation.Forms;
using DradeZa.Validator.Signation.Model;
using System;
using System.Collections.Generic;

namespace DradeZa.Validator.Signation.ViewModel
{
    public class SportGroupSettingViewModel
    {
        private readonly List<SportGroupSetting> _sportGroupSettings;
        private SportGroupSetting _currentSportGroupSetting;
        private SportGroupSettingView _groupSettingView;

        public event Action<SportGroupSetting> ClosedSportGroupSettingView;

        private void OnClosedSportGroupSetting(SportGroupSetting currentgroup)
        {
            ClosedSportGroupSettingView?.Invoke(currentgroup);
        }


        public SportGroupSettingViewModel(List<SportGroupSetting> currentsportgroups)
        {
            _sportGroupSettings = currentsportgroups;
        }

        public void InitializeSportGroupSetting(SportGroupSetting currentsetting)
        {
            _groupSettingView = new SportGroupSettingView();
            _groupSettingView.PrevSportButton.Click += OnNavPreviousSport;
            _groupSettingView.NextSportButton.Click += OnNavNextSport;
            _groupSettingView.NewSportButton.Click += OnNewSport;
            _groupSettingView.RemoveSportButton.Click += OnRemoveSport;
            _groupSettingView.Closed += (sender, args) =>
            {
                OnClosedSportGroupSetting(_currentSportGroupSetting);
            };
            _groupSettingView.SportProjectName.LostFocus += OnWriteValueGroupName;
            _groupSettingView.SportProjectFilePath.LostFocus += OnWriteGroupFilePath;
            OnUpdateCurrentSport(currentsetting);
            _groupSettingView.ShowDialog();
        }

        private void OnNavPreviousSport(object sender, EventArgs e)
        {
            // Uses InternalIndex as the list position; at index 0 the same group comes back.
            OnUpdateCurrentSport(_sportGroupSettings.GetPreviousElementFromProject(_currentSportGroupSetting));
        }

        private void OnNavNextSport(object sender, EventArgs e)
        {
            // At the last position the same group comes back.
            OnUpdateCurrentSport(_sportGroupSettings.GetNextElementFromSettings(_currentSportGroupSetting));
        }

        private void OnNewSport(object sender, EventArgs e)
        {
            // Appends a group whose index is one above the current maximum, with an empty name and
            // path.
            OnUpdateCurrentSport(_sportGroupSettings.AddElementToSettings());
        }

        private void OnRemoveSport(object sender, EventArgs e)
        {
            // The remaining groups are renumbered from 0, and the one now at the removed index is
            // shown, or else the last one. Removing the only group returns a new group that is not
            // added to the list.
            OnUpdateCurrentSport(_sportGroupSettings.RemoveElementFromSettings(_currentSportGroupSetting));
        }

        private void OnWriteValueGroupName(object sender, EventArgs e)
        {
            _currentSportGroupSetting.Name = _groupSettingView.SportProjectName.Text;
        }

        private void OnWriteGroupFilePath(object sender, EventArgs e)
        {
            _currentSportGroupSetting.FileFolderPath = _groupSettingView.SportProjectFilePath.Text;
        }


        private void OnUpdateCurrentSport(SportGroupSetting currentsetting)
        {
            // Set first so the LostFocus handlers write to the group now on screen.
            _currentSportGroupSetting = currentsetting;
            _groupSettingView.SportProjectName.Text = currentsetting.Name;
            _groupSettingView.SportProjectFilePath.Text = currentsetting.FileFolderPath;
        }
    }

}
