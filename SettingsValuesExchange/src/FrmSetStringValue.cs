/*
 * Edits one string setting, or a group that shares the first setting's limits, in a modal dialog.
 * Each constructor fills the prompt and calls TuneForm, which loads the starting text and the
 * maximum length from the setting. Apply, or Return through ProcessCmdKey, runs CheckResult; only
 * text it accepts is mapped through ValueForSet into Tag before the dialog closes with OK. Two
 * buttons fill the box, one with the current date and time and one with a date picked in
 * FrmDateTime.
 */
using ConfiguratorXmlData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
/// <summary>
/// Dialog for a string setting or a group of them. On OK the accepted text is in Tag.
/// </summary>
public class FrmSetStringValue : Form
{
/// <summary>
/// Length limit read from the setting; CheckResult allows one character less than this.
/// </summary>
private int _maxStringLength;
private Label label1;
private Button btnCancel;
private Button btnApply;
private TextBox tbxValue;
private Label labHelpMessage;
private Button btnInsertCurrentDateTime;
private Button btnInsertDate;

public object ValueForSet
{
get
{
// The placeholder text "[Пустая строка]" stands for an empty string.
if (tbxValue.Text == "[Пустая строка]") return string.Empty;
else return tbxValue.Text;
}
}

private IContainer components = null;

#region Конструкторы
public FrmSetStringValue(Setting setting)
{
InitializeComponent();

Text = "Присвоение значения настройки";
labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
TuneForm(setting);
}

/// <summary>
/// The list must be non-empty, and only its first entry sets the starting text and the length limit
/// for the whole group.
/// </summary>
public FrmSetStringValue(List<Setting> lstSettings)
{
InitializeComponent();

Text = "Присвоение значений для группы настроек";
labHelpMessage.Text = string.Format("Задать значение для группы настроек в количестве {0} штук", lstSettings.Count);
TuneForm(lstSettings[0]);
}
private void TuneForm(Setting setting)
{
// The setting must be a StringSetting; otherwise the as-cast yields null and this throws.
tbxValue.Text = (setting as StringSetting).StringCurrentValue;
_maxStringLength = (setting as StringSetting).MaxLength;
// With no current value the box starts empty, and CheckResult then asks for confirmation before
// accepting it.
if (setting.HasCurrentValue) tbxValue.Text = setting.StringCurrentValue;
else tbxValue.Text = string.Empty;
ActiveControl = tbxValue;
// All text is selected so that typing replaces it.
tbxValue.Select(0, tbxValue.Text.Length);
}
#endregion

/// <summary>
/// Escape closes with Cancel; Return clicks Apply, so text that CheckResult rejects keeps the
/// dialog open.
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
/// Tag is set only when CheckResult accepts the text. Otherwise the dialog stays open.
/// </summary>
private void btnApply_Click(object sender, EventArgs e)
{
if (CheckResult())
{
Tag = ValueForSet;
DialogResult = DialogResult.OK;
Close();
}
}

private void btnInsertCurrentDateTime_Click(object sender, EventArgs e)
{
// Invariant culture keeps the month abbreviation the same whatever the UI language.
tbxValue.Text = System.DateTime.Now.ToString("MMM dd yyy HH:mm:ss", CultureInfo.InvariantCulture);
}

/// <summary>
/// Returns true when the text may be stored. With a limit of 10, text of 10 characters is rejected
/// with a message and 9 passes.
/// </summary>
private bool CheckResult()
{
// Empty text and the placeholder are accepted only after the user confirms with Yes.
if (string.IsNullOrEmpty(tbxValue.Text) || tbxValue.Text == "[Пустая строка]")
{
if ((MessageBox.Show("Введенная строка пуста. Вы уверены, что хотите присвоить пустое значение?", "Пустая строка",
MessageBoxButtons.YesNo, MessageBoxIcon.Information))
== DialogResult.Yes) { return true; }
return false;
}
else if (tbxValue.Text.Length > _maxStringLength - 1)
{
if (_maxStringLength > 2) MessageBox.Show("Длина строки вышла за рамки допустимой: не больше " + (_maxStringLength - 1) + " символов.");
else MessageBox.Show("Длина строки вышла за рамки допустимой: не больше 1 символа.");
return false;
}
return true;
}

private void btnInsertDate_Click(object sender, EventArgs e)
{
// The text changes only if the date dialog returns OK.
var frmDateTime = new FrmDateTime();
if (frmDateTime.ShowDialog() == DialogResult.OK)
{
tbxValue.Text = frmDateTime.DateString;
}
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
/// The Cancel button carries DialogResult.Cancel and is the form's CancelButton, so it closes the
/// dialog without setting Tag.
/// </summary>
private void InitializeComponent()
{
ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSetStringValue));
label1 = new Label();
btnApply = new Button();
btnCancel = new Button();
tbxValue = new TextBox();
labHelpMessage = new Label();
btnInsertCurrentDateTime = new Button();
btnInsertDate = new Button();
SuspendLayout();
// label1
label1.AutoSize = true;
label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
label1.Location = new Point(13, 69);
label1.Name = "label1";
label1.Size = new Size(76, 16);
label1.TabIndex = 0;
label1.Text = "Значение:";
// btnApply
btnApply.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
btnApply.Image = ((Image)(resources.GetObject("btnApply.Image")));
btnApply.ImageAlign = ContentAlignment.MiddleRight;
btnApply.Location = new Point(193, 94);
btnApply.Name = "btnApply";
btnApply.Size = new Size(119, 36);
btnApply.TabIndex = 2;
btnApply.Text = "Применить";
btnApply.TextImageRelation = TextImageRelation.TextBeforeImage;
btnApply.UseVisualStyleBackColor = true;
btnApply.Click += new EventHandler(btnApply_Click);
// btnCancel
btnCancel.DialogResult = DialogResult.Cancel;
btnCancel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
btnCancel.Image = ((Image)(resources.GetObject("btnCancel.Image")));
btnCancel.Location = new Point(318, 94);
btnCancel.Name = "btnCancel";
btnCancel.Size = new Size(119, 36);
btnCancel.TabIndex = 2;
btnCancel.Text = "Отмена";
btnCancel.TextImageRelation = TextImageRelation.TextBeforeImage;
btnCancel.UseVisualStyleBackColor = true;
// tbxValue
tbxValue.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
tbxValue.Location = new Point(95, 66);
tbxValue.Name = "tbxValue";
tbxValue.Size = new Size(342, 22);
tbxValue.TabIndex = 3;
// labHelpMessage
labHelpMessage.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
labHelpMessage.ForeColor = SystemColors.HotTrack;
labHelpMessage.Location = new Point(13, 9);
labHelpMessage.Name = "labHelpMessage";
labHelpMessage.Size = new Size(424, 41);
labHelpMessage.TabIndex = 6;
labHelpMessage.Text = "label2";
labHelpMessage.TextAlign = ContentAlignment.MiddleCenter;
// btnInsertCurrentDateTime
btnInsertCurrentDateTime.Location = new Point(12, 94);
btnInsertCurrentDateTime.Name = "btnInsertCurrentDateTime";
btnInsertCurrentDateTime.Size = new Size(89, 36);
btnInsertCurrentDateTime.TabIndex = 7;
btnInsertCurrentDateTime.Text = "Втсавить текущую дату";
btnInsertCurrentDateTime.UseVisualStyleBackColor = true;
btnInsertCurrentDateTime.Click += new EventHandler(btnInsertCurrentDateTime_Click);
// btnInsertDate
btnInsertDate.Location = new Point(107, 94);
btnInsertDate.Name = "btnInsertDate";
btnInsertDate.Size = new Size(80, 36);
btnInsertDate.TabIndex = 7;
btnInsertDate.Text = "Втсавить дату";
btnInsertDate.UseVisualStyleBackColor = true;
btnInsertDate.Click += new EventHandler(btnInsertDate_Click);
// FrmSetStringValue
AutoScaleDimensions = new SizeF(6F, 13F);
AutoScaleMode = AutoScaleMode.Font;
CancelButton = btnCancel;
ClientSize = new Size(449, 142);
Controls.Add(btnInsertDate);
Controls.Add(btnInsertCurrentDateTime);
Controls.Add(labHelpMessage);
Controls.Add(tbxValue);
Controls.Add(btnApply);
Controls.Add(btnCancel);
Controls.Add(label1);
FormBorderStyle = FormBorderStyle.FixedSingle;
MaximizeBox = false;
MinimizeBox = false;
Name = "FrmSetStringValue";
ShowIcon = false;
StartPosition = FormStartPosition.CenterScreen;
Text = "1";
ResumeLayout(false);
PerformLayout();
}
}
}
