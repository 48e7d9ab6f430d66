namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    #endregion

    /// <summary>
    /// Класс настройки содержащий дату и время в секундах от 01.01.1970 (uint)
    /// </summary>
    public class UnixTimestampSetting : Setting
    {
        /// <summary>
        /// Создает экземпляр класса UnixTimestampSetting — настройки для устройства КСАУТП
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
        public UnixTimestampSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.UnixTimestamp)
        {
        }

        /// <summary>
        /// Отображать только время, без даты
        /// </summary>
        public bool UseTimeOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Получить значение по умолчанию для вывода в строку состояния
        /// </summary>
        public override string StringDefaultValue
        {
            get { return GetString(GetUInt32Value(_defaultValue)); }
        }

        /// <summary>
        /// Получить текущее значение для вывода в строку состояния
        /// </summary>
        public override string StringCurrentValue
        {
            get { return _currentValue == null ? "" : GetString(GetUInt32Value(_currentValue)); }
        }

        private string GetString(uint seconds)
        {
            // The seconds are shown as they count, with no time zone shift: 3600 gives
            // 01.01.1970 01:00:00.
            DateTime value = new DateTime(1970, 1, 1).AddSeconds(seconds);

            return value.ToString(UseTimeOnly ? "HH:mm:ss" : "dd.MM.yyyy HH:mm:ss");
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public override Setting Copy()
        {
            UnixTimestampSetting settingCopy = new UnixTimestampSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.UseTimeOnly = this.UseTimeOnly;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            return settingCopy;
        }
    }
}
