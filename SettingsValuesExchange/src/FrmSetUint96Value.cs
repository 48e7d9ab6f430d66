/*
 * A dialog form that reads one unsigned 96-bit value from a text box and returns it as a
 * BigInteger in Tag. The constructor takes the display format from the setting, shows or blanks
 * the "0x" label, attaches a hex or decimal key filter and fills the starting text. Apply parses
 * the text exactly as ValueForSet does and also rejects negatives and values of 2^96 or more.
 * ValueForSet therefore only runs on checked text.
 */
using ConfiguratorXmlData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Numerics;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Dialog for a 96-bit setting, entered as text in the setting's display format (hex, or
    /// decimal for any other). On OK the BigInteger is in Tag.
    /// </summary>
    public class FrmSetUint96Value : Form
    {
        /// <summary>
        /// Set once in the constructor. ValueForSet and Apply both branch on it, so the text is
        /// parsed the same way in both.
        /// </summary>
        private ValueDisplayFormat _valueDisplayFormat;
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private Label labHelpMessage;
        private TextBox tbxValue;
        private Label lab0x;

        /// <summary>
        /// A leading zero keeps hex text positive, so "FF…" with the top bit set is not read as
        /// negative. Throws on text that does not parse, so read it only after the check in Apply.
        /// </summary>
        public object ValueForSet
        {
            get
            {
                if (_valueDisplayFormat == ValueDisplayFormat.Hex)
                    return BigInteger.Parse("0" + tbxValue.Text, NumberStyles.AllowHexSpecifier);
                return BigInteger.Parse(tbxValue.Text);
            }
        }

        private IContainer components = null;

        #region Конструкторы

        /// <summary>
        /// Expects a Uint96Setting (an IntSetting); otherwise the cast throws.
        /// </summary>
        public FrmSetUint96Value(Setting setting)
        {
            InitializeComponent();

            Text = "Присвоение значения настройки";
            labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
            _valueDisplayFormat = ((IntSetting)setting).ValueDisplayFormat;

            if (_valueDisplayFormat == ValueDisplayFormat.Hex)
            {
                lab0x.Text = "0x";
                // 96 bits are 24 hex digits.
                tbxValue.KeyPress += (sender, args) => TextBoxInputCheck.CheckHexInput(sender as TextBox, args, 24);
            }
            else
            {
                lab0x.Text = string.Empty;
                tbxValue.KeyPress += (sender, args) => TextBoxInputCheck.CheckInput(sender as TextBox, args, InputValueType.UnsignedInt);
            }

            if (setting.HasCurrentValue)
            {
                string strValue = setting.StringCurrentValue;
                // Hex mode keeps only the characters after the first two, e.g. "0x1F" fills the
                // box with "1F".
                tbxValue.Text = _valueDisplayFormat == ValueDisplayFormat.Hex ? strValue.Substring(2) : strValue; // убираем "0x" для Hex
            }
            else
            {
                tbxValue.Text = "0";
            }
            tbxValue.Select();
        }
        #endregion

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
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Text that does not parse, or a value over 96 bits, shows a message and keeps the dialog
        /// open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            BigInteger value;
            // In hex mode an empty box becomes "0" and passes as zero; in decimal mode it fails.
            // The decimal parse uses the current culture and allows a leading sign, hence the Sign
            // check below.
            bool parsed = _valueDisplayFormat == ValueDisplayFormat.Hex
                ? BigInteger.TryParse("0" + tbxValue.Text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value)
                : BigInteger.TryParse(tbxValue.Text, out value);
            // 2^96 is one past the largest accepted value, so 24 hex F digits pass, while "1"
            // followed by 24 zeros in hex fails.
            if (!parsed || value.Sign < 0 || value >= BigInteger.One << 96)
            {
                MessageBox.Show("Недопустимое значение.");
                return;
            }
            // Tag holds the value as a boxed BigInteger.
            Tag = ValueForSet;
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

        /// <summary>
        /// lab0x sits at x = 94, just left of tbxValue at 115. In decimal mode its text is blanked
        /// rather than the label hidden.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            btnApply = new Button();
            btnCancel = new Button();
            labHelpMessage = new Label();
            tbxValue = new TextBox();
            lab0x = new Label();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new Point(12, 56);
            label1.Name = "label1";
            label1.Size = new Size(76, 16);
            label1.TabIndex = 0;
            label1.Text = "Значение:";
            // btnApply
            btnApply.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnApply.Location = new Point(192, 81);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(119, 36);
            btnApply.TabIndex = 2;
            btnApply.Text = "Применить";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new EventHandler(btnApply_Click);
            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnCancel.Location = new Point(317, 81);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(119, 36);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Отмена";
            btnCancel.UseVisualStyleBackColor = true;
            // labHelpMessage
            labHelpMessage.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            labHelpMessage.ForeColor = SystemColors.HotTrack;
            labHelpMessage.Location = new Point(12, 9);
            labHelpMessage.Name = "labHelpMessage";
            labHelpMessage.Size = new Size(424, 41);
            labHelpMessage.TabIndex = 4;
            labHelpMessage.Text = "label2";
            labHelpMessage.TextAlign = ContentAlignment.MiddleCenter;
            // tbxValue
            tbxValue.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            tbxValue.Location = new Point(115, 53);
            tbxValue.Name = "tbxValue";
            tbxValue.Size = new Size(322, 22);
            tbxValue.TabIndex = 1;
            // lab0x
            lab0x.AutoSize = true;
            lab0x.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            lab0x.Location = new Point(94, 56);
            lab0x.Name = "lab0x";
            lab0x.Size = new Size(21, 16);
            lab0x.TabIndex = 0;
            lab0x.Text = "0x";
            // FrmSetUint96Value
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(449, 123);
            Controls.Add(tbxValue);
            Controls.Add(lab0x);
            Controls.Add(labHelpMessage);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmSetUint96Value";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
