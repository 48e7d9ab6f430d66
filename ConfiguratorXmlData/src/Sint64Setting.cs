/*
 * Holds a signed 64-bit setting of eight bytes, converting its boxed values to long on every read
 * through Convert.ToInt64. The setter stores the default boxed as long; the current value arrives
 * only through SetCurrentValue in the base class.
 */
using System;

namespace ConfiguratorXmlData
{
    /// <summary>
    /// Setting for a signed 64-bit value occupying eight bytes of the device map.
    /// </summary>
    public class Sint64Setting : IntSetting
    {
        #region -- Public methods --

        public Sint64Setting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Sint64Type)
        {
            _signed = true;
        }

        public long CurrentValue
        {
            // Any boxed integer type converts. A ulong above 9223372036854775807 throws
            // OverflowException, and an unread value gives 0 here while StringCurrentValue gives
            // "".
            get { return Convert.ToInt64(_currentValue); }
        }

        public long DefaultValue
        {
            get { return Convert.ToInt64(_defaultValue); }
            set { _defaultValue = value; }
        }

        public override string StringDefaultValue
        {
            get { return DefaultValue.ToString(); }
        }

        public override string StringCurrentValue
        {
            get { return _currentValue == null ? "" : GetFormattedValue(CurrentValue); }
        }

        public override Setting Copy()
        {
            // The copy starts with no current or real value, so it shows one only after the next
            // read.
            return new Sint64Setting(Id, ModbusAddress, Name, Description, AccessLevel)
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

        public override int BytesAmount
        {
            get { return 8; }
        }

        #endregion
    }
}
