namespace SettingsValuesExchange
{
    /// <summary>
    /// Коды сообщений фоновой задачи распознавания устройств (RecognizeDeviceEntity)
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Сообщение в журнал
        /// </summary>
        EventLogMessage,

        /// <summary>
        /// Сообщение в окно обмена
        /// </summary>
        LogMessage,

        /// <summary>
        /// Обновление значения настройки
        /// </summary>
        UpdateSetting,

        /// <summary>
        /// Количество распознанных устройств
        /// </summary>
        RecognizingDevice,

        /// <summary>
        /// Информационное сообщение для формы распознавания
        /// </summary>
        FormInfoMessage
    }
}
