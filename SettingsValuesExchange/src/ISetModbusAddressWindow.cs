namespace SettingsValuesExchange
{
    /// <summary>
    /// Окно непрерывной установки адреса устройства
    /// </summary>
    public interface ISetModbusAddressWindow
    {
        /// <summary>
        /// Мигнуть индикатором при каждой отправке адреса
        /// </summary>
        void Blink();
    }
}
