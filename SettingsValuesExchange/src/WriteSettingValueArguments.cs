using ConfiguratorXmlData;

namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет аргументы для записи значения настройки
    /// </summary>
    public class WriteSettingValueArguments
    {
        /// <summary>
        /// настройка, которую будем записывать
        /// </summary>
        public Setting SettingForWrite { get; set; }
        /// <summary>
        /// конкретное значение, которое будем записывать
        /// </summary>
        public object ValueForWrite { get; set; }
        /// <summary>
        /// адрес устройства в сети
        /// </summary>
        public byte SlaveId { get; set; }

        /// <summary>
        /// Bundles everything a write needs: the setting, the value to store and the slave address
        /// of the target device. Nothing is validated here.
        /// </summary>
        public WriteSettingValueArguments(Setting setting, object value, byte slaveId)
        {
            SettingForWrite = setting;
            ValueForWrite = value;
            SlaveId = slaveId;
        }
    }
}
