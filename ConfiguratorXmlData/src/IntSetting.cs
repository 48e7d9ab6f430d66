namespace ConfiguratorXmlData
{
    #region using ...
    using System;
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

        /// <summary>
        /// Значение в формате отображения
        /// </summary>
        protected string GetFormattedValue(object value)
        {
            if (ValueDisplayFormat == ValueDisplayFormat.Dec)
                return value.ToString();

            // Hex and Bin show the bit pattern BytesAmount bytes wide, so a signed -2 in one byte
            // gives 0xFE and 0b11111110.
            ulong bits = _signed ? unchecked((ulong)Convert.ToInt64(value)) : Convert.ToUInt64(value);

            if (ValueDisplayFormat == ValueDisplayFormat.Hex)
                return bits.ToString("X16").Substring(16 - 2 * BytesAmount).Insert(0, "0x");

            return UlongToBinaryStringConverter.Convert(bits).Substring(64 - 8 * BytesAmount).Insert(0, "0b");
        }
    }
}
