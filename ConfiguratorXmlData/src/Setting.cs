namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    using System.Numerics;
    #endregion

    /// <summary>
    /// Базовый класс настройки устройства: общие свойства и хранение значений
    /// </summary>
    public abstract class Setting
    {
        /// <summary>
        /// Текущее значение, полученное с контроллера; null — значение еще не получено
        /// </summary>
        protected object _currentValue;

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        protected object _defaultValue;

        /// <summary>
        /// Реальное значение; null — не задано
        /// </summary>
        protected object _realValue;

        /// <summary>
        /// Текущие значения настройки-массива байт
        /// </summary>
        protected byte[] _byteCurrentValues;

        /// <summary>
        /// Текущие значения настройки-массива двух-байтовых значений
        /// </summary>
        protected ushort[] _ushortCurrentValues;

        /// <summary>
        /// Создает экземпляр класса Setting — настройки для устройства КСАУТП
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
        /// <param name="valueType">
        /// Тип настройки (int uint bool float ip)
        /// </param>
        protected Setting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel, SettingValueType valueType)
        {
            Id = id;
            ModbusAddress = modbusAddress;
            Name = name;
            Description = description;
            AccessLevel = accessLevel;
            Type = valueType;
        }

        public int Id { get; }

        public ushort ModbusAddress { get; }

        public string Name { get; }

        public string Description { get; }

        public SettingAccessLevel AccessLevel { get; }

        public SettingValueType Type { get; }

        public int GroupId { get; set; }

        public int DeviceId { get; set; }

        /// <summary>
        /// Период опроса настройки; 0 — настройка не опрашивается
        /// </summary>
        public int UpdateInterval { get; set; }

        public bool WriteManuallyOnly { get; set; }

        public bool ShowChart { get; set; }

        /// <summary>
        /// Время последнего получения или записи значения
        /// </summary>
        public DateTime LastTimeUpdate { get; set; }

        public object CurrentValue
        {
            get { return _currentValue; }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
        }

        public object RealValue
        {
            get { return _realValue; }
        }

        public bool HasRealValue
        {
            get { return _realValue != null; }
        }

        public bool HasCurrentValue
        {
            get { return _currentValue != null; }
        }

        /// <summary>
        /// Получить текущее значение для вывода в строку состояния
        /// </summary>
        public abstract string StringCurrentValue { get; }

        /// <summary>
        /// Получить значение по умолчанию для вывода в строку состояния
        /// </summary>
        public abstract string StringDefaultValue { get; }

        /// <summary>
        /// Установить текущее значение при разборе пакета
        /// </summary>
        public virtual void SetCurrentValue(object value)
        {
            // A non-null value is what HasCurrentValue reports as present.
            _currentValue = value;
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public abstract Setting Copy();

        // The converters below take whatever integer type was boxed (a read stores a byte, a
        // dialog may give an int) and give 0 for null.
        protected byte GetUInt8Value(object value)
        {
            return Convert.ToByte(value);
        }

        protected ushort GetUInt16Value(object value)
        {
            return Convert.ToUInt16(value);
        }

        protected uint GetUInt32Value(object value)
        {
            return Convert.ToUInt32(value);
        }

        protected ulong GetUInt64Value(object value)
        {
            return Convert.ToUInt64(value);
        }

        protected BigInteger GetBigIntegerValue(object value)
        {
            if (value is BigInteger)
                return (BigInteger)value;

            return new BigInteger(Convert.ToDecimal(value));
        }
    }
}
