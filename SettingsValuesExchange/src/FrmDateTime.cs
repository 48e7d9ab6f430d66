/*
 * Shows a modal date picker: the constructor builds the controls, titles the window and starts the
 * picker at the current date. Apply, by click or by Enter, formats the picked date into DateString
 * and closes with OK. Escape or Cancel closes with Cancel and leaves DateString null, so callers
 * should read it only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Picks a date for FrmSetStringValue's "insert date" button. On OK the date is in DateString.
    /// </summary>
    public class FrmDateTime : Form
    {
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private DateTimePicker dtpDate;

        /// <summary>
        /// The date in the way FrmSetStringValue inserts the current date and time, without the
        /// time: invariant month abbreviation, e.g. "Mar 05 2024".
        /// </summary>
        public string DateString { get; private set; }

        private IContainer components = null;

        public FrmDateTime()
        {
            InitializeComponent();

            // Must come after InitializeComponent, which otherwise leaves the title "1".
            Text = "Выбор даты";
            dtpDate.Value = DateTime.Now;
            ActiveControl = dtpDate;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            if (keyData == Keys.Return)
            {
                btnApply.PerformClick();
            }
            // Keys handled above are still passed to the base, and its result is returned.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Only the date part is kept; the invariant culture keeps the month abbreviation in
            // English whatever the system locale.
            DateString = dtpDate.Value.ToString("MMM dd yyyy", CultureInfo.InvariantCulture);
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            btnApply = new Button();
            btnCancel = new Button();
            dtpDate = new DateTimePicker();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Size = new Size(44, 16);
            label1.TabIndex = 0;
            label1.Text = "Дата:";
            // btnApply
            btnApply.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnApply.Location = new Point(12, 45);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(119, 36);
            btnApply.TabIndex = 2;
            btnApply.Text = "Применить";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new EventHandler(btnApply_Click);
            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnCancel.Location = new Point(137, 45);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(119, 36);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Отмена";
            btnCancel.UseVisualStyleBackColor = true;
            // dtpDate
            dtpDate.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dtpDate.Format = DateTimePickerFormat.Short;
            dtpDate.Location = new Point(62, 12);
            dtpDate.Name = "dtpDate";
            dtpDate.Size = new Size(194, 22);
            dtpDate.TabIndex = 1;
            // FrmDateTime
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(268, 93);
            Controls.Add(dtpDate);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmDateTime";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
