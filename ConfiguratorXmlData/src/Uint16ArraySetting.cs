namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    using System.Text;
    using System.Windows;
    #endregion

    /// <summary>
    /// Класс настройки содержащий массив двух-байтовых (uint-16) значений
    /// </summary>
    public class Uint16ArraySetting : IntSetting
    {
        /// <summary>
        /// Были ли получены значения с контроллера
        /// </summary>
        private bool _hasValues;

        /// <summary>
        /// Создает экземпляр класса Uint16ArraySetting — настройки для устройства КСАУТП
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
        public Uint16ArraySetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Uint16ArrayType)
        {
            // The array always has at least one element; Length is 1 until it is set.
            _ushortCurrentValues = new ushort[1];

            // The flag, not a null check, records whether anything has been received.
            _hasValues = false;
        }

        /// <summary>
        /// Длина массива значений
        /// </summary>
        public ushort Length
        {
            get
            {
                return (ushort)_ushortCurrentValues.Length;
            }

            set
            {
                // Zero is ignored, so the array never becomes empty.
                if (value >= 1)
                {
                    if (_ushortCurrentValues.Length < value)
                    {
                        // Growing keeps existing values and zero-fills the new elements.
                        Array.Resize(ref _ushortCurrentValues, value);
                    }
                    else if (value < _ushortCurrentValues.Length)
                    {
                        // Shrinking keeps only the first value elements.
                        ushort[] tmpArray = new ushort[value];
                        for (int i = 0; i < value; ++i)
                        {
                            tmpArray[i] = _ushortCurrentValues[i];
                        }

                        _ushortCurrentValues = tmpArray;
                    }
                }
            }
        }

        /// <summary>
        /// Определяет есть ли значения в текущих значениях
        /// </summary>
        public bool HasCurrentValue
        {
            // The array exists from construction on, so the received-values flag tells whether data
            // arrived.
            get { return _hasValues; }
        }

        /// <summary>
        /// Получает текущее значение настройки
        /// </summary>
        public ushort GetCurrentValue(int index)
        {
            // A negative index passes this check and the array access throws
            // IndexOutOfRangeException.
            if (index < _ushortCurrentValues.Length)
            {
                return _ushortCurrentValues[index];
            }
            else
            {
                throw new Exception("Индекс выходит за границы масива");
            }
        }

        /// <summary>
        /// Установить текущее значение при разборе пакета
        /// </summary>
        /// <param name="value">Значение полученное в виде массива двух-байтовых значений</param>
        public override void SetCurrentValue(object value)
        {
            // The value must be a ushort array. If it is longer than Length, the method throws
            // after writing the elements that fit.
            ushort[] arr = (ushort[])value;

            for (int i = 0; i < arr.Length; i++)
            {
                SetCurrentValue(i, arr[i]);
            }
        }

        /// <summary>
        /// Установить текущее значение при разборе пакета
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <param name="value">Значение полученное в виде двух-байтового значения</param>
        public void SetCurrentValue(int index, ushort value)
        {
            if (index < _ushortCurrentValues.Length)
            {
                _ushortCurrentValues[index] = value;
                // A single element write marks the whole array as received.
                _hasValues = true;
            }
            else
            {
                throw new Exception("Индекс выходит за границы масива");
            }
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public ushort DefaultValue
        {
            get { return GetUInt16Value(_defaultValue); }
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
            Uint16ArraySetting settingCopy = new Uint16ArraySetting(
                this.Id,
                this.ModbusAddress,
                this.Name,
                this.Description,
                this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            // Length is copied so the array size matches; the values themselves are not copied.
            settingCopy.Length = this.Length;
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
                if (_hasValues == false)
                {
                    return "Нет значения";
                }
                else
                {
                    StringBuilder sb = new StringBuilder();

                    for (int i = 0; i < _ushortCurrentValues.Length; i++)
                    {
                        sb.Append(GetStringValue(i));

                        if (i != _ushortCurrentValues.Length - 1)
                        {
                            sb.Append(" ");
                        }
                    }

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Получает строковое значение
        /// </summary>
        public string GetStringValue(int index)
        {
            if (index >= _ushortCurrentValues.Length)
            {
                throw new Exception("Индекс выходит за границы масива");
            }

            if (this.ValueDisplayFormat == ValueDisplayFormat.Hex)
            {
                // "X" gives uppercase hex without padding, e.g. 255 becomes "FF".
                string s = _ushortCurrentValues[index].ToString("X");

                // Padding to four digits gives each word a fixed width: 255 displays as 0x00FF.
                s = s.PadLeft(4, '0');

                return s.Insert(0, "0x");
            }
            else if (this.ValueDisplayFormat == ValueDisplayFormat.Dec)
            {
                return _ushortCurrentValues[index].ToString();
            }

            // Any display format other than Hex or Dec yields an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Количество байт, необходимое для хранения настройки
        /// </summary>
        public override int BytesAmount
        {
            // Each element is two bytes.
            get { return 2 * Length; }
        }
    }
}
