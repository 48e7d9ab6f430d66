/*
 * Stores a signed 16-bit setting, keeping its current and default values boxed and converting them
 * back to short on each get. A read may box a short and the value dialog a ushort, so both must be
 * accepted. The display strings and Copy rely on members inherited from IntSetting.
 */
using System;

namespace ConfiguratorXmlData
{
    /// <summary>
    /// Setting for a signed 16-bit value occupying two bytes of the device map.
    /// </summary>
    public class Sint16Setting : IntSetting
    {
        #region -- Public methods --

        public Sint16Setting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Sint16Type)
        {
            _signed = true;
        }

        /// <summary>
        /// Convert.ToInt16 would throw OverflowException for a ushort above 32767, so that case is
        /// reinterpreted bit for bit: 65535 gives -1 and 32768 gives -32768. Null still gives 0.
        /// </summary>
        public short CurrentValue
        {
            // The value dialog gives the unsigned pattern (ushort), a read gives short.
            get { return _currentValue is ushort ? unchecked((short)(ushort)_currentValue) : Convert.ToInt16(_currentValue); }
        }

        public short DefaultValue
        {
            get { return Convert.ToInt16(_defaultValue); }
            set { _defaultValue = value; }
        }

        public override string StringDefaultValue
        {
            get { return DefaultValue.ToString(); }
        }

        public override string StringCurrentValue
        {
            // An unread value shows as an empty string, not as 0.
            get { return _currentValue == null ? "" : GetFormattedValue(CurrentValue); }
        }

        public override Setting Copy()
        {
            return new Sint16Setting(Id, ModbusAddress, Name, Description, AccessLevel)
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
            get { return 2; }
        }

        #endregion
    }
}
