namespace ConfiguratorXmlData
{
    #region using ...
    using System.Collections.Generic;
    using System.Text;
    using System.Windows;
    #endregion

    /// <summary>
    /// Класс настройки, где значение-переменная вмещает в себя множество логических переменных
    /// Перевод значений из переменной в логические и обратно ложится на плечи разработчика
    /// </summary>
    public abstract class BitMaskSetting : Setting
    {
        /// <summary>
        /// Количество бит в настройке. 8 или 16
        /// </summary>
        int _bitsAmount;

        /// <summary>
        /// Биты маски
        /// </summary>
        private List<MaskBit> _listOfBits;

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
        protected BitMaskSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel, SettingValueType valueType)
            : base(id, modbusAddress, name, description, accessLevel, valueType)
        {
            // Starts empty; the derived constructor fills it with one MaskBit per bit, and
            // StringCurrentValue indexes it up to _bitsAmount without a bounds check.
            _listOfBits = new List<MaskBit>();

            // Any value type other than Bit8MaskType is treated as a 16-bit mask, so _bitsAmount
            // is only ever 8 or 16.
            if (valueType == SettingValueType.Bit8MaskType)
            {
                _bitsAmount = 8;
            }
            else
            {
                _bitsAmount = 16;
            }
        }

        public List<MaskBit> ListOfBits
        {
            get { return _listOfBits; }
            // A replacement list must hold at least _bitsAmount entries, or StringCurrentValue and
            // the recalculation loops throw when they index it.
            set { _listOfBits = value; }
        }

        /// <summary>
        /// Пересчитывает свойство Default Values каждого бита маски. 
        /// Значения по умолчанию обновляются на основе значения по умолчанию настройки
        /// </summary>
        public abstract void RecalculateBitsOfDefaultValue();

        /// <summary>
        /// Пересчитывает свойство Current Values каждого бита маски. 
        /// Текущие значения обновляются на основе значения, пришедшего от контроллера
        /// </summary>
        public abstract void RecalculateBitsOfCurrentValue();

        /// <summary>
        /// Получает текущие значения маски в формате строки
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
                    StringBuilder stringBuilder = new StringBuilder();

                    // Only enabled bits that already have a current value are listed; disabled or
                    // unread bits are skipped entirely.
                    for (int i = 0; i < _bitsAmount; i++)
                    {
                        if (ListOfBits[i].Enabled && ListOfBits[i].CurrentValue.HasValue == true)
                        {
                            stringBuilder.Append(ListOfBits[i].CurrentValue.Value == true ? "1" : "0");

                            // Appending an empty string leaves the line as just "1" or "0" when
                            // the bit has no description.
                            if (string.IsNullOrEmpty(ListOfBits[i].Description))
                            {
                                stringBuilder.Append("");
                            }
                            else
                            {
                                stringBuilder.Append(" - ");
                                stringBuilder.Append(ListOfBits[i].Description);
                            }

                            // A line break follows every listed bit except the one at the last
                            // position, so if the last bit is disabled or unread the text ends
                            // with a line break.
                            if (i != _bitsAmount - 1)
                                stringBuilder.AppendLine();
                        }
                    }

                    return stringBuilder.ToString();
                }
            }
        }

        /// <summary>
        /// Установить текущее значение при разборе пакета
        /// </summary>
        /// <param name="value">Значение полученное в виде байта</param>
        public override void SetCurrentValue(object value)
        {
            // The raw value must be stored before recalculating, because the recalculation reads
            // _currentValue to split it into bits.
            _currentValue = value;

            RecalculateBitsOfCurrentValue();
        }
    }
}
