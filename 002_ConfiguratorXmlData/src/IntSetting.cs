namespace ConfiguratorXmlData
{
    #region using ...
    using System.Windows;
    #endregion

    /// <summary>
    /// Base for integer-valued settings: display format, optional limits and storage size in bytes.
    /// </summary>
    public abstract class IntSetting : Setting
    {
        /// <summary>
        /// Знаковое или беззнаковое число
        /// </summary>
        protected bool _signed;

        public IntSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel, SettingValueType valueType)
            : base(id, modbusAddress, name, description, accessLevel, valueType)
        {
            // Values display in decimal until the format is changed.
            ValueDisplayFormat = ValueDisplayFormat.Dec;

            // Null limits mean the range is not restricted here.
            MaxValue = null;
            MinValue = null;
        }

        /// <summary>
        /// Свойство обертка, получает знаковое или беззнаковое число
        /// </summary>
        public bool Signed
        {
            get { return _signed; }
        }

        /// <summary>
        /// Формат отображения value уставки
        /// </summary>
        public ValueDisplayFormat ValueDisplayFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public double? MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        public double? MinValue
        {
            get;
            set;
        }

        /// <summary>
        /// Количество байт, необходимое для хранения настройки
        /// </summary>
        public abstract int BytesAmount { get; }
    }
}
