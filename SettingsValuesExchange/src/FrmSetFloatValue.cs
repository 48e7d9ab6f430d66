/*
 * A dialog form that reads one float from a text box and hands it back through Tag. Both
 * constructors set the title and prompt, then call TuneForm, which attaches the key filter and
 * fills the starting text. Apply parses the text the same way ValueForSet does, so ValueForSet
 * only runs on text already known to parse. On success Apply sets DialogResult.OK and closes the
 * form. Escape cancels and Return presses Apply, both through ProcessCmdKey.
 */
using ConfiguratorXmlData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Dialog for one float setting or a group of them. On OK the float is in Tag.
    /// </summary>
    public class FrmSetFloatValue : Form
    {
        /// <summary>
        /// Set only by the single-setting constructor. The group constructor leaves it false, so a
        /// group always starts from the current value.
        /// </summary>
        private bool _setRealValue;
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private Label labHelpMessage;
        private TextBox tbxValue;

        /// <summary>
        /// The key filter lets both ',' and '.' through as the separator, so either is read as the
        /// decimal point: "1,5" and "1.5" both give 1.5. Throws on text that does not parse, so
        /// read it only after the check in Apply.
        /// </summary>
        public object ValueForSet
        {
            get { return float.Parse(tbxValue.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture); }
        }

        private IContainer components = null;

        #region Конструкторы

        /// <summary>
        /// With setRealValue, the prompt says "real" and the box starts with RealValue or "0".
        /// </summary>
        public FrmSetFloatValue(Setting setting, bool setRealValue)
        {
            InitializeComponent();

            // Has to be set before TuneForm runs, since TuneForm reads it to choose RealValue or
            // the current value as the starting text.
            _setRealValue = setRealValue;
            Text = _setRealValue ? "Установка реального значения" : "Присвоение значения настройки";
            string realWord = _setRealValue ? "реальное" : string.Empty;

            labHelpMessage.Text = string.Format("Задать {0} значение для настройки \"{1}\": {2}", realWord, setting.Name, setting.Description);
            TuneForm(setting);
        }

        /// <summary>
        /// The initial text comes from the first setting.
        /// </summary>
        public FrmSetFloatValue(List<Setting> lstSettings)
        {
            InitializeComponent();

            Text = "Присвоение значений для группы настроек";
            labHelpMessage.Text = string.Format("Задать значение для группы настроек в количестве {0} штук", lstSettings.Count);
            // An empty list makes this index throw before the form is shown.
            TuneForm(lstSettings[0]);
        }

        private void TuneForm(Setting setting)
        {
            tbxValue.KeyPress += (sender, args) => TextBoxInputCheck.CheckInput(sender as TextBox, args, InputValueType.Float);

            // RealValue.ToString() uses the current culture, so it may write a comma; Apply swaps
            // it for a dot, e.g. "1,5" reads back as 1.5.
            if (_setRealValue)
                tbxValue.Text = setting.HasRealValue ? setting.RealValue.ToString() : "0";
            else
                tbxValue.Text = setting.HasCurrentValue ? setting.StringCurrentValue : "0";
            tbxValue.Select();
        }
        #endregion

        /// <summary>
        /// Return goes through btnApply's Click, so bad text still only shows the message and the
        /// form stays open.
        /// </summary>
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
        /// A failed check shows a message and returns before Tag or DialogResult is set.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            float value;
            // Comma becomes dot and the invariant culture is used, matching ValueForSet: "2,25"
            // becomes "2.25" and parses to 2.25f, while an empty box fails here.
            if (!float.TryParse(tbxValue.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                MessageBox.Show("Недопустимое значение.");
                return;
            }
            // Tag holds the value as a boxed float.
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
        /// Cancel needs no handler: btnCancel.DialogResult and CancelButton close the form with
        /// Cancel. The constructors replace the title "1" and the prompt "label2".
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            btnApply = new Button();
            btnCancel = new Button();
            labHelpMessage = new Label();
            tbxValue = new TextBox();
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
            // FrmSetFloatValue
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(449, 123);
            Controls.Add(tbxValue);
            Controls.Add(labHelpMessage);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmSetFloatValue";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
