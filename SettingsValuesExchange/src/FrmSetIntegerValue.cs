/*
 * A Windows Forms dialog for entering one integer for a setting, or one integer shared by a group
 * of settings. A constructor calls TuneForm, which reads the IntSetting's display format, byte
 * size and sign, picks the prefix label and key filter, and fills the box with the current or real
 * value. On Apply the text is checked and parsed by ValueForSet, the result is stored in Tag, and
 * the form closes with DialogResult.OK, so the caller reads Tag after ShowDialog. In real-value
 * mode the Clear button also returns OK, but with Tag set to null.
 */
using ConfiguratorXmlData;
using ModbusRtuDriver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
public class FrmSetIntegerValue : Form
{
/// <summary>
/// Chooses the target type in ValueForSet and the unboxing cast in btnApply_Click, so both switches
/// must list the same cases.
/// </summary>
private SettingValueType _valueType;
private ValueDisplayFormat _valueDisplayFormat;
/// <summary>
/// Width in bytes that TuneForm turns into input limits of 2 hex digits or 8 bits per byte, so 2
/// bytes allow 4 hex digits or 16 bits.
/// </summary>
private int _bytesAmount;
private bool _signed;
/// <summary>
/// Only the single-setting constructor sets this field. The group constructor leaves it false.
/// </summary>
private bool _setRealValue;
private Label label1;
private Button btnCancel;
private Button btnApply;
private Label labHelpMessage;
private TextBox tbxValue;
private Label lab0x;
private Button btnClearRealValue;

/// <summary>
/// Parses the text according to the display format. For signed types, hex and binary text are read
/// as two's complement bits, so "FF" for Sint8Type gives -1.
/// </summary>
public object ValueForSet
{
get
{
if (_valueDisplayFormat == ValueDisplayFormat.Dec)
{
switch (_valueType)
{
case SettingValueType.Uint8Type: return byte.Parse(tbxValue.Text);
case SettingValueType.Uint16Type: return ushort.Parse(tbxValue.Text);
case SettingValueType.Uint32Type: return uint.Parse(tbxValue.Text);
case SettingValueType.Uint64Type: return ulong.Parse(tbxValue.Text);
case SettingValueType.Sint8Type: return sbyte.Parse(tbxValue.Text);
case SettingValueType.Sint16Type: return short.Parse(tbxValue.Text);
case SettingValueType.Sint32Type: return int.Parse(tbxValue.Text);
case SettingValueType.Sint64Type: return long.Parse(tbxValue.Text);
// Unlisted types yield a boxed int 0, and btnApply_Click's default case never unboxes it.
default: return 0;
}
}
else if (_valueDisplayFormat == ValueDisplayFormat.Hex)
{
switch (_valueType)
{
case SettingValueType.Uint8Type: return byte.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Uint16Type: return ushort.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Uint32Type: return uint.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Uint64Type: return ulong.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Sint8Type: return sbyte.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Sint16Type: return short.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Sint32Type: return int.Parse(tbxValue.Text, NumberStyles.HexNumber);
case SettingValueType.Sint64Type: return long.Parse(tbxValue.Text, NumberStyles.HexNumber);
default: return 0;
}
}
else if (_valueDisplayFormat == ValueDisplayFormat.Bin)
{
switch (_valueType)
{
// Convert with base 2 throws on text wider than the target type. For signed types the top bit is
// the sign, so "10000000" for Sint8Type gives -128.
case SettingValueType.Uint8Type: return Convert.ToByte(tbxValue.Text, 2);
case SettingValueType.Uint16Type: return Convert.ToUInt16(tbxValue.Text, 2);
case SettingValueType.Uint32Type: return Convert.ToUInt32(tbxValue.Text, 2);
case SettingValueType.Uint64Type: return Convert.ToUInt64(tbxValue.Text, 2);
case SettingValueType.Sint8Type: return Convert.ToSByte(tbxValue.Text, 2);
case SettingValueType.Sint16Type: return Convert.ToInt16(tbxValue.Text, 2);
case SettingValueType.Sint32Type: return Convert.ToInt32(tbxValue.Text, 2);
case SettingValueType.Sint64Type: return Convert.ToInt64(tbxValue.Text, 2);
default: return 0;
}
}
else return 0;
}
}

private IContainer components = null;

#region Конструкторы

public FrmSetIntegerValue(Setting setting, bool setRealValue = false)
{
InitializeComponent();

// This must be set before TuneForm runs, because TuneForm reads it to choose the format, the
// initial text and the Clear button's visibility.
_setRealValue = setRealValue;
Text = _setRealValue ? "Установка реального значения" : "Присвоение значения настройки";
string realWord = _setRealValue ? "реальное" : string.Empty;

_valueType = setting.Type;
labHelpMessage.Text = string.Format("Задать {0} значение для настройки \"{1}\": {2}", realWord, setting.Name, setting.Description);
TuneForm(setting);
}

/// <summary>
/// Only lstSettings[0] sets the type, format and initial text, so an empty list throws here and the
/// other settings are not examined.
/// </summary>
public FrmSetIntegerValue(List<Setting> lstSettings)
{
InitializeComponent();

_valueType = lstSettings[0].Type;
Text = "Присвоение значений для группы настроек";
labHelpMessage.Text = string.Format("Задать значение для группы настроек в количестве {0} штук", lstSettings.Count);
TuneForm(lstSettings[0]);
}
private void TuneForm(Setting setting)
{
// The setting must be an IntSetting; otherwise the as-cast yields null and this throws. A real
// value is entered and parsed in decimal, whatever the display format.
_valueDisplayFormat = _setRealValue ? ValueDisplayFormat.Dec : (setting as IntSetting).ValueDisplayFormat;
_bytesAmount = (setting as IntSetting).BytesAmount;
_signed = (setting as IntSetting).Signed;
string strValue;

// Real values take this branch too, their format being Dec: the decimal key filter and an empty
// prefix label.
if (_valueDisplayFormat == ValueDisplayFormat.Dec)
{
lab0x.Text = string.Empty;
tbxValue.KeyPress += (sender, args) => TextBoxInputCheck.CheckInput(sender as TextBox, args, _signed ? InputValueType.Int : InputValueType.UnsignedInt);
}
else if (_valueDisplayFormat == ValueDisplayFormat.Hex)
{
lab0x.Text = "0x";
// The digit limit grows with the register size, so a 4-byte setting accepts up to 8 hex digits.
tbxValue.KeyPress += (sender, args) => TextBoxInputCheck.CheckHexInput(sender as TextBox, args, _bytesAmount * 2);
}
else if (_valueDisplayFormat == ValueDisplayFormat.Bin)
{
lab0x.Text = "0b";
tbxValue.KeyPress += (sender, args) => TextBoxInputCheck.CheckBinaryInput(sender as TextBox, args, _bytesAmount * 8);
}

if (_setRealValue)
{
// The real value is shown in decimal. "0" is used when the setting has none.
tbxValue.Text = setting.HasRealValue ? setting.RealValue.ToString() : "0";
btnClearRealValue.Visible = true;
}
else
{
if (setting.HasCurrentValue)
{
strValue = setting.StringCurrentValue;

if (_valueDisplayFormat == ValueDisplayFormat.Hex || _valueDisplayFormat == ValueDisplayFormat.Bin)
tbxValue.Text = strValue.Substring(2, strValue.Length - 2); // убираем "0x" для Hex и "0b" для Binary
else tbxValue.Text = strValue;
}
else
{
tbxValue.Text = "0";
}
btnClearRealValue.Visible = false;
}
// Puts focus in the value box so the user can type at once.
tbxValue.Select();
}
#endregion

/// <summary>
/// Escape closes with Cancel. Enter goes through btnApply's click, so validation still runs and a
/// bad value keeps the dialog open. The key is then passed on to the base handler either way.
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
/// Decimal text is checked here, hex and binary text where it is parsed. A failed check shows a
/// message and returns before Tag or DialogResult is set.
/// </summary>
private void btnApply_Click(object sender, EventArgs e)
{
// For example, "300" for Uint8Type fails byte.TryParse, and the dialog stays open with Tag
// unchanged.
if (_valueDisplayFormat == ValueDisplayFormat.Dec)
{
switch (_valueType)
{
case SettingValueType.Uint8Type: byte vu8; if (!byte.TryParse(tbxValue.Text, out vu8)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Uint16Type: ushort vu16; if (!ushort.TryParse(tbxValue.Text, out vu16)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Uint32Type: uint vu32; if (!uint.TryParse(tbxValue.Text, out vu32)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Uint64Type: ulong vu64; if (!ulong.TryParse(tbxValue.Text, out vu64)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Sint8Type: sbyte vs8; if (!sbyte.TryParse(tbxValue.Text, out vs8)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Sint16Type: short vs16; if (!short.TryParse(tbxValue.Text, out vs16)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Sint32Type: int vs32; if (!int.TryParse(tbxValue.Text, out vs32)) { MessageBox.Show("Недопустимое значение."); return; } break;
case SettingValueType.Sint64Type: long vs64; if (!long.TryParse(tbxValue.Text, out vs64)) { MessageBox.Show("Недопустимое значение."); return; } break;
default: break;
}
}
try
{
switch (_valueType)
{
// Each unboxing cast must match the exact type ValueForSet boxed. A mismatch would throw and be
// reported by the catch below. For the 8- and 16-bit signed types, Tag receives the result of
// GetLastByte or GetLastRegister rather than the parsed value itself.
case SettingValueType.Uint8Type: Tag = (byte)ValueForSet; break;
case SettingValueType.Uint16Type: Tag = (ushort)ValueForSet; break;
case SettingValueType.Uint32Type: Tag = (uint)ValueForSet; break;
case SettingValueType.Uint64Type: Tag = (ulong)ValueForSet; break;
case SettingValueType.Sint8Type: Tag = ((sbyte)ValueForSet).GetLastByte(); break;
case SettingValueType.Sint16Type: Tag = ((short)ValueForSet).GetLastRegister(); break;
case SettingValueType.Sint32Type: Tag = (int)ValueForSet; break;
case SettingValueType.Sint64Type: Tag = (long)ValueForSet; break;
default: break;
}
}
catch (Exception)
{
// Empty hex or binary text does not parse.
MessageBox.Show("Недопустимое значение.");
return;
}
// Tag is set before this point, so the caller sees OK only with a parsed value.
DialogResult = DialogResult.OK;
Close();
}

private void btnClearRealValue_Click(object sender, EventArgs e)
{
// A null Tag together with OK tells the caller to clear the real value instead of setting one.
Tag = null;
DialogResult = DialogResult.OK;
Close();
}

protected override void Dispose(bool disposing)
{
// Disposes the designer component container, if it exists, before the base form releases its
// controls.
if (disposing && components != null)
{
components.Dispose();
}
base.Dispose(disposing);
}

/// <summary>
/// Builds the fixed-size layout. The Cancel button's DialogResult plus the form's CancelButton
/// close the dialog with Cancel without any handler. The "0x" prefix, "label2" and the title "1"
/// are placeholders that the constructors and TuneForm replace, and the Clear button stays hidden
/// until TuneForm shows it.
/// </summary>
private void InitializeComponent()
{
ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSetIntegerValue));
label1 = new Label();
btnApply = new Button();
btnCancel = new Button();
labHelpMessage = new Label();
tbxValue = new TextBox();
lab0x = new Label();
btnClearRealValue = new Button();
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
btnApply.Image = ((Image)(resources.GetObject("btnApply.Image")));
btnApply.ImageAlign = ContentAlignment.MiddleRight;
btnApply.Location = new Point(192, 81);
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
btnCancel.Location = new Point(317, 81);
btnCancel.Name = "btnCancel";
btnCancel.Size = new Size(119, 36);
btnCancel.TabIndex = 2;
btnCancel.Text = "Отмена";
btnCancel.TextImageRelation = TextImageRelation.TextBeforeImage;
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
tbxValue.TabIndex = 5;
// lab0x
lab0x.AutoSize = true;
lab0x.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
lab0x.Location = new Point(94, 56);
lab0x.Name = "lab0x";
lab0x.Size = new Size(21, 16);
lab0x.TabIndex = 0;
lab0x.Text = "0x";
// btnClearRealValue
btnClearRealValue.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
btnClearRealValue.Image = ((Image)(resources.GetObject("btnClearRealValue.Image")));
btnClearRealValue.ImageAlign = ContentAlignment.MiddleRight;
btnClearRealValue.Location = new Point(67, 81);
btnClearRealValue.Name = "btnClearRealValue";
btnClearRealValue.Size = new Size(119, 36);
btnClearRealValue.TabIndex = 7;
btnClearRealValue.Text = "Очистить";
btnClearRealValue.TextImageRelation = TextImageRelation.TextBeforeImage;
btnClearRealValue.UseVisualStyleBackColor = true;
btnClearRealValue.Visible = false;
btnClearRealValue.Click += new EventHandler(btnClearRealValue_Click);
// FrmSetIntegerValue
AutoScaleDimensions = new SizeF(6F, 13F);
AutoScaleMode = AutoScaleMode.Font;
CancelButton = btnCancel;
ClientSize = new Size(449, 123);
Controls.Add(btnClearRealValue);
Controls.Add(tbxValue);
Controls.Add(lab0x);
Controls.Add(labHelpMessage);
Controls.Add(btnApply);
Controls.Add(btnCancel);
Controls.Add(label1);
FormBorderStyle = FormBorderStyle.FixedSingle;
MaximizeBox = false;
MinimizeBox = false;
Name = "FrmSetIntegerValue";
ShowIcon = false;
StartPosition = FormStartPosition.CenterScreen;
Text = "1";
ResumeLayout(false);
PerformLayout();
}
}
}
