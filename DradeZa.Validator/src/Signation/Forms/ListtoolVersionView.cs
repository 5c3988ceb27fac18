/*
 * Fixed-size dialog with one text box and an OK button. The button closes the dialog with
 * DialogResult.OK and is also pressed by Enter through AcceptButton.
 */
using System.Windows.Forms;

namespace DradeZa.Validator.Signation.Forms
{
    /// <summary>
    /// Modal prompt for the listtool version written into Sign.cp. The caller reads the text box
    /// after ShowDialog, whichever way the dialog was closed.
    /// </summary>
    public class ListtoolVersionView : Form
    {
        private Label lbl_Listtool;
        private TextBox tb_Listtool;
        private Button btn_Ok;

        /// <summary>
        /// Exposes the control itself, so the caller reads its Text.
        /// </summary>
        public TextBox Listtooltextbox
        {
            get { return tb_Listtool; }
        }

        public ListtoolVersionView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbl_Listtool = new Label { Text = "Listtool Version:", Location = new System.Drawing.Point(16, 20), AutoSize = true };
            this.tb_Listtool = new TextBox { Name = "tb_Listtool", Location = new System.Drawing.Point(127, 17), Size = new System.Drawing.Size(200, 26), TabIndex = 0 };
            this.btn_Ok = new Button { Name = "btn_Ok", Text = "OK", Location = new System.Drawing.Point(227, 53), Size = new System.Drawing.Size(100, 30), TabIndex = 1, DialogResult = DialogResult.OK };
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(347, 99);
            this.Controls.AddRange(new Control[] { lbl_Listtool, tb_Listtool, btn_Ok });
            this.AcceptButton = this.btn_Ok;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ListtoolVersionView";
            this.Text = "Listtool Version";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
