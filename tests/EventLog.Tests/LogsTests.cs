/*
 * Checks that the log writer puts entries into the "ConfigXmlLog" event log, which is read back
 * through System.Diagnostics.EventLog, and that it writes nothing while its static AllowWriting
 * switch is off. Each test instance points the Mono event-log store at its own new temporary
 * folder. Dispose turns writing back on and deletes that folder, so neither the switch nor the
 * entries carry into later tests.
 */
using System;
using System.IO;
using System.Linq;
using EventLog;
using Xunit;

namespace EventLog.Tests
{
    /// <summary>
    /// Under Mono the event log is Mono's own: MONO_EVENTLOG_TYPE=local:folder keeps its entries
    /// as files there, read back through System.Diagnostics.EventLog.
    /// </summary>
    public class LogsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));

        public LogsTests()
        {
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + _folder);
        }

        public void Dispose()
        {
            Logs.AllowWriting = true;
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        private string[] Messages()
        {
            // If nothing was written, the log may not exist; an empty array is returned rather
            // than opening it.
            if (!System.Diagnostics.EventLog.Exists("ConfigXmlLog")) return new string[0];
            using (var log = new System.Diagnostics.EventLog("ConfigXmlLog"))
                return log.Entries.Cast<System.Diagnostics.EventLogEntry>().Select(e => e.Message).ToArray();
        }

        [Fact]
        public void WritesEntriesThatReadBack()
        {
            Logs.WriteEntryIntoLog("Проверка записи");
            new InvalidOperationException("сбой").WriteErrorIntoLog("Чтение настройки");

            var messages = Messages();
            Assert.Equal("Проверка записи", messages[0]);
            // The error entry is the context text, then ": " and a newline, and it ends with a
            // newline and the exception message.
            Assert.StartsWith("Чтение настройки: \n", messages[1]);
            Assert.EndsWith("\nсбой", messages[1]);
        }

        [Fact]
        public void WritesNothingWhenNotAllowed()
        {
            Logs.AllowWriting = false;
            Logs.WriteEntryIntoLog("Не должно попасть в журнал");
            Logs.WriteErrorIntoLog(new Exception("сбой"));

            Assert.Empty(Messages());
        }
    }
}
