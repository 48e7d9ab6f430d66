/*
 * Represents an unsigned 64-bit setting on top of IntSetting. The current, default and real values
 * live in inherited fields, and each one is read back as ulong through GetUInt64Value. The current
 * value is formatted in decimal, hex or binary according to ValueDisplayFormat. Copy clones the
 * configuration part of the setting.
 */
using System;
using System.Text;

namespace ConfiguratorXmlData
{
    public class Uint64Setting : IntSetting
    {
        #region -- Public methods --

        public Uint64Setting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Uint64Type)
        {
            // This runs after the base constructor, so it overrides whatever the base left in
            // _signed.
            _signed = false;
        }

        /// <summary>
        /// There is no setter here, so this class only reads _currentValue.
        /// </summary>
        public ulong CurrentValue
        {
            get { return GetUInt64Value(_currentValue); }
        }

        public ulong DefaultValue
        {
            get { return GetUInt64Value(_defaultValue); }
            set { _defaultValue = value; }
        }

        public ulong RealValue
        {
            get { return GetUInt64Value(_realValue); }
            set { _realValue = value; }
        }

        public override string StringDefaultValue
        {
            get { return DefaultValue.ToString(); }
        }

        public override string StringCurrentValue
        {
            get
            {
                // The null check comes before any formatting, so a setting that has no value yet
                // shows "Нет значения" rather than a number.
                if (_currentValue == null)
                    return "Нет значения";

                if (ValueDisplayFormat == ValueDisplayFormat.Hex)
                {
                    // Hex pads to 16 digits, one per nibble; 255 becomes "0x00000000000000FF".
                    var str = CurrentValue.ToString("X");
                    str = str.PadLeft(16, '0');
                    return str.Insert(0, "0x");
                }

                if (ValueDisplayFormat == ValueDisplayFormat.Bin)
                {
                    // The converter already returns all 64 bits, so the padding never adds
                    // anything. For example 5 becomes "0b" followed by 61 zeros and then "101".
                    var str = UlongToBinaryStringConverter.Convert(CurrentValue);
                    str = str.PadLeft(64, '0');
                    return str.Insert(0, "0b");
                }

                return CurrentValue.ToString();
            }
        }

        /// <summary>
        /// The initializer copies configuration and limits, but not current or real values, so the
        /// copy starts without those readings.
        /// </summary>
        public override Setting Copy()
        {
            return new Uint64Setting(Id, ModbusAddress, Name, Description, AccessLevel)
            {
                DefaultValue = DefaultValue,
                GroupId = GroupId,
                DeviceId = DeviceId,
                UpdateInterval = UpdateInterval,
                WriteManuallyOnly = WriteManuallyOnly,
                ShowChart = ShowChart,
                MinValue = MinValue,
                MaxValue = MaxValue,
            };
        }

        /// <summary>
        /// Eight bytes matches the 64-bit width of the value and of the hex and binary padding
        /// above.
        /// </summary>
        public override int BytesAmount
        {
            get { return 8; }
        }

        #endregion
    }
}
