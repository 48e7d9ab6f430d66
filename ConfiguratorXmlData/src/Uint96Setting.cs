namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    using System.Numerics;
    using System.Windows;
    #endregion

    /// <summary>
    /// Класс настройки содержащий 96-битное беззнаковое значение
    /// </summary>
    public class Uint96Setting : IntSetting
    {
        /// <summary>
        /// Создает экземпляр класса Uint96Setting — настройки для устройства КСАУТП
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
        public Uint96Setting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Uint96Type)
        {
            _signed = false;
        }

        /// <summary>
        /// Свойство обертка, для получения CurrentValue
        /// </summary>
        public BigInteger CurrentValue
        {
            // The stored object is converted to a BigInteger each time the property is read.
            get { return GetBigIntegerValue(_currentValue); }
            set { _currentValue = value; }
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public BigInteger DefaultValue
        {
            get { return GetBigIntegerValue(_defaultValue); }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Получить значение по умолчанию для вывода в строку состояния
        /// </summary>
        public override string StringDefaultValue
        {
            get { return DefaultValue.ToString(); }
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public override Setting Copy()
        {
            Uint96Setting settingCopy = new Uint96Setting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            // Only the default value and the configuration are copied; the current value is not.
            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;

            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            return settingCopy;
        }

        /// <summary>
        /// Получить текущее значение для вывода в строку состояния
        /// </summary>
        public override string StringCurrentValue
        {
            get
            {
                if (_currentValue == null)
                {
                    return "Нет значения";
                }
                else
                {
                    if (this.ValueDisplayFormat == ValueDisplayFormat.Hex)
                    {
                        // BigInteger's "X" output may carry a leading 0 to keep the sign positive,
                        // e.g. 255 gives "0FF".
                        string s = CurrentValue.ToString("X"); //вывод в hex формате

                        // 96 bits equal 24 hex digits, so 255 displays as
                        // 0x0000000000000000000000FF. A value with a leading sign digit of 0
                        // already fills 25 characters and is not padded further.
                        s = s.PadLeft(24, '0'); //дополнить нулями до 24 знаков

                        return s.Insert(0, "0x"); //добавить префикс 0x
                    }
                    else if (this.ValueDisplayFormat == ValueDisplayFormat.Dec)
                    {
                        return CurrentValue.ToString();
                    }

                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Количество байт, необходимое для хранения настройки
        /// </summary>
        public override int BytesAmount
        {
            // A 96-bit value occupies 12 bytes.
            get { return 12; }
        }
    }
}
