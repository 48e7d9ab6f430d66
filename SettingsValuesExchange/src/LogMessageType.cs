namespace SettingsValuesExchange
{
    /// <summary>
    /// Тип сообщения лога событий
    /// </summary>
    public enum LogMessageType
    {
        /// <summary>
        /// Ошибка
        /// </summary>
        Error
    }
}
