/*
 * Lets the user pick one value of an enum setting from a drop-down of its descriptions and returns
 * the matching possible value as a byte. The constructor fills the list from
 * LstOfValuesDescriptions and selects the current value's position in LstOfPossibleValues, so the
 * two lists must line up index by index. Apply checks that something is chosen, then stores
 * ValueForSet in Tag and closes with OK. Escape or Cancel closes with Cancel.
 */
using ConfiguratorXmlData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Dialog for an enum setting: a drop-down of its described values. On OK the chosen value is
    /// in Tag as a byte.
    /// </summary>
    public class FrmSetEnumValue : Form
    {
        /// <summary>
        /// Kept so that ValueForSet can map the chosen index back to a possible value.
        /// </summary>
        private EnumSetting _setting;
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private Label labHelpMessage;
        private ComboBox cbxValue;

        /// <summary>
        /// Item i of the list stands for LstOfPossibleValues[i].
        /// </summary>
        public object ValueForSet
        {
            // With SelectedIndex -1 the indexer throws, which is why Apply checks the selection
            // first.
            get { return (byte)_setting.LstOfPossibleValues[cbxValue.SelectedIndex]; }
        }

        private IContainer components = null;

        #region Конструкторы

        /// <summary>
        /// Expects an EnumSetting; with any other setting the as-cast yields null and this throws.
        /// The choice starts at the current value when it is one of the possible values.
        /// </summary>
        public FrmSetEnumValue(Setting setting)
        {
            InitializeComponent();

            _setting = setting as EnumSetting;
            Text = "Присвоение значения настройки";
            labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
            // Items are added in list order, so item i describes possible value i.
            cbxValue.Items.AddRange(_setting.LstOfValuesDescriptions.ToArray());
            if (setting.HasCurrentValue)
                cbxValue.SelectedIndex = _setting.LstOfPossibleValues.IndexOf(_setting.CurrentValue);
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
        /// With nothing chosen a message is shown and the dialog stays open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Covers a setting with no current value, or one whose value is not listed, when the
            // user has not picked anything.
            if (cbxValue.SelectedIndex < 0)
            {
                MessageBox.Show("Значение не выбрано.");
                return;
            }
            // Tag is written before Close, so the caller can read it after ShowDialog returns OK.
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
            cbxValue.Location = new Point(115, 53);
            cbxValue.Name = "cbxValue";
            cbxValue.Size = new Size(322, 24);
            cbxValue.TabIndex = 1;
            // FrmSetEnumValue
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
            Name = "FrmSetEnumValue";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
