using System.Drawing;
using System.Windows.Forms;

namespace ConfiguratorLpg
{
    /// <summary>
    /// Окно с текстом подсказки и кнопкой OK.
    /// </summary>
    public class FrmInfo : Form
    {
        private Label labText;
        private Button btnOk;

        public FrmInfo(string text)
        {
            InitializeComponent();

            labText.Text = text;
        }

        private void InitializeComponent()
        {
            this.labText = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // labText
            // 
            this.labText.Location = new Point(12, 12);
            this.labText.Name = "labText";
            this.labText.Size = new Size(456, 236);
            this.labText.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(393, 256);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // FrmInfo
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(480, 293);
            this.Controls.Add(this.labText);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Информация";
            this.ResumeLayout(false);
        }
    }
}
