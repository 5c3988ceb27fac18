/*
 * Lays out a fixed dialog with three text boxes and four buttons, and exposes each control through
 * a read-only property. The form handles no events itself. Tab order runs from name to folder to
 * pattern, then through the buttons from left to right.
 */
using System.Windows.Forms;

namespace DradeZa.Validator.Signation.Forms
{
    /// <summary>
    /// Editor for one sport at a time (name, format file folder and ignore pattern), with
    /// navigation through the list. SportSettingViewModel wires every control.
    /// </summary>
    public class SportSettingView : Form
    {
        private Label lbl_Project;
        private TextBox tb_Project;
        private Label lbl_MainPath;
        private TextBox tb_MainPath;
        private Label lbl_RegExp;
        private TextBox tb_RegExp;
        private Button btn_NavLeft;
        private Button btn_NavRight;
        private Button btn_New;
        private Button btn_Remove;

        public TextBox ProjectTextBox
        {
            get { return tb_Project; }
        }

        public TextBox MainPathTextBox
        {
            get { return tb_MainPath; }
        }

        /// <summary>
        /// Holds the pattern as raw text; nothing in this form checks that it is a valid regular
        /// expression.
        /// </summary>
        public TextBox RegExpTextBox
        {
            get { return tb_RegExp; }
        }

        /// <summary>
        /// The navigation, New and Remove buttons carry no DialogResult, so none of them closes the
        /// form by itself.
        /// </summary>
        public Button NavLeftButton
        {
            get { return btn_NavLeft; }
        }

        public Button NavRightButton
        {
            get { return btn_NavRight; }
        }

        public Button NewButton
        {
            get { return btn_New; }
        }

        public Button RemoveButton
        {
            get { return btn_Remove; }
        }

        public SportSettingView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbl_Project = new Label { Text = "Sport:", Location = new System.Drawing.Point(16, 20), AutoSize = true };
            this.tb_Project = new TextBox { Name = "tb_Project", Location = new System.Drawing.Point(127, 17), Size = new System.Drawing.Size(420, 26), TabIndex = 0 };
            this.lbl_MainPath = new Label { Text = "Folder:", Location = new System.Drawing.Point(16, 56), AutoSize = true };
            this.tb_MainPath = new TextBox { Name = "tb_MainPath", Location = new System.Drawing.Point(127, 53), Size = new System.Drawing.Size(420, 26), TabIndex = 1 };
            this.lbl_RegExp = new Label { Text = "Ignore (RegExp):", Location = new System.Drawing.Point(16, 92), AutoSize = true };
            this.tb_RegExp = new TextBox { Name = "tb_RegExp", Location = new System.Drawing.Point(127, 89), Size = new System.Drawing.Size(420, 26), TabIndex = 2 };
            this.btn_NavLeft = new Button { Name = "btn_NavLeft", Text = "<", Location = new System.Drawing.Point(16, 131), Size = new System.Drawing.Size(60, 30), TabIndex = 3 };
            this.btn_NavRight = new Button { Name = "btn_NavRight", Text = ">", Location = new System.Drawing.Point(84, 131), Size = new System.Drawing.Size(60, 30), TabIndex = 4 };
            this.btn_New = new Button { Name = "btn_New", Text = "New", Location = new System.Drawing.Point(339, 131), Size = new System.Drawing.Size(100, 30), TabIndex = 5 };
            this.btn_Remove = new Button { Name = "btn_Remove", Text = "Remove", Location = new System.Drawing.Point(447, 131), Size = new System.Drawing.Size(100, 30), TabIndex = 6 };
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(567, 177);
            this.Controls.AddRange(new Control[] { lbl_Project, tb_Project, lbl_MainPath, tb_MainPath, lbl_RegExp, tb_RegExp, btn_NavLeft, btn_NavRight, btn_New, btn_Remove });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SportSettingView";
            this.Text = "Sports";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
