namespace ConfiguratorXmlData
{
    #region using ...
    using System;
    using System.Text;
    using System.Windows;
    #endregion

    /// <summary>
    /// Класс настройки содержащий массив байт (uint-8) значений
    /// </summary>
    public class Uint8ArraySetting : IntSetting
    {
        /// <summary>
        /// Были ли получены значения с контроллера
        /// </summary>
        private bool _hasValues;

        /// <summary>
        /// Создает экземпляр класса Uint8ArraySetting — настройки для устройства КСАУТП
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
        public Uint8ArraySetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.Uint8ArrayType)
        {
            // The array always has at least one element; Length is 1 until it is set.
            _byteCurrentValues = new byte[1];

            // The array exists from the start, so this flag, not a null check, shows whether
            // anything has been received.
            _hasValues = false;
        }

        /// <summary>
        /// Длина массива значений
        /// </summary>
        public ushort Length
        {
            get
            {
                return (ushort)_byteCurrentValues.Length;
            }
            set
            {
                // Zero is ignored, so the array never becomes empty.
                if (value >= 1)
                {
                    if (_byteCurrentValues.Length < value)
                    {
                        // Growing keeps the existing values and zero-fills the new tail.
                        Array.Resize(ref _byteCurrentValues, value);
                    }
                    else if (value < _byteCurrentValues.Length)
                    {
                        // Shrinking keeps the first value elements and drops the rest.
                        byte[] tmpArray = new byte[value];
                        for (int i = 0; i < value; ++i)
                        {
                            tmpArray[i] = _byteCurrentValues[i];
                        }

                        _byteCurrentValues = tmpArray;
                    }
                }
            }
        }

        /// <summary>
        /// Определяет есть ли значения в текущих значениях
        /// </summary>
        public bool HasCurrentValue
        {
            // The array is created in the constructor and Length never sets it to null, so the
            // received-values flag tells whether data arrived.
            get { return _hasValues; }
        }

        /// <summary>
        /// Получает текущее значение настройки
        /// </summary>
        public ushort GetCurrentValue(int index)
        {
            // A negative index passes this check and the array access throws
            // IndexOutOfRangeException.
            if (index < _byteCurrentValues.Length)
            {
                return _byteCurrentValues[index];
            }
            else
            {
                throw new Exception("Индекс выходит за границы масива");
            }
        }

        /// <summary>
        /// Установить текущее значение при разборе пакета
        /// </summary>
        /// <param name="value">Значение полученное в виде массива байт</param>
        public override void SetCurrentValue(object value)
        {
            // The value must be a byte array; any other type throws InvalidCastException. An array
            // longer than Length throws partway through, after the earlier elements have been
            // written.
            byte[] arr = (byte[])value;

            for (int i = 0; i < arr.Length; i++)
            {
                SetCurrentValue(i, arr[i]);
            }
        }

        /// <summary>
        /// Установить текущее значение при разборе пакета
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <param name="value">Значение полученное в виде байт</param>
        public void SetCurrentValue(int index, byte value)
        {
            if (index < _byteCurrentValues.Length)
            {
                _byteCurrentValues[index] = value;
                // Writing a single element is enough to mark the whole setting as received.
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
            // Although declared as ushort, the value is read as an 8-bit value.
            get { return GetUInt8Value(_defaultValue); }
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
            Uint8ArraySetting settingCopy = new Uint8ArraySetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            // Length is copied so the copy has an array of the same size; its elements start at
            // zero and the received-values flag starts false.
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

                    for (int i = 0; i < _byteCurrentValues.Length; i++)
                    {
                        sb.Append(GetStringValue(i));

                        // Values are separated by single spaces with no trailing space, e.g. "1 2
                        // 255".
                        if (i != _byteCurrentValues.Length - 1)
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
            if (index >= _byteCurrentValues.Length)
            {
                throw new Exception("Индекс выходит за границы масива");
            }

            if (this.ValueDisplayFormat == ValueDisplayFormat.Hex)
            {
                // "X" gives uppercase hex without padding, so 10 becomes "A".
                string s = _byteCurrentValues[index].ToString("X");

                // Padding to two digits gives every byte a fixed width: 10 displays as 0x0A.
                s = s.PadLeft(2, '0');

                return s.Insert(0, "0x");
            }
            else if (this.ValueDisplayFormat == ValueDisplayFormat.Dec)
            {
                return _byteCurrentValues[index].ToString();
            }

            // Any display format other than Hex or Dec yields an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Количество байт, необходимое для хранения настройки
        /// </summary>
        public override int BytesAmount
        {
            // One byte per element, so the byte count equals the element count.
            get { return Length; }
        }
    }
}
