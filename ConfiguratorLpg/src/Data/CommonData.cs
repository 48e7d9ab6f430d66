using System.Collections.Generic;
using System.IO.Ports;

namespace ConfiguratorLpg.Data
{
    /// <summary>
    /// Общие данные приложения: настройки, исполнения устройств и порт, через который идет обмен.
    /// </summary>
    public class CommonData
    {
        private static readonly CommonData _accessInstance = new CommonData();

        /// <summary>
        /// Единственный экземпляр общих данных.
        /// </summary>
        public static CommonData AccessInstance
        {
            get { return _accessInstance; }
        }

        /// <summary>
        /// Интервал между попытками распознавания устройства, в секундах.
        /// </summary>
        public int RecognizingIntervalSeconds { get; set; }

        /// <summary>
        /// Адрес серийного номера в памяти устройства.
        /// </summary>
        public ushort ModbusAddressSerialNumber { get; set; }

        /// <summary>
        /// Адрес типа устройства в памяти устройства.
        /// </summary>
        public ushort ModbusAddressDeviceType { get; set; }

        /// <summary>
        /// Адрес флага режима энергосбережения.
        /// </summary>
        public ushort ModbusAddressPowerSavingMode { get; set; }

        /// <summary>
        /// Адрес флага принудительного включения энергосбережения.
        /// </summary>
        public ushort ModbusAddressSleepForced { get; set; }

        /// <summary>
        /// Путь к файлу с описанием исполнений устройств.
        /// </summary>
        public string DeviceXmlAddress { get; set; }

        /// <summary>
        /// Имя файла лога.
        /// </summary>
        public string LogFileName { get; set; }

        /// <summary>
        /// Исполнения устройств, прочитанные из файла.
        /// </summary>
        public List<LpgDevice> LstLpgDevices { get; set; }

        /// <summary>
        /// Порт, к которому подключено устройство.
        /// </summary>
        public SerialPort SerialPort { get; set; }
    }
}
