using System;
using System.Windows.Forms;

namespace EventLog
{
    public static class Logs
    {
        /// <summary>
        /// When false, every write method returns at once and nothing reaches the event log.
        /// </summary>
        public static bool AllowWriting = true;
        private static void CreateLogJournal()
        {
            // Creating an event source needs administrative rights; without them this throws, and
            // the caller's catch turns that into the warning box instead of a log entry.
            if (!System.Diagnostics.EventLog.SourceExists("ConfigXmlSource"))
                System.Diagnostics.EventLog.CreateEventSource("ConfigXmlSource", "ConfigXmlLog");
        }


        private static System.Diagnostics.EventLog GetEventLog()
        {
            CreateLogJournal();
            return new System.Diagnostics.EventLog {Source = "ConfigXmlSource"};
        }

        /// <summary>
        /// Запись инфомрации, предупреждения или ошибки в журнал событий Windows
        /// </summary>
        /// <param name="entryText">Записываемый текст</param>
        /// <param name="entryType">Тип записи</param>
        public static void WriteEntryIntoLog(string entryText, System.Diagnostics.EventLogEntryType entryType = System.Diagnostics.EventLogEntryType.Information)
        {
            if (!AllowWriting)
                return;
            try
            {
                // Any failure while creating the source or writing the entry, including a full
                // log, is caught below, so logging never throws to the caller.
                using (var log = GetEventLog())
                {
                    log.WriteEntry(entryText, entryType);
                    log.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Системный журнал недоступен или переполнен! Обратитесь к системному администратору!", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Запись ошибки в журнал Windows. Требуемый формат исключения, вывод его имени вместе с описанием
        /// </summary>
        /// <param name="exception">Исключение</param>
        public static void WriteErrorIntoLog(Exception exception)
        {
            if (!AllowWriting)
                return;
            // The entry holds the failing method on the first line and the exception message on
            // the second.
            WriteEntryIntoLog($"{exception.TargetSite}\n{exception.Message}", System.Diagnostics.EventLogEntryType.Error);
        }

        /// <summary>
        /// Запись ошибки с расширенным сообщением в журнал Windows.
        /// </summary>
        /// <param name="exception">Исключение</param>
        /// <param name="message">Доп сообщение</param>
        public static void WriteErrorIntoLog(this Exception exception, string message)
        {
            if (!AllowWriting)
                return;
            // The extra message comes first, followed by a colon, then the method and the
            // exception message on separate lines.
            WriteEntryIntoLog($"{message}: \n{exception.TargetSite}\n{exception.Message}", System.Diagnostics.EventLogEntryType.Error);
        }
    }
}
