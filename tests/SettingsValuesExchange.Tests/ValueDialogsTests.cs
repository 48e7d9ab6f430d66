/*
 * Drives each value-entry dialog the way a user would. Dialogs are made directly or by
 * FormForValueSetFactory, then shown. They are filled by writing to their controls, found by name,
 * and applied by the Apply button or by Enter, after which the result is read from Form.Tag. Key
 * reaches a form's key handling through reflection, and Answering closes the message boxes a step
 * raises and collects their texts. The IP test also writes the dialog's result to the unit through
 * a UnitPort and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Windows.Forms;
using ConfiguratorXml;
using ConfiguratorXmlData;
using ConfiguratorXmlData.SettingTypes;
using Xunit;

namespace SettingsValuesExchange.Tests
{
    /// <summary>
    /// The value-entry dialogs, shown non-modally under Xvfb and filled through their controls.
    /// </summary>
    public class ValueDialogsTests
    {
        /// <summary>
        /// The default address keeps each dialog apart from the addresses the unit tests write. The
        /// name is what the factory test looks for, in quotes, in the help label.
        /// </summary>
        private static Setting Build(SettingValueType type, ushort address = 0x2800) =>
            SimpleSettingFactory.BuildSetting(1, address, "Настройка", "Описание", SettingAccessLevel.ReadWrite, type);

        /// <summary>
        /// Searches nested controls too and takes the first match. An unknown name throws
        /// IndexOutOfRangeException, because Find then returns an empty array.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static void Key(Form form, Keys key)
        {
            // ProcessCmdKey is protected, so it is invoked by reflection with an empty Message.
            // This runs the form's own handling of Enter and Escape without real keyboard input.
            var process = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            process.Invoke(form, new object[] { new Message(), key });
        }

        /// <summary>
        /// Applies a shown dialog by its button, or by Enter, and gives what the caller reads: Tag.
        /// </summary>
        private static object Apply(Form form, bool byEnter = false)
        {
            if (byEnter) Key(form, Keys.Return);
            else Find<Button>(form, "btnApply").PerformClick();
            // A dialog that refuses its input leaves DialogResult at None, and this assert then
            // fails.
            Assert.Equal(DialogResult.OK, form.DialogResult);
            return form.Tag;
        }

        /// <summary>
        /// Runs what may show message boxes, answers each with OK, and gives their texts.
        /// </summary>
        private static List<string> Answering(Action action)
        {
            var texts = new List<string>();
            // The WinForms timer ticks on the UI thread inside the modal loop of any message box
            // the action opens. It can therefore close the box, and texts is touched only on that
            // thread.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToArray takes a snapshot before the loop, since closing a box may change
                    // OpenForms. Each box's text is read from its non-public msgbox_text field.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>
        /// Maps every SettingValueType to the dialog the factory must give. The first test checks
        /// the count against the enum, so a new type without an entry fails there.
        /// </summary>
        private static readonly Dictionary<SettingValueType, Type> DialogOfType = new Dictionary<SettingValueType, Type>
        {
            { SettingValueType.Uint8Type, typeof(FrmSetIntegerValue) }, { SettingValueType.Uint16Type, typeof(FrmSetIntegerValue) },
            { SettingValueType.Uint32Type, typeof(FrmSetIntegerValue) }, { SettingValueType.Uint64Type, typeof(FrmSetIntegerValue) },
            { SettingValueType.Sint8Type, typeof(FrmSetIntegerValue) }, { SettingValueType.Sint16Type, typeof(FrmSetIntegerValue) },
            { SettingValueType.Sint32Type, typeof(FrmSetIntegerValue) }, { SettingValueType.Sint64Type, typeof(FrmSetIntegerValue) },
            { SettingValueType.BoolType, typeof(FrmSetBoolValue) }, { SettingValueType.FloatType, typeof(FrmSetFloatValue) },
            { SettingValueType.StringType, typeof(FrmSetStringValue) }, { SettingValueType.DateTimeType, typeof(FrmSetDateTimeValue) },
            { SettingValueType.UnixTimestamp, typeof(FrmSetDateTimeValue) }, { SettingValueType.EnumType, typeof(FrmSetEnumValue) },
            { SettingValueType.Uint96Type, typeof(FrmSetUint96Value) }, { SettingValueType.Uint16ArrayType, typeof(FrmSetUint16ArrayValue) },
            { SettingValueType.Uint8ArrayType, typeof(FrmSetUint8ArrayValue) }, { SettingValueType.IpType, typeof(FrmSetIpValue) },
            { SettingValueType.Bit8MaskType, typeof(FrmSetBit8MaskValue) }, { SettingValueType.Bit16MaskType, typeof(FrmSetBit16MaskValue) },
        };

        [Fact]
        public void FactoryGivesTheDialogOfEachTypeNamingTheSettingOrTheCount()
        {
            Assert.Equal(Enum.GetValues(typeof(SettingValueType)).Length, DialogOfType.Count);
            foreach (var pair in DialogOfType)
            {
                // A single setting must give its type's dialog, with the setting's name quoted in
                // the help text.
                using (var single = FormForValueSetFactory.GetFormForSettingValueSet(Build(pair.Key)))
                {
                    Assert.IsType(pair.Value, single);
                    Assert.Contains("\"Настройка\"", Find<Label>(single, "labHelpMessage").Text);
                    Assert.NotEqual("1", single.Text);
                }
                // Two settings of one type share a dialog, here at addresses 0x2800 and 0x2810.
                using (var group = FormForValueSetFactory.GetFormForSettingValueSet(new List<Setting> { Build(pair.Key), Build(pair.Key, 0x2810) }))
                {
                    // A list of byte arrays has no dialog.
                    if (pair.Key == SettingValueType.Uint8ArrayType) Assert.Null(group);
                    else Assert.IsType(pair.Value, group);
                }
            }
            // An empty list has no dialog.
            Assert.Null(FormForValueSetFactory.GetFormForSettingValueSet(new List<Setting>()));
            using (var group = FormForValueSetFactory.GetFormForSettingValueSet(new List<Setting> { Build(SettingValueType.FloatType), Build(SettingValueType.FloatType) }))
                Assert.Contains("2 штук", Find<Label>(group, "labHelpMessage").Text);
        }

        [Fact]
        public void EscapeCancelsEveryDialog()
        {
            foreach (var type in DialogOfType.Keys)
            {
                // Escape must cancel, leave Tag null and hide the form, for every type.
                var form = FormForValueSetFactory.GetFormForSettingValueSet(Build(type));
                form.Show();
                Key(form, Keys.Escape);
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Null(form.Tag);
                Assert.False(form.Visible, type.ToString());
            }
            // FrmDateTime does not come from the factory, so it is checked on its own. Its result
            // is DateString rather than Tag.
            var date = new FrmDateTime();
            date.Show();
            Key(date, Keys.Escape);
            Assert.Equal(DialogResult.Cancel, date.DialogResult);
            Assert.Null(date.DateString);
        }

        [Fact]
        public void IntegerDialogReadsHexText()
        {
            var setting = (IntSetting)Build(SettingValueType.Uint16Type);
            setting.ValueDisplayFormat = ValueDisplayFormat.Hex;
            var form = new FrmSetIntegerValue(setting);
            form.Show();
            // The clear button must have its image loaded.
            Assert.NotNull(Find<Button>(form, "btnClearRealValue").Image);
            Find<TextBox>(form, "tbxValue").Text = "01F2";
            // In hex format, "01F2" is 0x1F2, that is 498, and it comes back as a ushort to match
            // the Uint16 type.
            Assert.Equal((ushort)0x1F2, Apply(form));

            // A real value is decimal whatever the display format.
            form = new FrmSetIntegerValue(setting, true);
            form.Show();
            Find<TextBox>(form, "tbxValue").Text = "10";
            // Read as decimal, "10" gives 10, where hex would give 16.
            Assert.Equal((ushort)10, Apply(form));

            // An emptied binary box is refused with a message; backspace deletes a typed bit.
            setting.ValueDisplayFormat = ValueDisplayFormat.Bin;
            form = new FrmSetIntegerValue(setting);
            form.Show();
            Find<TextBox>(form, "tbxValue").Text = "";
            // Exactly one message is shown, and applying stops there.
            Assert.Equal(new[] { "Недопустимое значение." }, Answering(() => Find<Button>(form, "btnApply").PerformClick()));
            Assert.Equal(DialogResult.None, form.DialogResult);
            var backspace = new KeyPressEventArgs('\b');
            // 16 is the bit limit passed in. Handled staying false means the backspace reaches the
            // box.
            TextBoxInputCheck.CheckBinaryInput(new TextBox { Text = "101" }, backspace, 16);
            Assert.False(backspace.Handled);
        }

        [Fact]
        public void BoolDialogGivesTheChosenBool()
        {
            var form = new FrmSetBoolValue(Build(SettingValueType.BoolType), false);
            form.Show();
            Find<ComboBox>(form, "cbxValue").SelectedIndex = 1;
            // Index 1 of the combo gives true, applied here by Enter.
            Assert.Equal(true, Apply(form, byEnter: true));
        }

        [Fact]
        public void FloatDialogTakesCommaAsDecimalPoint()
        {
            var form = new FrmSetFloatValue(Build(SettingValueType.FloatType), false);
            form.Show();
            Find<TextBox>(form, "tbxValue").Text = "-1,5";
            // Enter applies the float just as the button does.
            Assert.Equal(-1.5f, Apply(form, byEnter: true));
        }

        [Fact]
        public void StringDialogGivesTheText()
        {
            var form = new FrmSetStringValue(Build(SettingValueType.StringType));
            form.Show();
            Find<TextBox>(form, "tbxValue").Text = "internet";
            Assert.Equal("internet", Apply(form));

            // The current time goes in on the 24-hour clock.
            form = new FrmSetStringValue(Build(SettingValueType.StringType));
            form.Show();
            Find<Button>(form, "btnInsertCurrentDateTime").PerformClick();
            // "MMM dd yyy HH" for a four-digit year is 14 characters, e.g. "Mar 05 2024 10", so
            // only the date and hour are compared.
            Assert.Equal(DateTime.Now.ToString("MMM dd yyy HH", CultureInfo.InvariantCulture), Find<TextBox>(form, "tbxValue").Text.Substring(0, 14));
        }

        [Fact]
        public void DateDialogGivesTheDateString()
        {
            var form = new FrmDateTime();
            form.Show();
            Find<DateTimePicker>(form, "dtpDate").Value = new DateTime(2024, 3, 5);
            Find<Button>(form, "btnApply").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // The date text is the month abbreviation, a two-digit day and the year.
            Assert.Equal("Mar 05 2024", form.DateString);
        }

        [Fact]
        public void DateTimeDialogGivesPackedDateOrTimestampSeconds()
        {
            var form = new FrmSetDateTimeValue(Build(SettingValueType.DateTimeType));
            form.Show();
            Find<DateTimePicker>(form, "dtpValue").Value = new DateTime(2024, 3, 5, 10, 20, 30);
            // The result is a packed date whose text reads dd.MM.yyyy HH:mm:ss.
            Assert.Equal("05.03.2024 10:20:30", ((TorrelorNexusDateTime)Apply(form)).DateTimeString);

            var timestamp = (UnixTimestampSetting)Build(SettingValueType.UnixTimestamp);
            timestamp.SetCurrentValue(86400u + 60);
            form = new FrmSetDateTimeValue(timestamp);
            form.Show();
            // 86400 + 60 seconds is one day and one minute after the epoch, shown as 1970-01-02
            // 00:01:00.
            Assert.Equal(new DateTime(1970, 1, 2, 0, 1, 0), Find<DateTimePicker>(form, "dtpValue").Value);
            Find<DateTimePicker>(form, "dtpValue").Value = new DateTime(2024, 3, 5, 1, 0, 1);
            // 2024-03-05 00:00 counts 1709596800 seconds from the epoch, and 01:00:01 adds 3601,
            // giving 1709600401.
            Assert.Equal(1709600401u, Apply(form));

            // A time-only timestamp counts the seconds of the day.
            timestamp.UseTimeOnly = true;
            form = new FrmSetDateTimeValue(timestamp);
            form.Show();
            Find<DateTimePicker>(form, "dtpValue").Value = DateTime.Today.AddHours(1);
            // One hour past midnight is 3600 seconds, whatever the date.
            Assert.Equal(3600u, Apply(form));
        }

        [Fact]
        public void EnumDialogGivesThePossibleValueOfTheChosenDescription()
        {
            var setting = (EnumSetting)Build(SettingValueType.EnumType);
            setting.LstOfPossibleValues.AddRange(new[] { 1, 5, 9 });
            setting.LstOfValuesDescriptions.AddRange(new[] { "Один", "Пять", "Девять" });
            setting.SetCurrentValue((byte)5);
            var form = new FrmSetEnumValue(setting);
            form.Show();
            var values = Find<ComboBox>(form, "cbxValue");
            // Current value 5 is second in the possible values, so its description "Пять" is
            // shown.
            Assert.Equal("Пять", values.Text);
            values.SelectedIndex = 2;
            // Index 2 picks 9, returned as a byte.
            Assert.Equal((byte)9, Apply(form));
        }

        [Fact]
        public void Uint96DialogReadsAll96BitsOfHexTextAsPositive()
        {
            var setting = (Uint96Setting)Build(SettingValueType.Uint96Type);
            setting.ValueDisplayFormat = ValueDisplayFormat.Hex;
            var form = new FrmSetUint96Value(setting);
            form.Show();
            Find<TextBox>(form, "tbxValue").Text = "FFFFFFFFFFFFFFFFFFFFFFFF";
            // BigInteger's hex parse takes a leading F as a sign bit, so 24 F digits could read as
            // -1. The result must be 2^96 − 1 instead.
            Assert.Equal((BigInteger.One << 96) - 1, Apply(form));
        }

        [Fact]
        public void ArrayDialogsGiveTheArraysTheWriteCasts()
        {
            var bytes = (Uint8ArraySetting)Build(SettingValueType.Uint8ArrayType);
            bytes.Length = 3;
            bytes.ValueDisplayFormat = ValueDisplayFormat.Hex;
            Form form = new FrmSetUint8ArrayValue(bytes);
            form.Show();
            var grid = Find<DataGridView>(form, "dgvValues");
            // A cell with no value starts out as an empty string.
            Assert.Equal("", grid.Rows[0].Cells["colValue"].Value);
            grid.Rows[0].Cells["colValue"].Value = "0A";
            grid.Rows[1].Cells["colValue"].Value = "FF";
            grid.Rows[2].Cells["colValue"].Value = "10";
            // In hex, the cells "0A", "FF" and "10" give 10, 255 and 16.
            Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, (byte[])Apply(form));

            var words = (Uint16ArraySetting)Build(SettingValueType.Uint16ArrayType);
            words.Length = 2;
            form = new FrmSetUint16ArrayValue(words);
            form.Show();
            grid = Find<DataGridView>(form, "dgvValues");
            grid.Rows[0].Cells["colValue"].Value = "1";
            grid.Rows[1].Cells["colValue"].Value = "65535";
            // Without a hex format, the cells are decimal, up to 65535, the largest ushort.
            Assert.Equal(new ushort[] { 1, 65535 }, (ushort[])Apply(form));
        }

        [Fact]
        public void MaskDialogsGiveTheBitsMostSignificantFirst()
        {
            Form form = new FrmSetBit8MaskValue(Build(SettingValueType.Bit8MaskType));
            form.Show();
            var grid = Find<DataGridView>(form, "dgvBit8MaskValues");
            // Column 2 holds each bit's value.
            grid.Rows[0].Cells[2].Value = "1";
            grid.Rows[2].Cells[2].Value = "1";
            // The two marked rows give 5, which is 1 + 4.
            Assert.Equal((byte)5, Apply(form));

            form = new FrmSetBit16MaskValue(Build(SettingValueType.Bit16MaskType));
            form.Show();
            grid = Find<DataGridView>(form, "dgvBit16MaskValues");
            // One row for each of the 16 bits.
            Assert.Equal(16, grid.Rows.Count);
            grid.Rows[0].Cells[2].Value = "1";
            grid.Rows[15].Cells[2].Value = "1";
            // Marking the first and last rows sets both ends, 0x8000 + 0x0001.
            Assert.Equal((ushort)0x8001, Apply(form));
        }

        [Theory]
        [InlineData(InputValueType.UnsignedInt, "1", '5', true)]
        [InlineData(InputValueType.UnsignedInt, "", '-', false)]
        [InlineData(InputValueType.UnsignedInt, "1", 'a', false)]
        [InlineData(InputValueType.Int, "", '-', true)]
        [InlineData(InputValueType.Int, "1", '-', false)]
        [InlineData(InputValueType.Float, "1", ',', true)]
        [InlineData(InputValueType.Float, "1.5", ',', false)]
        [InlineData(InputValueType.Float, "-", '.', false)]
        [InlineData(InputValueType.Float, "", '.', false)]
        [InlineData(InputValueType.HexValue, "", 'ф', true)]
        [InlineData(InputValueType.HexValue, "", 'g', false)]
        [InlineData(InputValueType.HexValue, "ABCD", '1', false)]
        public void InputCheckRefusesWhatTheModeForbids(InputValueType mode, string text, char typed, bool accepted)
        {
            var e = new KeyPressEventArgs(typed);
            TextBoxInputCheck.CheckInput(new TextBox { Text = text }, e, mode);
            // Handled true means the key was refused.
            Assert.Equal(accepted, !e.Handled);
            // Hex keys of either case or of the Russian layout become upper-case hex digits.
            if (mode == InputValueType.HexValue && accepted) Assert.Equal('A', e.KeyChar);
        }

        [Fact]
        public void IpEnteredInTheDialogIsWrittenToTheUnitAndReadsBack()
        {
            var form = new FrmSetIpValue(Build(SettingValueType.IpType));
            form.Show();
            Find<TextBox>(form, "tbxOctet1").Text = "192";
            Find<TextBox>(form, "tbxOctet2").Text = "168";
            Find<TextBox>(form, "tbxOctet3").Text = "0";
            Find<TextBox>(form, "tbxOctet4").Text = "17";
            object value = Apply(form);
            // The first octet becomes the highest byte: 192, 168, 0, 17 give 0xC0A80011.
            Assert.Equal(0xC0A80011u, value);

            // This class has no port of its own, so it opens a UnitPort here, and using closes it
            // again.
            using (var unit = new UnitPort())
            {
                Assert.True(new SingleSettingWriteEntity(unit.Port, unit, 1, Build(SettingValueType.IpType)).WriteSettingValue(value));
                var readBack = Build(SettingValueType.IpType);
                new MultipleSettingsReadEntity(unit.Port, unit, 1, new List<Setting> { readBack }).GetSettingsValue();
                // The value read back prints as dotted octets.
                Assert.Equal("192.168.0.17", readBack.StringCurrentValue);
            }
        }
    }
}
