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
    public class Bit8MaskSetting : BitMaskSetting
    {
        /// <summary>
        /// Создает экземпляр класса Bit8MaskSetting — настройки для устройства КСАУТП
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
        public Bit8MaskSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Bit8MaskType)
        {
            // Bit i gets index i, which is the bit number counted from the least significant end
            // in the recalculation methods.
            for (int i = 0; i < 8; i++)
            {
                ListOfBits.Add(new MaskBit(i));
            }
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public byte DefaultValue
        {
            get { return GetUInt8Value(_defaultValue); }

            set
            {
                _defaultValue = value;
                // Setting the default value immediately refreshes every bit's DefaultValue, so the
                // mask and its bits stay in step.
                RecalculateBitsOfDefaultValue();
            }
        }

        /// <summary>
        /// Свойство обертка, для получения RealValue
        /// </summary>
        public byte RealValue
        {
            get { return GetUInt8Value(_realValue); }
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
            Bit8MaskSetting settingCopy = new Bit8MaskSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;
            // The bits are replaced with copies after DefaultValue is set, so per-bit settings
            // such as Enabled and Description carry over instead of the fresh bits made by the
            // constructor.
            settingCopy.ListOfBits = GetCopyOfBits();

            return settingCopy;
        }

        private List<MaskBit> GetCopyOfBits()
        {
            List<MaskBit> newList = new List<MaskBit>();
            for (int i = 0; i < 8; ++i)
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
            // The cast requires _defaultValue to hold a boxed byte; a boxed value of any other
            // type throws InvalidCastException. The string is padded to 8 characters with the most
            // significant bit first, e.g. 5 becomes "00000101".
            var bits = Convert.ToString((byte)_defaultValue, 2).PadLeft(8, '0');

            for (int i = 0; i < 8; ++i)
            {
                // Position 7 - Index maps bit number to string position: with "00000101", bit 0
                // reads position 7 ('1') and bit 2 reads position 5 ('1').
                ListOfBits[i].DefaultValue = bits[7 - ListOfBits[i].Index] == '1';
            }
        }

        /// <summary>
        /// Пересчитывает свойство Current Values каждого бита маски. 
        /// Текущие значения обновляются на основе байтового значения, пришедшего от контроллера
        /// </summary>
        public override void RecalculateBitsOfCurrentValue()
        {
            // With no value read yet, the bits keep their previous current values.
            if (_currentValue != null)
            {
                var bits = Convert.ToString((byte)_currentValue, 2).PadLeft(8, '0');

                for (int i = 0; i < 8; ++i)
                {
                    // Disabled bits are left untouched, so their CurrentValue stays null unless
                    // set elsewhere.
                    if (ListOfBits[i].Enabled)
                    {
                        ListOfBits[i].CurrentValue = bits[7 - ListOfBits[i].Index] == '1';
                    }
                }
            }
        }
    }
}
