namespace ConfiguratorXmlData.SettingTypes
{
    #region using ...
    using System;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;
    #endregion

    /// <summary>
    /// Класс настройки использумой в протоколе ксауетис типа IP-адреса
    /// </summary>
    public class IpAddressSetting : IntSetting
    {
        /// <summary>
        /// Создает экземпляр класса IpAddressSetting — настройки для устройства КСАУТП  типа IP-адреса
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
        public IpAddressSetting(int id, ushort modbusAddress, string name, string description, SettingAccessLevel accessLevel)
            : base(id, modbusAddress, name, description, accessLevel, SettingValueType.IpType)
        {
            _signed = false;
        }

        /// <summary>
        /// Свойство обертка, для получения DefaultValue
        /// </summary>
        public uint DefaultValue
        {
            get { return GetUInt32Value(_defaultValue); }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Свойство обертка, для получения RealValue
        /// </summary>
        public uint RealValue
        {
            get { return GetUInt32Value(_realValue); }
            set { _realValue = value; }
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
            get
            {
                if (_currentValue == null)
                {
                    return "Нет значения";
                }

                StringBuilder sb = new StringBuilder();

                // Convert.ToUInt32 throws if the stored value is negative or larger than
                // uint.MaxValue.
                byte[] bytes = BitConverter.GetBytes(Convert.ToUInt32(_currentValue));

                //если система использует little endian порядок
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(bytes); //переворачиваем массив 

                // After the reversal bytes[0] is the most significant byte, so 0xC0A80001 displays
                // as 192.168.0.1.
                sb.Append(bytes[0].ToString());
                sb.Append('.');

                sb.Append(bytes[1].ToString());
                sb.Append('.');

                sb.Append(bytes[2].ToString());
                sb.Append('.');

                sb.Append(bytes[3].ToString());

                return sb.ToString();
            }
        }

        /// <summary>
        /// Создать копию настройки
        /// </summary>
        public override Setting Copy()
        {
            IpAddressSetting settingCopy = new IpAddressSetting(this.Id, this.ModbusAddress, this.Name, this.Description, this.AccessLevel);

            settingCopy.DefaultValue = this.DefaultValue;
            settingCopy.GroupId = this.GroupId;
            settingCopy.DeviceId = this.DeviceId;
            settingCopy.UpdateInterval = this.UpdateInterval;
            settingCopy.WriteManuallyOnly = this.WriteManuallyOnly;

            // Only the configuration is copied; the current value read from the controller is not.
            return settingCopy;
        }

        /// <summary>
        /// Количество байт, необходимое для хранения настройки
        /// </summary>
        public override int BytesAmount
        {
            // An IPv4 address occupies 4 bytes.
            get { return 4; }
        }
    }
}
