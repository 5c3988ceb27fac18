/*
 * Builds a fixed-size signing dialog with two drop-down lists, each beside a "..." button, plus a
 * checkbox, a sign button, a progress bar and an issue count. Read-only properties hand these
 * controls to outside code, which attaches their handlers and updates their values. Only the close
 * button is handled here.
 */
using System;
using System.Windows.Forms;

namespace DradeZa.Validator.Signation.Forms
{
    /// <summary>
    /// Admin window of the signation: chooses sport group and sport, opens their editors and
    /// starts the signing. SignationViewModel wires every control.
    /// </summary>
    public class AdminSignationView : Form
    {
        private Label lbl_SportGroup;
        private ComboBox cb_SportGroup;
        private Button btn_SportGroupSetting;
        private Label lbl_Sport;
        private ComboBox cb_Sport;
        private Button btn_SportSetting;
        private CheckBox cb_SignAllProjects;
        private Button btn_StartSigning;
        private ProgressBar pB_StateSigningProgress;
        private Label lbl_Errors;
        private Label lbl_ErrorCount;
        public Button CloseApp_BTN;

        public ComboBox SportGroupSettingCombox
        {
            get { return cb_SportGroup; }
        }

        public Button SportGroupSettingButton
        {
            get { return btn_SportGroupSetting; }
        }

        public ComboBox SportSettingCombox
        {
            get { return cb_Sport; }
        }

        public Button SportSettingButton
        {
            get { return btn_SportSetting; }
        }

        public CheckBox SignAllProjects
        {
            get { return cb_SignAllProjects; }
        }

        public Button StartSigningOfFormatfilesButton
        {
            get { return btn_StartSigning; }
        }

        public ProgressBar StateOfSigningProcessProgressBar
        {
            get { return pB_StateSigningProgress; }
        }

        /// <summary>
        /// Returns lbl_ErrorCount, the value label that starts at "0", not the "Issues:" caption
        /// beside it.
        /// </summary>
        public Label Errorlabel
        {
            get { return lbl_ErrorCount; }
        }

        public AdminSignationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached to CloseApp_BTN.Click in InitializeComponent.
        /// </summary>
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Both combo boxes use DropDownList, so users can only pick listed items and cannot type
        /// text. Layout is suspended while all twelve controls are added, then applied once.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_SportGroup = new Label { Text = "Sport group:", Location = new System.Drawing.Point(16, 20), AutoSize = true };
            this.cb_SportGroup = new ComboBox { Name = "cb_SportGroup", Location = new System.Drawing.Point(127, 17), Size = new System.Drawing.Size(380, 26), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            this.btn_SportGroupSetting = new Button { Name = "btn_SportGroupSetting", Text = "...", Location = new System.Drawing.Point(515, 15), Size = new System.Drawing.Size(39, 28), TabIndex = 1 };
            this.lbl_Sport = new Label { Text = "Sport:", Location = new System.Drawing.Point(16, 56), AutoSize = true };
            this.cb_Sport = new ComboBox { Name = "cb_Sport", Location = new System.Drawing.Point(127, 53), Size = new System.Drawing.Size(380, 26), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 2 };
            this.btn_SportSetting = new Button { Name = "btn_SportSetting", Text = "...", Location = new System.Drawing.Point(515, 51), Size = new System.Drawing.Size(39, 28), TabIndex = 3 };
            this.cb_SignAllProjects = new CheckBox { Name = "cb_SignAllProjects", Text = "Sign all sports", Location = new System.Drawing.Point(127, 89), AutoSize = true, TabIndex = 4 };
            this.btn_StartSigning = new Button { Name = "btn_StartSigning", Text = "Sign files", Location = new System.Drawing.Point(16, 121), Size = new System.Drawing.Size(538, 40), TabIndex = 5 };
            this.pB_StateSigningProgress = new ProgressBar { Name = "pB_StateSigningProgress", Location = new System.Drawing.Point(16, 171), Size = new System.Drawing.Size(538, 30), Style = ProgressBarStyle.Continuous };
            this.lbl_Errors = new Label { Text = "Issues:", Location = new System.Drawing.Point(16, 215), AutoSize = true };
            this.lbl_ErrorCount = new Label { Name = "lbl_ErrorCount", Text = "0", Location = new System.Drawing.Point(127, 215), AutoSize = true };
            this.CloseApp_BTN = new Button { Name = "CloseApp_BTN", Text = "Close", Location = new System.Drawing.Point(414, 209), Size = new System.Drawing.Size(140, 31), TabIndex = 6 };
            this.CloseApp_BTN.Click += new System.EventHandler(this.OnCloseButtonClick);
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(574, 256);
            this.Controls.AddRange(new Control[] { lbl_SportGroup, cb_SportGroup, btn_SportGroupSetting, lbl_Sport, cb_Sport, btn_SportSetting, cb_SignAllProjects, btn_StartSigning, pB_StateSigningProgress, lbl_Errors, lbl_ErrorCount, CloseApp_BTN });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AdminSignationView";
            this.Text = "Signation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
