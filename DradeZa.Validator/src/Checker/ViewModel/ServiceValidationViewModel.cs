using DradeZa.Validator.Checker.Forms;
using DradeZa.Validator.Model;
using DradeZa.Validator.Signation.Controller;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DradeZa.Validator.Checker.ViewModel
{
    /// <summary>
    /// Runs the check of ServiceValidationView: the "Check files" button checks the main folder
    /// against its Sign.cp files and lists the issues in the results box.
    /// </summary>
    public class ServiceValidationViewModel
    {
        private readonly ServiceValidationView _view;

        public ServiceValidationViewModel(ServiceValidationView view)
        {
            _view = view;
            _view.StartVerificationFormatFilesButton.Click += OnClickCheckFormatFiles;
        }

        private void OnClickCheckFormatFiles(object sender, EventArgs eventArgs)
        {
            // Issues are collected globally, so they are cleared to count only this run.
            ErrorHandler.CollectedIssues.Clear();
            _view.ResultsOftheCheckFiles.Clear();
            _view.StateofCheckProgressbar.Value = 0;

            var checker = new SigChecker();
            checker.ProgressChanged += (done, total) =>
            {
                _view.StateofCheckProgressbar.Maximum = total;
                _view.StateofCheckProgressbar.Value = done;
            };
            var files = checker.CheckFormatFiles(_view.MainFolderPathService.Text.Trim(), _view.ListtoolVersionTextbox.Text, _view.ValidateChecksum.Checked);

            var issues = ErrorHandler.CollectedIssues.Where(x => x.Level < 3).ToList();
            foreach (var issue in issues)
            {
                _view.ResultsOftheCheckFiles.AppendText(issue.Message + Environment.NewLine);
            }
            _view.ResultsOftheCheckFiles.AppendText(string.Format(CultureInfo.InvariantCulture, "{0} files checked, {1} issues", files.Count, issues.Count));
            _view.StateofCheckProgressbar.ForeColor = issues.Count > 0 ? Color.Red : Color.DodgerBlue;
        }
    }
}
