using System;
using System.Collections.Generic;
using System.IO.Ports;
using ConfiguratorXmlData;
using SettingsValuesExchange;
using Xunit;

// Every test here talks to the one unit on the one port: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SettingsValuesExchange.Tests
{
    /// <summary>
    /// The port of the unit's stand-in (stubs/with-unit.sh attaches it as /dev/ttyUSB0), opened as
    /// the wizard opens it, with the wizard's exchange timing; and a main window that keeps what
    /// the entities report.
    /// </summary>
    public class UnitPort : IMainWindowInterface, IDisposable
    {
        public readonly SerialPort Port = new SerialPort("/dev/ttyUSB0") { BaudRate = 57600 };
        public readonly List<string> ComLog = new List<string>();
        public readonly List<Setting> Displayed = new List<Setting>();

        public UnitPort()
        {
            BaseExchangeEntity.ReadAttempts = 40;
            BaseExchangeEntity.ReadTimeout = 4;
            EventLog.Logs.AllowWriting = false;
            Port.Open();
        }

        public void AddMessageIntoComLog(LogEntryType type, string hexBytes, string asciiBytes, string info, bool isError)
        {
            lock (ComLog) ComLog.Add((isError ? "! " : "") + info);
        }

        public void AddMessageIntoLog(string message, LogMessageType type, bool writeIntoSystemLog = true)
        {
            lock (ComLog) ComLog.Add("! " + message);
        }

        public void DisplaySettingCurrentValue(Setting setting, bool isSuccessfulUpdate)
        {
            lock (Displayed) Displayed.Add(setting);
        }

        public void Dispose()
        {
            Port.Close();
        }
    }
}
