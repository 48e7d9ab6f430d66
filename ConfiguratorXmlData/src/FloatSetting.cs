namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    #endregion

    /// <summary>
    /// Класс настройки содержащий значение с плавающей точкой (float)
    /// </summary>
    public class FloatSetting : Setting
    {
        /// <summary>
        /// Создает экземпляр класса FloatSetting — настройки для устройства КСАУТП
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
        public FloatSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.FloatType)
        {
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public float DefaultValue
        {
            get { return Convert.ToSingle(_defaultValue); }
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
        /// Получить текущее значение для вывода в строку состояния
        /// </summary>
        public override string StringCurrentValue
        {
            get { return _currentValue == null ? "" : Convert.ToSingle(_currentValue).ToString(); }
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public override Setting Copy()
        {
            FloatSetting settingCopy = new FloatSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            return settingCopy;
        }
    }
}
