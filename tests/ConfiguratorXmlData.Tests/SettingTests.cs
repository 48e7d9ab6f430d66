/*
 * Checks the setting model through its public surface. Settings are built by the factory or
 * constructed directly, given values through SetCurrentValue, and read back through
 * StringCurrentValue and StringDefaultValue. Other tests check that ConvertTo carries identity
 * fields and the default value across types, that the packed date survives a round trip, that a
 * bit mask splits its value into bits, and that a group copy gets new setting objects. Each test
 * builds its own settings; the only shared state is the static event-log switch, which the
 * constructor turns off before every test.
 */
using System;
using System.Linq;
using ConfiguratorXmlData;
using ConfiguratorXmlData.SettingTypes;
using Xunit;

namespace ConfiguratorXmlData.Tests
{
    public class SettingTests
    {
        public SettingTests()
        {
            // Failed conversions log to the Windows event log, which would show a message box here.
            EventLog.Logs.AllowWriting = false;
        }

        private static Setting Build(SettingValueType type, int id = 3) =>
            SimpleSettingFactory.BuildSetting(id, 100, "Имя", "Описание", SettingAccessLevel.ReadWrite, type);

        [Theory]
        [InlineData(SettingValueType.Uint8Type, ValueDisplayFormat.Hex, (byte)255, "0xFF")]
        [InlineData(SettingValueType.Uint16Type, ValueDisplayFormat.Bin, 5, "0b0000000000000101")]
        [InlineData(SettingValueType.Uint32Type, ValueDisplayFormat.Dec, 131073u, "131073")]
        [InlineData(SettingValueType.Sint8Type, ValueDisplayFormat.Hex, (byte)254, "0xFE")]
        [InlineData(SettingValueType.Sint16Type, ValueDisplayFormat.Dec, (ushort)65534, "-2")]
        [InlineData(SettingValueType.Sint16Type, ValueDisplayFormat.Bin, (short)-2, "0b1111111111111110")]
        [InlineData(SettingValueType.Sint32Type, ValueDisplayFormat.Hex, -1, "0xFFFFFFFF")]
        [InlineData(SettingValueType.Sint64Type, ValueDisplayFormat.Dec, -5L, "-5")]
        [InlineData(SettingValueType.EnumType, ValueDisplayFormat.Hex, (byte)5, "0x05")]
        public void IntegerSettingShowsValueInItsDisplayFormat(SettingValueType type, ValueDisplayFormat format, object value, string expected)
        {
            // The cast holds for every row because the factory builds EnumType as an IntSetting
            // too; a fresh setting shows an empty string until a current value is set.
            var setting = (IntSetting)Build(type);
            setting.ValueDisplayFormat = format;
            Assert.Equal("", setting.StringCurrentValue);

            // The value arrives as an object of differing CLR types (byte, int, uint, ushort,
            // short, long). The Sint16 row with (ushort)65534, which is 0xFFFE, expects -2, so the
            // bits are read as the setting's own signed type. Hex and Bin pad to the type's width:
            // Uint16 5 gives sixteen binary digits, and Sint32 -1 gives eight F digits.
            setting.SetCurrentValue(value);

            Assert.Equal(expected, setting.StringCurrentValue);
            // Only the current value was set, so the default still reads 0.
            Assert.Equal("0", setting.StringDefaultValue);
        }

        [Fact]
        public void OtherSettingsShowCurrentAndDefaultValueAsText()
        {
            var when = new DateTime(2023, 5, 6, 7, 8, 9);
            var dateTime = new DateTimeSetting(1, 1, "", "", SettingAccessLevel.ReadWrite)
            { DefaultValueType = DateTimeDefaultValueType.Selected, DefaulDateTimeValue = when };
            var unix = new UnixTimestampSetting(1, 1, "", "", SettingAccessLevel.ReadWrite);
            var ip = new IpAddressSetting(1, 1, "", "", SettingAccessLevel.ReadWrite);
            var str = new StringSetting(1, 1, "", "", SettingAccessLevel.ReadWrite) { DefaultValue = "По умолчанию" };
            var flag = new BoolSetting(1, 1, "", "", SettingAccessLevel.ReadWrite);
            var real = new FloatSetting(1, 1, "", "", SettingAccessLevel.ReadWrite) { DefaultValue = 2f };
            // ip is left out of this sum, so its empty state is not checked.
            Assert.Equal("", dateTime.StringCurrentValue + unix.StringCurrentValue + str.StringCurrentValue + flag.StringCurrentValue + real.StringCurrentValue);

            dateTime.SetCurrentValue(new TorrelorNexusDateTime(when));
            unix.SetCurrentValue(3600u);
            ip.SetCurrentValue(0xC0A80001u);
            str.SetCurrentValue("AB");
            flag.SetCurrentValue(true);
            real.SetCurrentValue(3f);

            Assert.Equal("06.05.2023 07:08:09", dateTime.StringCurrentValue);
            Assert.Equal("06.05.2023 07:08:09", dateTime.StringDefaultValue);
            // The value is not set again, yet the text changes, so the string is formatted when it
            // is read.
            dateTime.UseTimeOnly = true;
            Assert.Equal("07:08:09", dateTime.StringCurrentValue);
            Assert.Equal("01.01.1970 01:00:00", unix.StringCurrentValue);
            Assert.Equal("192.168.0.1", ip.StringCurrentValue);
            Assert.Equal("AB|По умолчанию", str.StringCurrentValue + "|" + str.StringDefaultValue);
            // A BoolSetting given no default reads False.
            Assert.Equal("True|False", flag.StringCurrentValue + "|" + flag.StringDefaultValue);
            Assert.Equal("3|2", real.StringCurrentValue + "|" + real.StringDefaultValue);
        }

        [Fact]
        public void ConvertToKeepsIdentityAndConvertsDefault()
        {
            var source = new Uint16Setting(5, 200, "Имя", "Описание", SettingAccessLevel.ReadOnly)
            { DefaultValue = 200, GroupId = 6, DeviceId = 7, UpdateInterval = 8, WriteManuallyOnly = true, ValueDisplayFormat = ValueDisplayFormat.Hex };

            // The cast to Uint32Setting shows that ConvertTo returns an object of the target
            // type's class.
            var result = (Uint32Setting)source.ConvertTo(SettingValueType.Uint32Type);

            // Every identity field and the display format carry over, and the ushort default 200
            // becomes uint 200 because it fits.
            Assert.Equal(new object[] { 5, (ushort)200, "Имя", "Описание", SettingAccessLevel.ReadOnly, 6, 7, 8, true, ValueDisplayFormat.Hex, 200u },
                new object[] { result.Id, result.ModbusAddress, result.Name, result.Description, result.AccessLevel, result.GroupId, result.DeviceId, result.UpdateInterval, result.WriteManuallyOnly, result.ValueDisplayFormat, result.DefaultValue });
            // Converting to the setting's own type returns the same instance, not a copy.
            Assert.Same(source, source.ConvertTo(SettingValueType.Uint16Type));
        }

        [Theory]
        [InlineData(SettingValueType.Uint8Type, 300, ValueDisplayFormat.Bin, "0")]
        [InlineData(SettingValueType.Uint96Type, 7, ValueDisplayFormat.Dec, "7")]
        [InlineData(SettingValueType.Uint16ArrayType, 7, ValueDisplayFormat.Dec, "7")]
        [InlineData(SettingValueType.Uint8ArrayType, 7, ValueDisplayFormat.Dec, "7")]
        public void ConvertToFallsBackOnBadDefaultAndTurnsBinIntoDecWhereNeeded(SettingValueType target, int defaultValue, ValueDisplayFormat format, string expectedDefault)
        {
            // The current value 9 is set but the expected default follows defaultValue only. In
            // the first row, 300 does not fit Uint8, so the default falls back to 0. Bin is kept
            // for Uint8 but turned into Dec for Uint96 and both array types.
            var source = new Uint16Setting(5, 200, "", "", SettingAccessLevel.ReadWrite) { DefaultValue = (ushort)defaultValue, ValueDisplayFormat = ValueDisplayFormat.Bin };
            source.SetCurrentValue((ushort)9);

            var result = (IntSetting)source.ConvertTo(target);

            Assert.Equal(format, result.ValueDisplayFormat);
            Assert.Equal(expectedDefault, result.DefaultValue.ToString());
        }

        [Fact]
        public void StringMaxLengthGivesRegisters()
        {
            // MaxLength 5 gives 3 registers.
            Assert.Equal(3, new StringSetting(1, 1, "", "", SettingAccessLevel.ReadWrite) { MaxLength = 5 }.GetRegistersQuantity());
            // This StringSetting comes from ConvertTo with no MaxLength set, and it reports 16
            // registers.
            Assert.Equal(16, ((StringSetting)Build(SettingValueType.BoolType).ConvertTo(SettingValueType.StringType)).GetRegistersQuantity());
        }

        [Fact]
        public void FactoryBuildsTheClassOfEachValueType()
        {
            // Walks every enum value, so a value type the factory builds as the wrong class fails
            // here.
            foreach (SettingValueType type in Enum.GetValues(typeof(SettingValueType)))
                Assert.Equal(type, Build(type).Type);

            // 96 bits are 12 bytes; a Uint16 array of Length 3 is 6 bytes, two per element.
            Assert.Equal(12, ((IntSetting)Build(SettingValueType.Uint96Type)).BytesAmount);
            Assert.Equal(6, new Uint16ArraySetting(1, 1, "", "", SettingAccessLevel.ReadWrite) { Length = 3 }.BytesAmount);
        }

        [Fact]
        public void TorrelorNexusDateTimePacksAndUnpacks()
        {
            var packed = new TorrelorNexusDateTime(new DateTime(2023, 5, 6, 7, 8, 9));
            string bits = packed.YearsBitString + packed.MonthsBitString + packed.DaysBitString
                + packed.HoursBitString + packed.MinutesBitString + packed.SecondsBitString;
            // The six bit strings are joined and cut into four 8-bit chunks, most significant
            // first, which needs at least 32 characters.
            byte[] b = Enumerable.Range(0, 4).Select(i => Convert.ToByte(bits.Substring(8 * i, 8), 2)).ToArray();

            // Register order on the wire: the low word first.
            var unpacked = new TorrelorNexusDateTime(b[2], b[3], b[0], b[1]);

            Assert.Equal("06.05.2023 07:08:09", unpacked.DateTimeString);
        }

        [Fact]
        public void BitMaskRecalculatesBitsFromValueAndBack()
        {
            var mask = new Bit8MaskSetting(1, 1, "", "", SettingAccessLevel.ReadWrite) { DefaultValue = 5 };
            // Only bits 0, 1, 2 and 7 are enabled; bit 3 stays disabled.
            foreach (var bit in mask.ListOfBits.Where(b => b.Index < 3 || b.Index == 7))
                bit.Enabled = true;
            mask.ListOfBits[0].Description = "Авария";

            mask.SetCurrentValue((byte)0x81);

            // The default 5 is binary 101, so bits 0 and 2 are true; the disabled bit 3 still gets
            // a default of false.
            Assert.Equal(new[] { true, false, true, false }, mask.ListOfBits.Where(b => b.Index < 4).Select(b => b.DefaultValue));
            // 0x81 is 1000 0001, so bits 0 and 7 are true. The enabled bits 1 and 2 get false,
            // while the disabled bit 3 gets null.
            Assert.Equal(new bool?[] { true, false, false, null, true }, mask.ListOfBits.Where(b => b.Index < 4 || b.Index == 7).Select(b => b.CurrentValue));
            // The text has one line per enabled bit in index order (0, 1, 2, 7). Each line is the
            // bit's value, followed by " - " and the description where the bit has one.
            Assert.Equal(string.Join(Environment.NewLine, "1 - Авария", "0", "0", "1"), mask.StringCurrentValue);
        }

        [Fact]
        public void GroupCopyCopiesItsSettings()
        {
            var group = new Group(1, "Группа");
            var types = new[] { SettingValueType.Uint8Type, SettingValueType.Uint96Type, SettingValueType.IpType, SettingValueType.Bit8MaskType,
                SettingValueType.Bit16MaskType, SettingValueType.Uint8ArrayType, SettingValueType.Uint16ArrayType, SettingValueType.EnumType };
            group.LstSettings.AddRange(types.Select(t => Build(t, 40)));
            group.Id = 7;
            var enumSetting = (EnumSetting)group.LstSettings.Last();
            enumSetting.LstOfPossibleValues.Add(2);
            enumSetting.DefaultValue = 2;

            var copy = group.Copy();

            // "(копия)" is appended with no space.
            Assert.Equal("Группа(копия)", copy.Name);
            Assert.Equal(types, copy.LstSettings.Select(s => s.Type).ToArray());
            Assert.All(copy.LstSettings, s => Assert.Equal((40, 7), (s.Id, s.GroupId)));
            // Under Intersect's default comparer, no setting of the copy equals one of the
            // original.
            Assert.Empty(copy.LstSettings.Intersect(group.LstSettings));
            Assert.Equal("2|2", copy.LstSettings.Last().StringDefaultValue + "|" + ((EnumSetting)copy.LstSettings.Last()).LstOfPossibleValues.Single());
        }
    }
}
