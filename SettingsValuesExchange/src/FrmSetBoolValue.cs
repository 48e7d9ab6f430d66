/*
 * Asks for one true/false value, either for a single setting (its current or its real value) or
 * for a group of settings, and returns it as a bool. Each constructor sets the caption and prompt
 * and then calls TuneForm, which sets the drop-down's starting choice from the setting's value.
 * Apply, or the Return key, stores ValueForSet in Tag and closes with OK. Escape or Cancel closes
 * with Cancel.
 */
using ConfiguratorXmlData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Dialog for one bool setting or a group of them: a choice of "Ложь" / "Истина". On OK the
    /// bool is in Tag.
    /// </summary>
    public class FrmSetBoolValue : Form
    {
        /// <summary>
        /// TuneForm reads this to choose between RealValue and CurrentValue, so it must be set
        /// before TuneForm runs; the group constructor leaves it false.
        /// </summary>
        private bool _setRealValue;
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private Label labHelpMessage;
        private ComboBox cbxValue;

        /// <summary>
        /// Item 1 of the list is "Истина".
        /// </summary>
        public object ValueForSet
        {
            // Gives a boxed bool; index 0, or no selection (-1), reads as false.
            get { return cbxValue.SelectedIndex == 1; }
        }

        private IContainer components = null;

        #region Конструкторы

        /// <summary>
        /// With setRealValue, the prompt says "real" and the choice starts at RealValue.
        /// </summary>
        public FrmSetBoolValue(Setting setting, bool setRealValue)
        {
            InitializeComponent();

            _setRealValue = setRealValue;
            Text = _setRealValue ? "Установка реального значения" : "Присвоение значения настройки";
            // Fills the {0} slot of the prompt; it is empty when the current value is being set.
            string realWord = _setRealValue ? "реальное" : string.Empty;

            labHelpMessage.Text = string.Format("Задать {0} значение для настройки \"{1}\": {2}", realWord, setting.Name, setting.Description);
            TuneForm(setting);
        }

        /// <summary>
        /// The initial choice comes from the first setting.
        /// </summary>
        public FrmSetBoolValue(List<Setting> lstSettings)
        {
            InitializeComponent();

            Text = "Присвоение значений для группы настроек";
            labHelpMessage.Text = string.Format("Задать значение для группы настроек в количестве {0} штук", lstSettings.Count);
            // An empty list makes the [0] index throw before the form is shown.
            TuneForm(lstSettings[0]);
        }

        private void TuneForm(Setting setting)
        {
            // Convert.ToBoolean accepts a bool, a number (nonzero means true) or the text
            // "True"/"False".
            object value = _setRealValue ? setting.RealValue : setting.CurrentValue;
            // No value starts the choice at "Ложь".
            cbxValue.SelectedIndex = value != null && Convert.ToBoolean(value) ? 1 : 0;
            // Puts keyboard focus on the drop-down, so arrow keys change the value at once.
            ActiveControl = cbxValue;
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
        /// The list allows only its two items, so there is nothing to check.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Tag is written before Close, so the caller can read it once ShowDialog returns OK.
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

        private void InitializeComponent()
        {
            label1 = new Label();
            btnApply = new Button();
            btnCancel = new Button();
            labHelpMessage = new Label();
            cbxValue = new ComboBox();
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
            // cbxValue
            cbxValue.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxValue.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            cbxValue.Items.AddRange(new object[] { "Ложь", "Истина" });
            cbxValue.Location = new Point(115, 53);
            cbxValue.Name = "cbxValue";
            cbxValue.Size = new Size(322, 24);
            cbxValue.TabIndex = 1;
            // FrmSetBoolValue
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(449, 123);
            Controls.Add(cbxValue);
            Controls.Add(labHelpMessage);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmSetBoolValue";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
