/*
 * Polls a Modbus RTU slave over a serial port on a BackgroundWorker, reading each setting in a
 * list on its own interval and sending every value and log line out through ReportProgress. Start
 * sets _doWork and launches ReadingThreadProcedure, which cycles through the SettingTimeoutAction
 * list. Each entry's EachDo decides whether its interval has passed, then calls a shared delegate
 * that runs GetSettingValue under _locker. GetSettingValue sends one read command for a scalar
 * setting, or splits a Uint16 or Uint8 array setting into parts, each read with its own request.
 * Stop only clears _doWork, so the loop ends at its next check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.IO.Ports;
using ModbusRtuDriver.CommandTypes;
using ModbusRtuDriver;
using ConfiguratorXmlData;
using EventLog;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Background reader of setting values; the serial port, slave id, worker, locker, timeouts and
    /// pause flags it uses come through BaseExchangeEntity.
    /// </summary>
    public class SettingsReadEntity : BaseExchangeEntity
    {
        /// <summary>
        /// Builds the read command for a setting and parses device replies back into the setting
        /// objects.
        /// </summary>
        private readonly ReadCommandsManager _readCommandsManager;
        /// <summary>
        /// Settings to poll, each wrapped with the time it was last read; the list is kept by
        /// reference, not copied.
        /// </summary>
        private List<SettingTimeoutAction> _lstTimeOuts;
        /// <summary>
        /// Loop flag checked before each setting and inside the read delegate; clearing it ends the
        /// work without cancelling the BackgroundWorker.
        /// </summary>
        private bool _doWork;

        /// <summary>
        /// _doWork must be set before RunWorkerAsync, or the while loop in ReadingThreadProcedure
        /// would exit at once.
        /// </summary>
        public void Start()
        {
            _doWork = true;
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Polling stops once the current setting finishes, because the flag is only checked
        /// between steps.
        /// </summary>
        public void Stop()
        {
            _doWork = false;
        }

        /// <summary>
        /// The worker is wired to ReadingThreadProcedure for the work and
        /// ReportReportProcedure-style progress handling via ReportProgressProcedure, so every
        /// ReportProgress call below ends up there; polling does not begin until Start is called.
        /// </summary>
        public SettingsReadEntity(SerialPort com, IMainWindowInterface mainForm, List<SettingTimeoutAction> lstTimeOuts, byte slaveId)
            : base(com, mainForm, slaveId)
        {
            _lstTimeOuts = lstTimeOuts;
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += ReadingThreadProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;
            _doWork = false;
            _readCommandsManager = new ReadCommandsManager();
        }

        /// <summary>
        /// Outer loop repeats full passes over the settings list while _doWork holds. The inner try
        /// handles one setting at a time, so a failure on one setting is logged and the pass goes
        /// on to the next; the outer try catches anything else and starts a new pass.
        /// </summary>
        private void ReadingThreadProcedure(object sender, DoWorkEventArgs args)
        {
            SettingUpdateAction actionGetValue = null;

            while (_doWork)
            {
                try
                {
                    for (int i = 0; i < _lstTimeOuts.Count; ++i)
                    {
                        if (!_doWork) return;

                        // While reading is not allowed, every setting is skipped and _isPaused
                        // tells others the loop is idle; it is reset to false as soon as reading
                        // resumes.
                        if (!_canReadSettings)
                        {
                            _isPaused = true;
                            continue;
                        }
                        else
                        {
                            _isPaused = false;
                        }

                        // An UpdateInterval of 0 means the setting is never polled.
                        if (_lstTimeOuts[i].SettingForUpdate.UpdateInterval == 0) continue;

                        // Проверяем открыт ли порт
                        if (!_com.IsOpen && !TryOpenComPort())
                        {
                            // If the port is closed and cannot be reopened, the failure is logged
                            // and the loop waits RestoreConnectionTimeout before moving to the
                            // next setting.
                            _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                new ComLogArguments(LogEntryType.WriteIntoCom, "", "", "COM порт не открыт", true));
                            Thread.Sleep(RestoreConnectionTimeout);
                            continue;
                        }

                        try
                        {
                            SettingTimeoutAction sto = _lstTimeOuts[i];
                            int updateInterval = _lstTimeOuts[i].SettingForUpdate.UpdateInterval;

                            // The delegate is built once and reused for every setting, since it
                            // takes the setting as its argument.
                            if (actionGetValue == null)
                            {
                                actionGetValue = delegate(Setting setting)
                                {
                                    if (!_doWork) return;

                                    bool resultSuccess;
                                    // The request and its reply are done under _locker, so other
                                    // users of the same lock cannot interleave traffic on the
                                    // port; the result goes out as a display update whether or not
                                    // the read succeeded.
                                    lock (_locker)
                                    {
                                        resultSuccess = GetSettingValue(ref setting);

                                        _worker.ReportProgress((int)WorkerReportID.SetDisplaySettingValue,
                                            new SettingDisplayValueArguments(setting, resultSuccess));
                                    }
                                };
                            }

                            // EachDo only runs the read when this setting's interval has elapsed;
                            // otherwise the pass just moves on.
                            sto.EachDo(updateInterval, actionGetValue);
                        }
                        catch (Exception ex)
                        {
                            _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                new ComLogArguments(LogEntryType.WriteIntoCom, "", "", "Произошла ошибка при чтении значения настройки " + _lstTimeOuts[i].SettingForUpdate.Name, true));
                            _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                        }

                        // Pause between settings, applied even when EachDo skipped the read.
                        Thread.Sleep(ReadTimeout);
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside a single setting's read, such as a changed list, are logged
                    // and the while loop starts a new pass.
                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                new ComLogArguments(LogEntryType.WriteIntoCom, "", "", ex.Message, true));
                    _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                }
            }
        }

        /// <summary>
        /// Reads an array in parts of Array16Partition elements, one request per part, and stops at
        /// the first part that fails; true only when every part succeeded.
        /// </summary>
        private bool GetArray16SettingValue(ref Uint16ArraySetting arraySetting)
        {
            // Проверяем открыт ли порт
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                return false;
            }

            // Делим массив на части

            bool success = true;

            int partsAmount = GetPartsAmount(arraySetting.Length, Array16Partition);
            int lastPartLength = GetElementsAmountInLastPart(arraySetting.Length, Array16Partition);

            for (int indexPart = 0; indexPart < partsAmount; ++indexPart)
            {
                if (success)
                {
                    Thread.Sleep(ReadTimeout);

                    // Every part but the last has Array16Partition elements. Example with a
                    // partition of 4 and a 10-element array split into 3 parts with a last part of
                    // 2: part 2 gets startIndex 8 and endIndex 8 + 2 - 1 = 9.
                    ushort count = (indexPart == partsAmount - 1 ? (ushort)lastPartLength : (ushort)Array16Partition);
                    ushort startIndex = (ushort)(indexPart * Array16Partition);
                    ushort endIndex = (ushort)(indexPart * Array16Partition + count - 1);

                    // отправить запрос
                    success = GetPartOfArray16Setting(ref arraySetting, startIndex, endIndex);
                }
                else
                    break;
            }

            return success;
        }

        /// <summary>
        /// Reads elements startIndex..stopIndex (inclusive) as input registers at ModbusAddress +
        /// startIndex, one register per element; for example 8..9 asks for 2 registers at
        /// ModbusAddress + 8.
        /// </summary>
        private bool GetPartOfArray16Setting(ref Uint16ArraySetting arraySetting, ushort startIndex, ushort stopIndex)
        {
            if (!_com.IsOpen) return false;

            bool success = false;

            try
            {
                // Производим отправку команды на чтение
                ReadInputRegistersCommand commandPart =
                    new ReadInputRegistersCommand(_slaveId, (ushort)(arraySetting.ModbusAddress + startIndex), 
                        (ushort)(stopIndex - startIndex + 1));

                _worker.ReportProgress(
                    (int)WorkerReportID.LogComExchange,
                    new ComLogArguments(
                        LogEntryType.WriteIntoCom,
                        commandPart.GetMessageString(),
                        commandPart.GetMessageString(EncodingType.WithSimbsBetween, " "),
                        "Запрос на чтение " + arraySetting.Name + ", " + startIndex + "..." + stopIndex));

                // отправить запрос
                byte[] msg = commandPart.GetMessageBytes();
                _com.Write(msg, 0, msg.Length);

                // Up to ReadAttempts waits of ReadTimeout each; a reply is only taken when the
                // received byte count equals the expected answer length exactly, so if it never
                // matches, success stays false.
                for (int attempt = 0; attempt < ReadAttempts; ++attempt)
                {
                    Thread.Sleep(ReadTimeout);

                    if (_com.BytesToRead != commandPart.BytesAmountInAnswer) continue;

                    byte[] reply = new byte[_com.BytesToRead];
                    _com.Read(reply, 0, reply.Length);

                    // Производим разбор ответа
                    AnswerParsingResult result = _readCommandsManager.GetSettingArray16ValuePartFromDeviceAnswer(ref arraySetting, reply, commandPart, startIndex, stopIndex - startIndex + 1);

                    _worker.ReportProgress(
                        (int)WorkerReportID.LogComExchange,
                        new ComLogArguments(
                            LogEntryType.ReadFromCom,
                            reply.ConvertBytesIntoString(),
                            reply.ConvertBytesIntoString(" ", EncodingType.WithSimbsBetween),
                            result.ResultMessage,
                            !result.IsSuccessful));

                    success = result.IsSuccessful;
                    break;
                }

                // After the exchange, the extra wait and both buffer discards drop any late or
                // stray bytes so they are not read as part of the next reply.
                Thread.Sleep(ReadTimeout);

                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();

                return success;
            }
            catch (Exception ex)
            {
                // Any exception during the exchange is logged to file, to the COM log and to the
                // event log, and the part counts as failed.
                Logs.WriteErrorIntoLog(ex, "Ошибка получения значения настройки - части массива");
                _worker.ReportProgress(
                    (int)WorkerReportID.LogComExchange,
                    new ComLogArguments(
                        LogEntryType.WriteIntoCom,
                        "", "",
                        ex.Message, 
                        true));
                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Same part-by-part scheme as GetArray16SettingValue, with Array8Partition elements per
        /// part.
        /// </summary>
        private bool GetArray8SettingValue(ref Uint8ArraySetting arraySetting)
        {
            
            // Проверяем открыт ли порт
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                return false;
            }

            // Делим массив на части

            bool success = true;

            int partsAmount = GetPartsAmount(arraySetting.Length, Array8Partition);
            int lastPartLength = GetElementsAmountInLastPart(arraySetting.Length, Array8Partition);

            for (int indexPart = 0; indexPart < partsAmount; ++indexPart)
            {
                if (success)
                {
                    Thread.Sleep(ReadTimeout);
                    
                    ushort count = (indexPart == partsAmount - 1 ? (ushort)lastPartLength : (ushort)Array8Partition);
                    ushort startIndex = (ushort)(indexPart * Array8Partition);
                    ushort endIndex = (ushort)(indexPart * Array8Partition + count - 1);

                    // отправить запрос
                    success = GetPartOfArray8Setting(ref arraySetting, startIndex, endIndex);
                }
                else
                    break;
            }

            return success;
        }

        /// <summary>
        /// Byte elements are packed two per register, so the byte indexes are halved to find the
        /// registers to read and the parser is given the original byte range.
        /// </summary>
        private bool GetPartOfArray8Setting(ref Uint8ArraySetting arraySetting, ushort startIndex, ushort stopIndex)
        {
            if (!_com.IsOpen) return false;

            bool success = false;

            try
            {
                // Example: bytes 5..12 give registers 5 / 2 = 2 through 12 / 2 = 6, so 5 registers
                // are read from ModbusAddress + 2.
                int minModbusAddressInRepresentation = startIndex / 2;
                int maxModbusAddressInRepresentation = stopIndex / 2;

                // Производим отправку команды на чтение
                ReadInputRegistersCommand commandPart =
                    new ReadInputRegistersCommand(_slaveId, (ushort)(arraySetting.ModbusAddress + minModbusAddressInRepresentation),
                        (ushort)(maxModbusAddressInRepresentation - minModbusAddressInRepresentation + 1));

                _worker.ReportProgress(
                    (int)WorkerReportID.LogComExchange,
                    new ComLogArguments(
                        LogEntryType.WriteIntoCom,
                        commandPart.GetMessageString(),
                        commandPart.GetMessageString(EncodingType.WithSimbsBetween, " "),
                        "Запрос на чтение " + arraySetting.Name + ", " + startIndex + "..." + stopIndex));

                // отправить запрос
                byte[] msg = commandPart.GetMessageBytes();
                _com.Write(msg, 0, msg.Length);

                for (int attempt = 0; attempt < ReadAttempts; ++attempt)
                {                    
                    Thread.Sleep(ReadTimeout);

                    if (_com.BytesToRead != commandPart.BytesAmountInAnswer) continue;

                    byte[] reply = new byte[_com.BytesToRead];
                    _com.Read(reply, 0, reply.Length);

                    // Производим разбор ответа
                    AnswerParsingResult result = _readCommandsManager.GetSettingArray8ValuePartFromDeviceAnswer(ref arraySetting, reply, commandPart, startIndex, stopIndex - startIndex + 1);

                    _worker.ReportProgress(
                        (int)WorkerReportID.LogComExchange,
                        new ComLogArguments(
                            LogEntryType.ReadFromCom,
                            reply.ConvertBytesIntoString(),
                            reply.ConvertBytesIntoString(" ", EncodingType.WithSimbsBetween),
                            result.ResultMessage,
                            !result.IsSuccessful));

                    success = result.IsSuccessful;
                    break;
                }

                Thread.Sleep(ReadTimeout);

                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();

                return success;
            }
            catch (Exception ex)
            {
                Logs.WriteErrorIntoLog(ex, "Ошибка получения значения настройки - части массива");
                _worker.ReportProgress(
                    (int)WorkerReportID.LogComExchange,
                    new ComLogArguments(
                        LogEntryType.WriteIntoCom,
                        "", "",
                        ex.Message,
                        true));
                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Returns false at once if the port is closed. Array settings go to their part readers;
        /// every other type is read with one command from _readCommandsManager, and the parsed
        /// value is written into the setting.
        /// </summary>
        private bool GetSettingValue(ref Setting setting)
        {
            if (!_com.IsOpen) return false;

            bool success = false;

            try
            {
                // The Type check decides the cast, so a setting whose Type says array must really
                // be that array class.
                if (setting.Type == SettingValueType.Uint16ArrayType)
                {
                    Uint16ArraySetting arrSetting = setting as Uint16ArraySetting;
                    success = GetArray16SettingValue(ref arrSetting);
                    // LastTimeUpdate moves only after a fully successful read.
                    if (success) 
                        arrSetting.LastTimeUpdate = DateTime.Now;
                    return success;
                }

                if (setting.Type == SettingValueType.Uint8ArrayType)
                {
                    Uint8ArraySetting arrSetting = setting as Uint8ArraySetting;
                    success = GetArray8SettingValue(ref arrSetting);
                    if (success)
                        arrSetting.LastTimeUpdate = DateTime.Now;
                    return success;
                }

                // Производим отправку команды на чтение
                ModbusRtuReadCommand readCommand = _readCommandsManager.GetCommand(setting, _slaveId);

                // отправить запрос
                byte[] msg = readCommand.GetMessageBytes();
                _com.Write(msg, 0, msg.Length);

                _worker.ReportProgress(
                    (int)WorkerReportID.LogComExchange,
                    new ComLogArguments(
                        LogEntryType.WriteIntoCom, 
                        readCommand.GetMessageString(),
                        readCommand.GetMessageString(EncodingType.WithSimbsBetween, " "),
                        "Запрос на чтение " + setting.Name));

                // получить ответ
                for (int attempt = 0; attempt < ReadAttempts; ++attempt)
                {
                    Thread.Sleep(ReadTimeout);

                    // Same exact-length rule as for array parts: a short or over-long reply is not
                    // read at all.
                    if (_com.BytesToRead != readCommand.BytesAmountInAnswer) continue;

                    byte[] reply = new byte[_com.BytesToRead];
                    _com.Read(reply, 0, reply.Length);

                    // Производим разбор ответа
                    AnswerParsingResult result = _readCommandsManager.GetSettingValueFromDeviceAnswer(ref setting, reply, readCommand);

                    _worker.ReportProgress(
                        (int)WorkerReportID.LogComExchange,
                        new ComLogArguments(
                            LogEntryType.ReadFromCom,
                            reply.ConvertBytesIntoString(),
                            reply.ConvertBytesIntoString(" ", EncodingType.WithSimbsBetween),
                            result.ResultMessage,
                            !result.IsSuccessful));

                    success = result.IsSuccessful;
                    break;
                }

                // Clears leftovers so the next command starts on empty buffers.
                Thread.Sleep(ReadTimeout);

                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();

                return success;
            }
            catch (Exception ex)
            {
                Logs.WriteErrorIntoLog(ex, "Ошибка получения значения настройки");
                _worker.ReportProgress(
                    (int)WorkerReportID.LogComExchange,
                    new ComLogArguments(
                        LogEntryType.WriteIntoCom, 
                        "", "",
                        ex.Message,
                        true));
                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                return false;
            }
        }
    }

    /// <summary>
    /// Pairs a setting with the time it was last read, so each setting can keep its own polling
    /// interval.
    /// </summary>
    public class SettingTimeoutAction
    {
        private Setting _setting;
        /// <summary>
        /// DateTime.MinValue marks a setting never read yet, so the first EachDo call always runs.
        /// </summary>
        private DateTime _lastExecutionTime = DateTime.MinValue;

        public SettingTimeoutAction(Setting setting)
        {
            _setting = setting;
        }

        public Setting SettingForUpdate
        {
            get { return _setting; }
        }

        /// <summary>
        /// Runs the action when it has never run or at least interval milliseconds have passed;
        /// with interval 1000, a call 400 ms after the last run does nothing.
        /// </summary>
        public void EachDo(int interval, SettingUpdateAction action)
        {
            if (_lastExecutionTime == DateTime.MinValue ||
                    ((DateTime.Now - _lastExecutionTime).TotalMilliseconds >= interval))
            {
                action(_setting);
                // The time is taken after the action returns, so the interval counts from the end
                // of the last read, not its start.
                _lastExecutionTime = DateTime.Now;
            }
        }
    }
}
