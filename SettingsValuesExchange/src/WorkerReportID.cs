namespace SettingsValuesExchange
{
    /// <summary>
    /// Коды сообщений фоновой задачи, которые обрабатывает BaseExchangeEntity.ReportProgressProcedure
    /// </summary>
    public enum WorkerReportID
    {
        /// <summary>
        /// Сообщение в лог событий (EventLogArguments)
        /// </summary>
        LogEventLogMessage = 0,

        /// <summary>
        /// Сообщение в лог обмена с com-портом (ComLogArguments)
        /// </summary>
        LogComExchange = 1,

        /// <summary>
        /// Обновление отображения значения настройки (SettingDisplayValueArguments)
        /// </summary>
        SetDisplaySettingValue = 2
    }
}
