namespace SettingsValuesExchange
{
    /// <summary>
    /// Форма автоматического распознавания устройств
    /// </summary>
    public interface IAutoRecognizeForm
    {
        /// <summary>
        /// Вывести количество распознанных устройств
        /// </summary>
        void DisplayQuantityOfRecognizedDevices(int quantity);

        /// <summary>
        /// Вывести информационное сообщение
        /// </summary>
        void DisplayInfo(string info);
    }
}
