/*
 * Lays out a fixed dialog with two text boxes and four buttons, and exposes each control through a
 * read-only property. The form handles no events itself, so all of its behaviour comes from
 * whoever subscribes to the exposed controls.
 */
using System.Windows.Forms;

namespace DradeZa.Validator.Signation.Forms
{
    /// <summary>
    /// Editor for one sport group at a time (name and sports file), with navigation through the
    /// list. SportGroupSettingViewModel wires every control.
    /// </summary>
    public class SportGroupSettingView : Form
    {
        private Label lbl_Name;
        private TextBox tb_SportProjectName;
        private Label lbl_FilePath;
        private TextBox tb_SportProjectFilePath;
        private Button btn_Prev;
        private Button btn_Next;
        private Button btn_New;
        private Button btn_Remove;

        public TextBox SportProjectName
        {
            get { return tb_SportProjectName; }
        }

        public TextBox SportProjectFilePath
        {
            get { return tb_SportProjectFilePath; }
        }

        /// <summary>
        /// These buttons have no DialogResult, so clicking one never closes the form; only
        /// subscribed handlers act on it.
        /// </summary>
        public Button PrevSportButton
        {
            get { return btn_Prev; }
        }

        public Button NextSportButton
        {
            get { return btn_Next; }
        }

        public Button NewSportButton
        {
            get { return btn_New; }
        }

        public Button RemoveSportButton
        {
            get { return btn_Remove; }
        }

        /// <summary>
        /// Controls exist only after InitializeComponent, so the properties return null if read
        /// before construction finishes.
        /// </summary>
        public SportGroupSettingView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbl_Name = new Label { Text = "Sport group:", Location = new System.Drawing.Point(16, 20), AutoSize = true };
            this.tb_SportProjectName = new TextBox { Name = "tb_SportProjectName", Location = new System.Drawing.Point(127, 17), Size = new System.Drawing.Size(420, 26), TabIndex = 0 };
            this.lbl_FilePath = new Label { Text = "Sports file:", Location = new System.Drawing.Point(16, 56), AutoSize = true };
            this.tb_SportProjectFilePath = new TextBox { Name = "tb_SportProjectFilePath", Location = new System.Drawing.Point(127, 53), Size = new System.Drawing.Size(420, 26), TabIndex = 1 };
            this.btn_Prev = new Button { Name = "btn_Prev", Text = "<", Location = new System.Drawing.Point(16, 95), Size = new System.Drawing.Size(60, 30), TabIndex = 2 };
            this.btn_Next = new Button { Name = "btn_Next", Text = ">", Location = new System.Drawing.Point(84, 95), Size = new System.Drawing.Size(60, 30), TabIndex = 3 };
            this.btn_New = new Button { Name = "btn_New", Text = "New", Location = new System.Drawing.Point(339, 95), Size = new System.Drawing.Size(100, 30), TabIndex = 4 };
            this.btn_Remove = new Button { Name = "btn_Remove", Text = "Remove", Location = new System.Drawing.Point(447, 95), Size = new System.Drawing.Size(100, 30), TabIndex = 5 };
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(567, 141);
            this.Controls.AddRange(new Control[] { lbl_Name, tb_SportProjectName, lbl_FilePath, tb_SportProjectFilePath, btn_Prev, btn_Next, btn_New, btn_Remove });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SportGroupSettingView";
            this.Text = "Sport groups";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
