using System.Collections.Generic;

namespace ConfiguratorXmlData
{
    /// <summary>
    /// Setting for an enumerated value: one byte chosen from a list of values with descriptions.
    /// </summary>
    public class EnumSetting : IntSetting
    {
        #region -- Public methods --

        public EnumSetting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.EnumType)
        {
            _signed = false;
            LstOfPossibleValues = new List<int>();
            LstOfValuesDescriptions = new List<string>();
        }

        /// <summary>
        /// Допустимые значения
        /// </summary>
        public List<int> LstOfPossibleValues { get; }

        /// <summary>
        /// Описания допустимых значений, по одному на каждое значение
        /// </summary>
        public List<string> LstOfValuesDescriptions { get; }

        public byte CurrentValue
        {
            get { return GetUInt8Value(_currentValue); }
        }

        public int DefaultValue
        {
            // Although declared as int, the value is read as an 8-bit value.
            get { return GetUInt8Value(_defaultValue); }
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

        /// <summary>
        /// The copy carries the default value, the value lists and configuration but not the
        /// current or real value.
        /// </summary>
        public override Setting Copy()
        {
            EnumSetting settingCopy = new EnumSetting(Id, ModbusAddress, Name, Description, AccessLevel)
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
            settingCopy.LstOfPossibleValues.AddRange(LstOfPossibleValues);
            settingCopy.LstOfValuesDescriptions.AddRange(LstOfValuesDescriptions);

            return settingCopy;
        }

        public override int BytesAmount
        {
            get { return 1; }
        }

        #endregion
    }
}
