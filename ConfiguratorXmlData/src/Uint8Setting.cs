/*
 * Holds an unsigned one-byte setting, reading its boxed current and default values back through
 * GetUInt8Value so that any integer type in 0..255 is accepted. StringCurrentValue gives "" until
 * a value is read and otherwise hands the byte to GetFormattedValue.
 */
namespace ConfiguratorXmlData
{
    /// <summary>
    /// Setting for an unsigned 8-bit value occupying one byte of the device map.
    /// </summary>
    public class Uint8Setting : IntSetting
    {
        #region -- Public methods --

        public Uint8Setting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Uint8Type)
        {
            _signed = false;
        }

        public byte CurrentValue
        {
            // A boxed -1 or 256 makes Convert.ToByte throw OverflowException. Null gives 0, which
            // is why StringCurrentValue checks _currentValue first.
            get { return GetUInt8Value(_currentValue); }
        }

        public byte DefaultValue
        {
            get { return GetUInt8Value(_defaultValue); }
            // Boxed as a byte, so the getter converts it without range risk, and Copy passes it on
            // unchanged.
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
            return new Uint8Setting(Id, ModbusAddress, Name, Description, AccessLevel)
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
