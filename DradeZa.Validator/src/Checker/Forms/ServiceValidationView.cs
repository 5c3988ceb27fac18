/*
 * Defines a Windows Forms window where the user enters a main folder path and a Listtool version,
 * opts into checksum validation and starts a file check. The window does not run the check itself:
 * other code reaches the controls through read-only properties, handles the Check files click, and
 * writes progress and results back. InitializeComponent builds and places every control, and the
 * constructor then wires the folder browse button. The Close button closes the form, and
 * ShowErrorMessageBox lets the outside code report failures.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace DradeZa.Validator.Checker.Forms
{
    public class ServiceValidationView : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox tb_formatfilespath;
        private Button btn_FolderBrowserDialog;
        private Button btn_StartCheckFormatFiles;
        private ProgressBar pB_StateCheckProgress;
        private CheckBox cb_ValidateChecksum;
        private Button CloseApp_BTN;
        private RichTextBox rtb_ResultsInfo;
        private TextBox tb_ListtoolVersion;
        private Label lbl_ListtoolVersion;


        /// <summary>
        /// These getters expose the controls so another class can read the inputs and report
        /// progress and results.
        /// </summary>
        public TextBox MainFolderPathService
        {
            get
            {
                return tb_formatfilespath;
            }
        }

        public Button StartVerificationFormatFilesButton
        {
            get
            {
                return btn_StartCheckFormatFiles;
            }
        }

        public ProgressBar StateofCheckProgressbar
        {
            get
            {
                return pB_StateCheckProgress;
            }
        }
        public RichTextBox ResultsOftheCheckFiles
        {
            get
            {
                return rtb_ResultsInfo;
            }
        }

        public CheckBox ValidateChecksum
        {
            get
            {
                return cb_ValidateChecksum;
            }
        }

        public Button CloseApp
        {
            get 
            {
                return CloseApp_BTN;
            }
        }

        public TextBox ListtoolVersionTextbox
        {
            get
            {
                return tb_ListtoolVersion;
            }
        }

        /// <summary>
        /// InitializeComponent has to run first, because every control field is null until it
        /// creates it, and the handler subscription below would then throw.
        /// </summary>
        public ServiceValidationView()
        {
            InitializeComponent();
            // The "..." browse button opens the folder dialog. The Check files button gets no
            // handler here; the check is started by whoever subscribes through
            // StartVerificationFormatFilesButton.
            btn_FolderBrowserDialog.Click += this.BtnStartCheckFormatFilesOnClick;
            // Set after InitializeComponent so the user cannot edit the results box, while code
            // can still write its text.
            rtb_ResultsInfo.ReadOnly = true;

        }

        private void BtnStartCheckFormatFilesOnClick(object sender, EventArgs eventArgs)
        {
            var dialog = new FolderBrowserDialog();
            // ShowDialog is modal, so it blocks this handler until the user confirms or cancels.
            DialogResult result = dialog.ShowDialog();

            var dialogIsOk = result == DialogResult.OK;
            // On Cancel the previously entered path is kept.
            if (dialogIsOk)
            {
                tb_formatfilespath.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Shows a box with only the message text and an OK button, with no caption or icon, and
        /// blocks the caller until it is dismissed.
        /// </summary>
        public void ShowErrorMessageBox(string errormsg)
        {
            MessageBox.Show(errormsg);
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing here assigns components, so it stays null and only the null check keeps this
            // from throwing.
            if (disposing && components != null)
                components.Dispose();
            // The base Form disposes its window handle and the controls held in Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// All layout happens between SuspendLayout and ResumeLayout, so the controls are placed in
        /// one pass instead of relayouting after each property. The form icon comes from the form's
        /// resource file under the key "$this.Icon".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ServiceValidationView));
            this.label1 = new System.Windows.Forms.Label();
            this.tb_formatfilespath = new System.Windows.Forms.TextBox();
            this.btn_FolderBrowserDialog = new System.Windows.Forms.Button();
            this.btn_StartCheckFormatFiles = new System.Windows.Forms.Button();
            this.pB_StateCheckProgress = new System.Windows.Forms.ProgressBar();
            this.cb_ValidateChecksum = new System.Windows.Forms.CheckBox();
            this.CloseApp_BTN = new System.Windows.Forms.Button();
            this.rtb_ResultsInfo = new System.Windows.Forms.RichTextBox();
            this.tb_ListtoolVersion = new System.Windows.Forms.TextBox();
            this.lbl_ListtoolVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(44, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mainfolder:";
            this.tb_formatfilespath.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_formatfilespath.Location = new System.Drawing.Point(127, 17);
            this.tb_formatfilespath.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tb_formatfilespath.Name = "tb_formatfilespath";
            this.tb_formatfilespath.Size = new System.Drawing.Size(425, 26);
            this.tb_formatfilespath.TabIndex = 1;
            this.btn_FolderBrowserDialog.Location = new System.Drawing.Point(560, 13);
            this.btn_FolderBrowserDialog.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btn_FolderBrowserDialog.Name = "btn_FolderBrowserDialog";
            this.btn_FolderBrowserDialog.Size = new System.Drawing.Size(39, 35);
            this.btn_FolderBrowserDialog.TabIndex = 2;
            this.btn_FolderBrowserDialog.Text = "...";
            this.btn_FolderBrowserDialog.UseVisualStyleBackColor = true;
            this.btn_StartCheckFormatFiles.Font = new System.Drawing.Font("Arial Narrow", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_StartCheckFormatFiles.Location = new System.Drawing.Point(16, 119);
            this.btn_StartCheckFormatFiles.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btn_StartCheckFormatFiles.Name = "btn_StartCheckFormatFiles";
            this.btn_StartCheckFormatFiles.Size = new System.Drawing.Size(583, 43);
            this.btn_StartCheckFormatFiles.TabIndex = 3;
            this.btn_StartCheckFormatFiles.Text = "Check files";
            this.btn_StartCheckFormatFiles.UseVisualStyleBackColor = true;
            this.pB_StateCheckProgress.BackColor = System.Drawing.Color.White;
            this.pB_StateCheckProgress.ForeColor = System.Drawing.Color.DodgerBlue;
            this.pB_StateCheckProgress.Location = new System.Drawing.Point(16, 172);
            this.pB_StateCheckProgress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pB_StateCheckProgress.Name = "pB_StateCheckProgress";
            this.pB_StateCheckProgress.Size = new System.Drawing.Size(583, 35);
            this.pB_StateCheckProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pB_StateCheckProgress.TabIndex = 4;
            // cb_ValidateChecksum
            this.cb_ValidateChecksum.AutoSize = true;
            this.cb_ValidateChecksum.Location = new System.Drawing.Point(100, 87);
            this.cb_ValidateChecksum.Name = "cb_ValidateChecksum";
            this.cb_ValidateChecksum.Size = new System.Drawing.Size(143, 24);
            this.cb_ValidateChecksum.TabIndex = 6;
            this.cb_ValidateChecksum.Text = "Validate Checksum";
            this.cb_ValidateChecksum.UseVisualStyleBackColor = true;
            this.CloseApp_BTN.Location = new System.Drawing.Point(459, 354);
            this.CloseApp_BTN.Name = "CloseApp_BTN";
            this.CloseApp_BTN.Size = new System.Drawing.Size(140, 31);
            this.CloseApp_BTN.TabIndex = 7;
            this.CloseApp_BTN.Text = "Close";
            this.CloseApp_BTN.UseVisualStyleBackColor = true;
            this.CloseApp_BTN.Click += new System.EventHandler(this.OnCloseButtonClick);
            this.rtb_ResultsInfo.Location = new System.Drawing.Point(16, 215);
            this.rtb_ResultsInfo.Name = "rtb_ResultsInfo";
            this.rtb_ResultsInfo.Size = new System.Drawing.Size(583, 128);
            this.rtb_ResultsInfo.TabIndex = 10;
            this.rtb_ResultsInfo.Text = "";
            this.tb_ListtoolVersion.Location = new System.Drawing.Point(127, 52);
            this.tb_ListtoolVersion.Name = "tb_ListtoolVersion";
            this.tb_ListtoolVersion.Size = new System.Drawing.Size(143, 26);
            this.tb_ListtoolVersion.TabIndex = 11;
            this.lbl_ListtoolVersion.AutoSize = true;
            this.lbl_ListtoolVersion.Location = new System.Drawing.Point(16, 55);
            this.lbl_ListtoolVersion.Name = "lbl_ListtoolVersion";
            this.lbl_ListtoolVersion.Size = new System.Drawing.Size(105, 20);
            this.lbl_ListtoolVersion.TabIndex = 12;
            this.lbl_ListtoolVersion.Text = "Listtool Version:";
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(619, 394);
            this.Controls.Add(this.lbl_ListtoolVersion);
            this.Controls.Add(this.tb_ListtoolVersion);
            this.Controls.Add(this.rtb_ResultsInfo);
            this.Controls.Add(this.CloseApp_BTN);
            this.Controls.Add(this.cb_ValidateChecksum);
            this.Controls.Add(this.pB_StateCheckProgress);
            this.Controls.Add(this.btn_StartCheckFormatFiles);
            this.Controls.Add(this.btn_FolderBrowserDialog);
            this.Controls.Add(this.tb_formatfilespath);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ServiceValidationView";
            this.Text = "ServiceValidation";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
