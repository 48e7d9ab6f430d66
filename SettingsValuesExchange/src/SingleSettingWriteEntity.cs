/*
 * Writes one new setting value to a Modbus slave over a serial port and makes the caller wait
 * until the write ends. The transfer runs on a BackgroundWorker, and the result is then shown
 * through the main window. Scalar settings use one command built by WriteCommandsManager. Uint16
 * and Uint8 array settings are split into chunks, each sent as a write-multiple-registers command,
 * and the first failed chunk stops the rest. Every exchange holds _locker, polls up to
 * ReadAttempts times for an answer of exactly the expected length, and logs through
 * ReportProgress. It then clears the port buffers. The setting's stored value and LastTimeUpdate
 * change only after the device confirms the write.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using ConfiguratorXmlData;
using EventLog;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;

namespace SettingsValuesExchange
{
    public class SingleSettingWriteEntity : BaseExchangeEntity
    {
        private Setting _setting;
        private readonly WriteCommandsManager _writeCommandsManager;
        /// <summary>
        /// Set by WriteSettingValue before the worker starts and read on the worker thread. Its
        /// runtime type must match what each path expects: ushort[] or byte[] for arrays, and byte
        /// or ushort for bit masks when logging.
        /// </summary>
        private object _valueForWrite;
        /// <summary>
        /// Written on the worker thread and read by WriteSettingValue once the worker is no longer
        /// busy.
        /// </summary>
        private bool _writeResult;

        public SingleSettingWriteEntity(SerialPort com, IMainWindowInterface mainForm, byte slaveId, Setting setting) : base(com, mainForm, slaveId)
        {
            _setting = setting;
            _writeCommandsManager = new WriteCommandsManager();
        }

        /// <summary>
        /// A null value returns false at once, with no port access and no main-window update.
        /// Otherwise a new worker is created on each call. _writeResult is reset first, so a worker
        /// that returns early, for example because the port cannot be opened, yields false.
        /// </summary>
        public bool WriteSettingValue(object newValue)
        {
            if (newValue == null) return false;

            _writeResult = false;
            _valueForWrite = newValue;

            _worker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            _worker.DoWork += SetSettingValueProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;
            _worker.RunWorkerAsync();
            // IsBusy clears only after the completion is posted back to the calling thread. On the
            // UI thread the loop must pump messages, or it would never end and no progress would
            // be logged. A worker thread's caller only waits: pumping there takes the window
            // thread's X11 events under Mono, which hangs a scrolling log box.
            while (_worker.IsBusy)
                if (SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext) System.Windows.Forms.Application.DoEvents(); else Thread.Sleep(1);

            // The main window is notified even on failure, and the result is passed along with the
            // setting.
            _mainWindow.DisplaySettingCurrentValue(_setting, _writeResult);
            return _writeResult;
        }

        /// <summary>
        /// DoWork handler on the worker thread. It reports success only by setting _writeResult; it
        /// returns nothing.
        /// </summary>
        private void SetSettingValueProcedure(object sender, DoWorkEventArgs args)
        {
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                return;
            }

            // Array types skip WriteCommandsManager and go to the chunked procedures, which set
            // _writeResult themselves.
            if (_setting.Type == SettingValueType.Uint16ArrayType)
            {
                var arraySetting = _setting as Uint16ArraySetting;
                SetUint16ArraySettingValueProcedure(arraySetting);
                return;
            }
            if (_setting.Type == SettingValueType.Uint8ArrayType)
            {
                var arraySetting = _setting as Uint8ArraySetting;
                SetUint8ArraySettingValueProcedure(arraySetting);
                return;
            }
                
            try
            {
                // Sending and reading happen under one lock, so no other exchange holding _locker
                // can write to the port between this request and its answer.
                lock (_locker)
                {
                    var command = _writeCommandsManager.GetCommand(_setting, _valueForWrite, _slaveId);

                    var nativeModbusBytes = command.GetMessageBytes();
                    _com.Write(nativeModbusBytes, 0, nativeModbusBytes.Length);
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                        command.GetMessageString(EncodingType.Hex, ""),
                        command.GetMessageString(EncodingType.Dec, " "),
                        $"Запись в настройку {_setting.Name} значения {GetStringValueForShowingInLog(_setting, _valueForWrite)}"));

                    // Each attempt sleeps ReadTimeout and then goes on only if exactly
                    // BytesAmountInAnswer bytes are waiting; fewer or more skips the attempt. The
                    // first answer of full length ends the loop whether it is valid or not, so a
                    // wrong answer is not retried. If every attempt misses, the loop ends silently
                    // with _writeResult still false.
                    for (int attempt = 0; attempt < ReadAttempts; attempt++)
                    {
                        Thread.Sleep(ReadTimeout);
                        if (_com.BytesToRead != command.BytesAmountInAnswer) continue;
                        var answer = new byte[_com.BytesToRead];
                        _com.Read(answer, 0, answer.Length);

                        if (command.ValidateAnswer(answer))
                        {
                            // The local copy of the value changes only after the device's answer
                            // passes validation.
                            _setting.SetCurrentValue(_valueForWrite);
                            _setting.LastTimeUpdate = DateTime.Now;
                            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                                answer.ConvertBytesIntoString("", EncodingType.Hex),
                                answer.ConvertBytesIntoString(" ", EncodingType.Dec), 
                                $"Запись успешна"));
                            _writeResult = true;
                        }
                        else
                        {
                            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                                answer.ConvertBytesIntoString("", EncodingType.Hex),
                                answer.ConvertBytesIntoString(" ", EncodingType.Dec), 
                                $"Получен неверный ответ.", true));
                        }
                        _com.DiscardInBuffer();
                        _com.DiscardOutBuffer();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures from building the command, from the port, or from formatting the log
                // text land here. They are written to the error log, the COM log and the event
                // log, and _writeResult keeps whatever value it had when the exception was thrown.
                Logs.WriteErrorIntoLog(e, "Ошибка записи значения настройки");
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", 
                    "Ошибка записи значения настройки: " + e.Message, true));
                _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, e.Message));
            }
            finally
            {
                // The wait before clearing lets late bytes arrive, so they are dropped and not
                // taken as the answer to the next exchange.
                Thread.Sleep(ReadTimeout);
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Bit masks are shown in binary with a 0b prefix; for example, byte 5 gives "0b00000101"
        /// and ushort 5 gives "0b" followed by 16 digits. The type is read from _setting, not from
        /// the parameter. The unboxing casts throw if the boxed value is not exactly a byte or
        /// ushort, and this happens after the command has already been written to the port.
        /// </summary>
        private string GetStringValueForShowingInLog(Setting setting, object newValue)
        {
            if (_setting.Type == SettingValueType.Bit8MaskType)
                return Convert.ToString((byte) newValue, 2).PadLeft(8, '0').Insert(0, "0b");
            if (_setting.Type == SettingValueType.Bit16MaskType)
                return Convert.ToString((ushort) newValue, 2).PadLeft(16, '0').Insert(0, "0b");
            return newValue.ToString();
        }

        private void SetUint16ArraySettingValueProcedure(Uint16ArraySetting arraySetting)
        {
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                return;
            }

            // Starts as true so the loop runs, and each chunk then overwrites it. A false result
            // stops the remaining chunks.
            _writeResult = true;
            var partsAmount = GetPartsAmount(arraySetting.Length, Array16Partition);
            var elementsInLastPart = GetElementsAmountInLastPart(arraySetting.Length, Array16Partition);
            for (int i = 0; i < partsAmount; i++)
            {
                if (!_writeResult) break;
                // Each chunk waits ReadTimeout first, which spaces out consecutive requests to the
                // device.
                Thread.Sleep(ReadTimeout);
                // Every part except the last holds Array16Partition elements. For example, with a
                // partition of 10 and 4 elements in the last part, part 2 as the last covers
                // indices 20..23.
                ushort lengthForWrite = i == partsAmount - 1 ? (ushort) elementsInLastPart : (ushort) Array16Partition;
                ushort startIndex = (ushort) (i*Array16Partition);
                ushort stopIndex = (ushort) (i * Array16Partition + lengthForWrite - 1);
                _writeResult = SetPartOfArray16Setting(ref arraySetting, startIndex, stopIndex);
            }

            if (_writeResult)
            {
                // The whole array is stored locally only when every chunk was confirmed. After a
                // partial failure the device may already hold the early chunks while the local
                // value is unchanged.
                arraySetting.SetCurrentValue(_valueForWrite);
                arraySetting.LastTimeUpdate = DateTime.Now;
            }
        }

        /// <summary>
        /// _valueForWrite must be a ushort[] with at least stopIndex + 1 elements. Otherwise the
        /// cast gives null and the indexing throws, and the chunk reports false.
        /// </summary>
        private bool SetPartOfArray16Setting(ref Uint16ArraySetting arraySetting, ushort startIndex, ushort stopIndex)
        {
            // Returns false without logging if the port has closed since the caller checked it.
            if (!_com.IsOpen) return false;

            var valueForWrite = _valueForWrite as ushort[];
            bool writeResult = false;

            try
            {
                lock (_locker)
                {
                    // One register per ushort element, so element startIndex goes to register
                    // ModbusAddress + startIndex.
                    var command = new WriteMultipleRegistersCommand(_slaveId, (ushort)(_setting.ModbusAddress + startIndex));
                    for (int i = startIndex; i <= stopIndex; i++)
                    {
                        command.AddValue(valueForWrite[i]);
                    }

                    var nativeModbusBytes = command.GetMessageBytes();
                    _com.Write(nativeModbusBytes, 0, nativeModbusBytes.Length);
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                        command.GetMessageString(EncodingType.Hex, ""),
                        command.GetMessageString(EncodingType.Dec, " "),
                        $"Запись в настройку {arraySetting.Name} значений {startIndex}...{stopIndex}"));

                    for (int attempt = 0; attempt < ReadAttempts; attempt++)
                    {
                        Thread.Sleep(ReadTimeout);
                        if (_com.BytesToRead != command.BytesAmountInAnswer) continue;
                        var answer = new byte[_com.BytesToRead];
                        _com.Read(answer, 0, answer.Length);

                        // An empty answer counts as wrong before ValidateAnswer is called.
                        if (answer.Length != 0 && command.ValidateAnswer(answer))
                        {
                            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                                answer.ConvertBytesIntoString("", EncodingType.Hex),
                                answer.ConvertBytesIntoString(" ", EncodingType.Dec),
                                $"Запись успешна"));
                            writeResult = true;
                        }
                        else
                        {
                            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                                answer.ConvertBytesIntoString("", EncodingType.Hex),
                                answer.ConvertBytesIntoString(" ", EncodingType.Dec), 
                                $"Получен неверный ответ.", true));
                        }
                        _com.DiscardInBuffer();
                        _com.DiscardOutBuffer();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logs.WriteErrorIntoLog(e, "Ошибка записи значения настройки - части массива");
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", 
                    "Ошибка записи значения настройки: " + e.Message, true));
                _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, e.Message));
            }
            finally
            {
                Thread.Sleep(ReadTimeout);
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }

            return writeResult;
        }

        /// <summary>
        /// Byte-array version of the chunked write: it has the same flow and result rules as the
        /// Uint16 version, but splits by Array8Partition.
        /// </summary>
        private void SetUint8ArraySettingValueProcedure(Uint8ArraySetting arraySetting)
        {
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                return;
            }

            _writeResult = true;
            var partsAmount = GetPartsAmount(arraySetting.Length, Array8Partition);
            var elementsInLastPart = GetElementsAmountInLastPart(arraySetting.Length, Array8Partition);
            for (int i = 0; i < partsAmount; i++)
            {
                if (!_writeResult) break;
                Thread.Sleep(ReadTimeout);
                ushort lengthForWrite = i == partsAmount - 1 ? (ushort)elementsInLastPart : (ushort)Array8Partition;
                ushort startIndex = (ushort)(i * Array8Partition);
                ushort stopIndex = (ushort)(i * Array8Partition + lengthForWrite - 1);
                // Each call's startIndex is a multiple of Array8Partition, which the register
                // packing in SetPartOfArray8Setting relies on.
                _writeResult = SetPartOfArray8Setting(ref arraySetting, startIndex, stopIndex);
            }

            if (_writeResult)
            {
                arraySetting.SetCurrentValue(_valueForWrite);
                arraySetting.LastTimeUpdate = DateTime.Now;
            }
        }

        /// <summary>
        /// Expects _valueForWrite to be a byte[] covering stopIndex. Otherwise the indexing throws
        /// and the chunk returns false.
        /// </summary>
        private bool SetPartOfArray8Setting(ref Uint8ArraySetting arraySetting, ushort startIndex, ushort stopIndex)
        {
            if (!_com.IsOpen) return false;

            var valueForWrite = _valueForWrite as byte[];
            bool writeResult = false;

            try
            {
                lock (_locker)
                {
                    // Two bytes are packed into each 16-bit register, so byte indices are halved
                    // to give register offsets. For example, bytes 8..12 map to registers 4..6,
                    // which makes three values.
                    var adaptedStartIndex = startIndex/2;
                    var adaptedStopIndex = stopIndex/2;
                    var valuesForWrite = new ushort[adaptedStopIndex - adaptedStartIndex + 1];

                    for (int i = startIndex; i <= stopIndex; i++)
                    {
                        // The index is taken relative to the chunk start, so it lines up with
                        // adaptedStartIndex only because startIndex is a multiple of
                        // Array8Partition. With a partition of 8, byte 9 gives (9 % 8) / 2 = 0 and
                        // becomes the high byte of the chunk's first register.
                        var index = (i%Array8Partition)/2;
                        // Even byte indices fill the low byte and odd ones the high byte. After an
                        // odd number of bytes, the last register's high byte stays 0 and is
                        // written as 0.
                        if (i.IsEven())
                            valuesForWrite[index] = valuesForWrite[index].SetLoByte(valueForWrite[i]);
                        else
                            valuesForWrite[index] = valuesForWrite[index].SetHiByte(valueForWrite[i]);
                    }

                    // The register address is offset by the halved start index, not the byte
                    // index.
                    var command = new WriteMultipleRegistersCommand(_slaveId, (ushort)(_setting.ModbusAddress + adaptedStartIndex));
                    for (int i = 0; i < valuesForWrite.Length; i++)
                    {
                        command.AddValue(valuesForWrite[i]);
                    }

                    var nativeModbusBytes = command.GetMessageBytes();
                    _com.Write(nativeModbusBytes, 0, nativeModbusBytes.Length);
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                        command.GetMessageString(EncodingType.Hex, ""),
                        command.GetMessageString(EncodingType.Dec, " "),
                        $"Запись в настройку {arraySetting.Name} значений {startIndex}...{stopIndex}"));

                    for (int attempt = 0; attempt < ReadAttempts; attempt++)
                    {
                        Thread.Sleep(ReadTimeout);
                        if (_com.BytesToRead != command.BytesAmountInAnswer) continue;
                        var answer = new byte[_com.BytesToRead];
                        _com.Read(answer, 0, answer.Length);

                        // An answer reaching this point always has BytesAmountInAnswer bytes,
                        // because other lengths were skipped above.
                        if (command.ValidateAnswer(answer))
                        {
                            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                                answer.ConvertBytesIntoString("", EncodingType.Hex),
                                answer.ConvertBytesIntoString(" ", EncodingType.Dec),
                                $"Запись успешна"));
                            writeResult = true;
                        }
                        else
                        {
                            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                                answer.ConvertBytesIntoString("", EncodingType.Hex),
                                answer.ConvertBytesIntoString(" ", EncodingType.Dec), 
                                $"Получен неверный ответ.", true));
                        }
                        _com.DiscardInBuffer();
                        _com.DiscardOutBuffer();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logs.WriteErrorIntoLog(e, "Ошибка записи значения настройки - части массива");
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", 
                    "Ошибка записи значения настройки: " + e.Message, true));
                _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, e.Message));
            }
            finally
            {
                // As in the other paths, the port is drained after each chunk, whether it
                // succeeded, failed or threw.
                Thread.Sleep(ReadTimeout);
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }

            return writeResult;
        }
    }
}
