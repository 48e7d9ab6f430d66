using ConfiguratorXmlData;

namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет модель регистра настроек
    /// </summary>
    public class MapOfRegisters
    {
        /// <summary>
        /// название модели регистра
        /// </summary>
        public string MapOfRegistersName { get; set; }
        /// <summary>
        /// к какому устройству относится модель регистра
        /// </summary>
        public string DeviceName { get; set; }
        /// <summary>
        /// тип устройства
        /// </summary>
        public ushort DeviceType { get; set; }

        /// <summary>
        /// Holds the register map name, the device it belongs to and that device's type code. The
        /// values are stored as given, with no checks.
        /// </summary>
        public MapOfRegisters(string mapOfRegistersName, string deviceName, ushort deviceType)
        {
            MapOfRegistersName = mapOfRegistersName;
            DeviceName = deviceName;
            DeviceType = deviceType;
        }
    }
}
