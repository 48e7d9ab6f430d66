namespace SettingsValuesExchange
{
    /// <summary>
    /// Тип распознавания устройств
    /// </summary>
    public enum DeviceRecognizingType
    {
        /// <summary>
        /// Датчики
        /// </summary>
        Transducer,

        /// <summary>
        /// КИП
        /// </summary>
        Kip
    }
}
