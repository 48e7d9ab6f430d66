namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет аргументы для записи сообщения в лог событий
    /// </summary>
    public class EventLogArguments
    {
        /// <summary>
        /// сообщение
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// тип сообщения
        /// </summary>
        public LogMessageType MessageType { get; set; }
        /// <summary>
        /// true - сообщение пишется и в системный журнал
        /// </summary>
        public bool WriteIntoSystemLog { get; set; }

        /// <summary>
        /// Payload for progress code 0 in ReportProgressProcedure.
        /// </summary>
        public EventLogArguments(LogMessageType type, string message, bool writeIntoSystemLog = true)
        {
            MessageType = type;
            Message = message;
            WriteIntoSystemLog = writeIntoSystemLog;
        }
    }
}
