/*
 * Holds an unsigned 16-bit setting whose boxed current and default values go through the base
 * class GetUInt16Value, so a boxed byte, int or ushort all read as ushort. An unread current value
 * shows as "", while an unset default reads as 0.
 */
namespace ConfiguratorXmlData
{
    /// <summary>
    /// Setting for an unsigned 16-bit value occupying two bytes of the device map.
    /// </summary>
    public class Uint16Setting : IntSetting
    {
        #region -- Public methods --

        public Uint16Setting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Uint16Type)
        {
            _signed = false;
        }

        public ushort CurrentValue
        {
            // Convert.ToUInt16 throws OverflowException on a negative value or one above 65535,
            // such as a boxed int of -1, so anything stored must lie in 0..65535.
            get { return GetUInt16Value(_currentValue); }
        }

        public ushort DefaultValue
        {
            get { return GetUInt16Value(_defaultValue); }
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
            // The copy keeps limits and configuration but gets no current value.
            return new Uint16Setting(Id, ModbusAddress, Name, Description, AccessLevel)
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
