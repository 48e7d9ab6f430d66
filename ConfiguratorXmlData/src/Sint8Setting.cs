/*
 * Holds a signed one-byte setting. A current value may arrive boxed as sbyte from a read or as
 * byte from the value dialog, and both are turned into sbyte on get. The default, display strings
 * and Copy follow the same pattern as the other integer settings.
 */
using System;

namespace ConfiguratorXmlData
{
    /// <summary>
    /// Setting for a signed 8-bit value occupying one byte of the device map.
    /// </summary>
    public class Sint8Setting : IntSetting
    {
        #region -- Public methods --

        public Sint8Setting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Sint8Type)
        {
            _signed = true;
        }

        /// <summary>
        /// A byte above 127 is reinterpreted bit for bit instead of being passed to
        /// Convert.ToSByte, which would throw: 200 gives -56 and 255 gives -1.
        /// </summary>
        public sbyte CurrentValue
        {
            // The value dialog gives the unsigned pattern (byte), a read gives sbyte.
            get { return _currentValue is byte ? unchecked((sbyte)(byte)_currentValue) : Convert.ToSByte(_currentValue); }
        }

        public sbyte DefaultValue
        {
            // With no default set, null converts to 0, so StringDefaultValue shows "0".
            get { return Convert.ToSByte(_defaultValue); }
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
            return new Sint8Setting(Id, ModbusAddress, Name, Description, AccessLevel)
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
            get { return 1; }
        }

        #endregion
    }
}
