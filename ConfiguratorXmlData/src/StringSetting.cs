namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    #endregion

    /// <summary>
    /// Класс настройки содержащий строку
    /// </summary>
    public class StringSetting : Setting
    {
        /// <summary>
        /// Создает экземпляр класса StringSetting — настройки для устройства КСАУТП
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
        public StringSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.StringType)
        {
            // The same default length SettingTypesConverter gives a string setting.
            MaxLength = 32;
        }

        /// <summary>
        /// Максимальная длина строки в байтах; по ней считается количество регистров
        /// </summary>
        public int MaxLength
        {
            get;
            set;
        }

        /// <summary>
        /// Свойство обертка, для получения CurrentValue
        /// </summary>
        public string CurrentValue
        {
            // Convert gives "" for null, so no value reads as an empty string.
            get { return Convert.ToString(_currentValue); }
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public string DefaultValue
        {
            get { return Convert.ToString(_defaultValue); }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Получить значение по умолчанию для вывода в строку состояния
        /// </summary>
        public override string StringDefaultValue
        {
            get { return DefaultValue; }
        }

        /// <summary>
        /// Получить текущее значение для вывода в строку состояния
        /// </summary>
        public override string StringCurrentValue
        {
            get { return CurrentValue; }
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public override Setting Copy()
        {
            StringSetting settingCopy = new StringSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.MaxLength = this.MaxLength;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            return settingCopy;
        }
    }
}
