namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    #endregion

    /// <summary>
    /// Класс настройки содержащий дату и время в упакованном виде (TorrelorNexusDateTime)
    /// </summary>
    public class DateTimeSetting : Setting
    {
        /// <summary>
        /// Создает экземпляр класса DateTimeSetting — настройки для устройства КСАУТП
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
        public DateTimeSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.DateTimeType)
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
        /// Тип значения по умолчанию
        /// </summary>
        public DateTimeDefaultValueType DefaultValueType
        {
            get;
            set;
        }

        /// <summary>
        /// Значение по умолчанию, выбранное пользователем
        /// </summary>
        public DateTime DefaulDateTimeValue
        {
            get;
            set;
        }

        /// <summary>
        /// Свойство обертка, для получения CurrentValue
        /// </summary>
        public TorrelorNexusDateTime CurrentValue
        {
            get { return _currentValue as TorrelorNexusDateTime; }
        }

        /// <summary>
        /// Получить значение по умолчанию для вывода в строку состояния
        /// </summary>
        public override string StringDefaultValue
        {
            get
            {
                switch (DefaultValueType)
                {
                    case DateTimeDefaultValueType.Current:
                        return GetString(new TorrelorNexusDateTime(DateTime.Now));
                    case DateTimeDefaultValueType.Selected:
                        return GetString(new TorrelorNexusDateTime(DefaulDateTimeValue));
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Получить текущее значение для вывода в строку состояния
        /// </summary>
        public override string StringCurrentValue
        {
            get { return _currentValue == null ? "" : GetString(CurrentValue); }
        }

        private string GetString(TorrelorNexusDateTime value)
        {
            return UseTimeOnly ? value.TimeString : value.DateTimeString;
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public override Setting Copy()
        {
            DateTimeSetting settingCopy = new DateTimeSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.UseTimeOnly = this.UseTimeOnly;
            settingCopy.DefaultValueType = this.DefaultValueType;
            settingCopy.DefaulDateTimeValue = this.DefaulDateTimeValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            return settingCopy;
        }
    }
}
