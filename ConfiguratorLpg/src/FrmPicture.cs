/*
 * Shows the image of a given PictureBox in a separate window, scaled to fit while keeping
 * proportions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfiguratorLpg
{
    /// <summary>
    /// Окно с увеличенным изображением.
    /// </summary>
    public class FrmPicture : Form
    {
        private PictureBox pbxPicture;

        /// <param name="pictureBox">Элемент, изображение которого нужно показать</param>
        public FrmPicture(PictureBox pictureBox)
        {
            // Creates pbxPicture, so it must precede the Image assignment.
            InitializeComponent();

            pbxPicture.Image = pictureBox.Image;
        }

        private void InitializeComponent()
        {
            this.pbxPicture = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxPicture
            // 
            this.pbxPicture.Dock = DockStyle.Fill;
            this.pbxPicture.Name = "pbxPicture";
            this.pbxPicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbxPicture.TabIndex = 0;
            this.pbxPicture.TabStop = false;
            // 
            // FrmPicture
            // 
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.pbxPicture);
            this.MinimizeBox = false;
            this.Name = "FrmPicture";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Изображение";
            ((System.ComponentModel.ISupportInitialize)(this.pbxPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
