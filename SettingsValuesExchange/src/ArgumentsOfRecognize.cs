namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет распознанное устройство
    /// </summary>
    public class ArgumentsOfRecognize
    {
        /// <summary>
        /// номер устройства в списке распознанных
        /// </summary>
        public int ItemId { get; set; }
        /// <summary>
        /// порт, на котором найдено устройство
        /// </summary>
        public string PortName { get; set; }
        /// <summary>
        /// адрес устройства в сети
        /// </summary>
        public byte SlaveId { get; set; }
        /// <summary>
        /// тип устройства
        /// </summary>
        public ushort DeviceType { get; set; }

        public ArgumentsOfRecognize(int itemId, string portName, byte slaveId, ushort deviceType)
        {
            ItemId = itemId;
            PortName = portName;
            SlaveId = slaveId;
            DeviceType = deviceType;
        }
    }
}
