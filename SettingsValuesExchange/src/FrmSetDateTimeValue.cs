/*
 * Asks for a date-and-time value for one setting or a group and converts the chosen moment to the
 * form the setting's type stores. TuneForm reads the type and the time-only flag, limits the
 * picker to that type's range, chooses the display format and sets the picker from the setting's
 * current text. In ValueForSet, the same two fields decide whether Apply produces a
 * TorrelorNexusDateTime or a uint count of seconds since 01.01.1970. Apply or Return stores that
 * value in Tag and closes with OK; Escape or Cancel closes with Cancel.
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
    /// Dialog for one date-and-time setting or a group of them: a DateTimeSetting gets a
    /// TorrelorNexusDateTime in Tag, a UnixTimestampSetting a uint of seconds from 01.01.1970.
    /// With UseTimeOnly only the time is shown.
    /// </summary>
    public class FrmSetDateTimeValue : Form
    {
        /// <summary>
        /// Set in TuneForm and read in ValueForSet, so TuneForm must run before Apply can be used.
        /// </summary>
        private SettingValueType _valueType;
        private bool _useTimeOnly;
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private Label labHelpMessage;
        private DateTimePicker dtpValue;

        /// <summary>
        /// A time-only DateTimeSetting keeps the picker's date, as the wizard's session time
        /// pickers do; a time-only timestamp counts the seconds of the day only.
        /// </summary>
        public object ValueForSet
        {
            get
            {
                if (_valueType == SettingValueType.UnixTimestamp)
                {
                    // For example, a time-only pick of 01:02:03 becomes 01.01.1970 01:02:03, which
                    // is 3723 seconds; a full pick of 02.01.1970 00:00:00 is 86400 seconds.
                    DateTime value = _useTimeOnly ? new DateTime(1970, 1, 1) + dtpValue.Value.TimeOfDay : dtpValue.Value;
                    // The cast drops fractions of a second; the picker's MaxDate keeps the total
                    // within uint.
                    return (uint)(value - new DateTime(1970, 1, 1)).TotalSeconds;
                }
                // Every type other than UnixTimestamp gets here, time-only or not, with the full
                // picker value.
                return new TorrelorNexusDateTime(dtpValue.Value);
            }
        }

        private IContainer components = null;

        #region Конструкторы
        public FrmSetDateTimeValue(Setting setting)
        {
            InitializeComponent();

            Text = "Присвоение значения настройки";
            labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
            TuneForm(setting);
        }

        /// <summary>
        /// Type, time-only mode and initial value come from the first setting.
        /// </summary>
        public FrmSetDateTimeValue(List<Setting> lstSettings)
        {
            InitializeComponent();

            Text = "Присвоение значений для группы настроек";
            labHelpMessage.Text = string.Format("Задать значение для группы настроек в количестве {0} штук", lstSettings.Count);
            TuneForm(lstSettings[0]);
        }

        private void TuneForm(Setting setting)
        {
            _valueType = setting.Type;
            // If the setting's class does not match its Type, the as-cast gives null and this
            // throws.
            _useTimeOnly = _valueType == SettingValueType.UnixTimestamp
                ? (setting as UnixTimestampSetting).UseTimeOnly
                : (setting as DateTimeSetting).UseTimeOnly;

            // The range each value can hold: years 2000..2063 packed in six bits, or the seconds
            // a uint counts from 01.01.1970.
            if (_valueType == SettingValueType.UnixTimestamp)
            {
                dtpValue.MinDate = new DateTime(1970, 1, 1);
                // uint.MaxValue is 4294967295 seconds, which lands in the year 2106.
                dtpValue.MaxDate = new DateTime(1970, 1, 1).AddSeconds(uint.MaxValue);
            }
            else
            {
                dtpValue.MinDate = new DateTime(2000, 1, 1);
                dtpValue.MaxDate = new DateTime(2063, 12, 31, 23, 59, 59);
            }

            // The same format serves for display and for parsing the current value below, so the
            // two stay in step; CustomFormat applies because InitializeComponent sets Format to
            // Custom.
            string format = _useTimeOnly ? "HH:mm:ss" : "dd.MM.yyyy HH:mm:ss";
            dtpValue.CustomFormat = format;
            // In time-only mode, spin buttons replace the calendar drop-down.
            dtpValue.ShowUpDown = _useTimeOnly;

            // Both setting types show their value in this same format; a value that does not read
            // as a date (none yet, or zero days) leaves the picker at the current time.
            DateTime value;
            // For example, "05.03.2021 14:00:00" parses; a time-only "14:00:00" parses with
            // today's date. The range check comes before the assignment because a value outside
            // MinDate..MaxDate makes the picker throw.
            if (setting.HasCurrentValue &&
                DateTime.TryParseExact(setting.StringCurrentValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) &&
                value >= dtpValue.MinDate && value <= dtpValue.MaxDate)
                dtpValue.Value = value;
            else
                dtpValue.Value = DateTime.Now;
            // Puts keyboard focus on the picker.
            ActiveControl = dtpValue;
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
        /// The picker holds only dates in the setting's range, so there is nothing to check.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The value comes from the picker's state at the moment Apply is pressed.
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
            dtpValue = new DateTimePicker();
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
            // dtpValue
            dtpValue.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dtpValue.Format = DateTimePickerFormat.Custom;
            dtpValue.Location = new Point(115, 53);
            dtpValue.Name = "dtpValue";
            dtpValue.Size = new Size(322, 22);
            dtpValue.TabIndex = 1;
            // FrmSetDateTimeValue
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(449, 123);
            Controls.Add(dtpValue);
            Controls.Add(labHelpMessage);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmSetDateTimeValue";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
