namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    using System.Collections.Generic;
    using System.Windows;
    #endregion

    /// <summary>
    /// Класс настройки, где значение-переменная вмещает в себя множество логических переменных
    /// Перевод значений из переменной в логические и обратно ложится на плечи разработчика
    /// </summary>
    public class Bit16MaskSetting : BitMaskSetting
    {
        /// <summary>
        /// Создает экземпляр класса Bit16MaskSetting — настройки для устройства КСАУТП
        /// </summary>
        /// <param name="id">
        /// Id настройки. Внутренний идентификатор для хранения в бинарном формате
        /// </param>
        /// <param name="modbusAddress">
        /// Адрес настройки. По этому адресу происходит обмен информацией с контроллером
        /// </param>
        /// <param name="name">
        /// Имя настройки отображаемое в дереве
        /// </param>
        /// <param name="description">
        /// Текст для вывода в строке состояния конфигуратора
        /// </param>
        /// <param name="accessLevel">
        /// Уровень доступа к настройке, необходим для блокированного доступа низкоуровневым пользователям
        /// </param>
        public Bit16MaskSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Bit16MaskType)
        {
            // Bit i gets index i, counted from the least significant end of the 16-bit word.
            for (int i = 0; i < 16; i++)
            {
                ListOfBits.Add(new MaskBit(i));
            }
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public ushort DefaultValue
        {
            get { return GetUInt16Value(_defaultValue); }

            set
            {
                _defaultValue = value;
                // Setting the default value immediately refreshes every bit's DefaultValue.
                RecalculateBitsOfDefaultValue();
            }
        }

        /// <summary>
        /// Свойство обертка, для получения RealValue
        /// </summary>
        public ushort RealValue
        {
            get { return GetUInt16Value(_realValue); }
            set { _realValue = value; }
        }

        /// <summary>
        /// Получить значение по умолчанию для вывода в строку состояния
        /// </summary>
        public override string StringDefaultValue
        {
            get { return DefaultValue.ToString(); }
        }

        public override Setting Copy()
        {
            Bit16MaskSetting settingCopy = new Bit16MaskSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            // Bit copies replace the fresh bits made by the constructor, so per-bit flags and
            // descriptions are kept.
            settingCopy.ListOfBits = GetCopyOfBits();

            return settingCopy;
        }

        private List<MaskBit> GetCopyOfBits()
        {
            List<MaskBit> newList = new List<MaskBit>();
            for (int i = 0; i < 16; ++i)
            {
                newList.Add(this.ListOfBits[i].Copy());
            }

            return newList;
        }

        /// <summary>
        /// Пересчитывает свойство Default Values каждого бита маски. 
        /// Значения по умолчанию обновляются на основе значения по умолчанию настройки
        /// </summary>
        public override void RecalculateBitsOfDefaultValue()
        {
            // The cast requires a boxed ushort in _defaultValue. The string is padded to 16
            // characters, most significant bit first, e.g. 0x0101 becomes "0000000100000001".
            var bits = Convert.ToString((ushort)_defaultValue, 2).PadLeft(16, '0');

            for (int i = 0; i < 16; ++i)
            {
                // Position 15 - Index selects bit Index: bit 0 is the last character and bit 8 is
                // position 7.
                ListOfBits[i].DefaultValue = bits[15 - ListOfBits[i].Index] == '1';
            }
        }

        /// <summary>
        /// Пересчитывает свойство Current Values каждого бита маски. 
        /// Текущие значения обновляются на основе значения, пришедшего от контроллера
        /// </summary>
        public override void RecalculateBitsOfCurrentValue()
        {
            // A null current value leaves the bits as they were.
            if (_currentValue != null)
            {
                var bits = Convert.ToString((ushort)_currentValue, 2).PadLeft(16, '0');

                for (int i = 0; i < 16; ++i)
                {
                    // Only enabled bits receive the decoded value.
                    if (ListOfBits[i].Enabled)
                    {
                        ListOfBits[i].CurrentValue = bits[15 - ListOfBits[i].Index] == '1';
                    }
                }
            }
        }
    }
}
