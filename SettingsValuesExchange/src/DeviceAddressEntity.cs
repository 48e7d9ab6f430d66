/*
 * Reads and writes the register that holds a device's polling address over Modbus RTU, using the
 * serial port passed in. Each public call resets its result field, starts a new BackgroundWorker
 * that runs one request and answer exchange, and spins on DoEvents until the worker ends. It then
 * returns what the worker left in _deviceAddress or _addressSetResult. The worker writes a
 * command, polls the port a fixed number of times for an answer of the exact expected length,
 * validates it and clears both port buffers. Log messages go through ReportProgress to the
 * inherited ReportProgressProcedure.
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
    /// <summary>
    /// Класс для установки адреса устройства для обмена по Modbus
    /// </summary>
    public class DeviceAddressEntity : BaseExchangeEntity
    {
        /// <summary>
        /// Адрес регистра в которм храниться адрес для опроса
        /// </summary>
        private ushort _addressOfRegister;

        /// <summary>
        /// Название устройства с котоым ведется обмен
        /// </summary>
        private string _deviceName;

        /// <summary>
        /// Адрес для опроса считанный из устройства
        /// </summary>
        private byte? _deviceAddress;

        /// <summary>
        /// Результат установки нового адреса устройства для опроса
        /// </summary>
        private bool _addressSetResult;

        /// <summary>
        /// addressOfDeviceSlaveId is the register that both the read and the write target; slaveId
        /// goes to the base class, and the commands here address the device through _slaveId.
        /// </summary>
        public DeviceAddressEntity(SerialPort com, IMainWindowInterface mainForm, ushort addressOfDeviceSlaveId, byte slaveId, string deviceName) : base(com, mainForm, slaveId)
        {
            _addressOfRegister = addressOfDeviceSlaveId;
            _deviceName = deviceName;
        }

        /// <summary>
        /// Чтение адреса устройства для опроса по протоколу Modbus
        /// </summary>
        private void ReadingRegisterProcedure(object sender, DoWorkEventArgs args)
        {
            // The port is opened only if it is closed. If opening fails, the method returns before
            // the try block, so the finally block does not run and _deviceAddress stays null.
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message,"","","Не удалось прочитать значение флага защиты регистров",true));
                return;
            }
            try
            {
                // _locker is held for the whole exchange, from writing the request to clearing the
                // buffers, so other code locking the same object cannot put its own bytes on the
                // port in between.
                lock (_locker)
                {
                    // Asks for one input register at _addressOfRegister; the answer size that the
                    // loop below waits for comes from this command's BytesAmountInAnswer.
                    var readCommand = new ReadInputRegistersCommand(_slaveId, _addressOfRegister, 1);
                    byte[] readbytes = readCommand.GetMessageBytes();
                    _com.Write(readbytes, 0, readbytes.Length);


                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                        new ComLogArguments(LogEntryType.WriteIntoCom, readCommand.GetMessageString(EncodingType.Ascii),
                                            readCommand.GetMessageString(),
                                            "Запрос на чтение адреса устройства \"" + _deviceName+"\"", false));

                    // Polls up to ReadAttempts times and sleeps ReadTimeout before each check, so
                    // the longest wait is ReadAttempts × ReadTimeout. Only an exact byte count is
                    // read: a partial answer is left to grow, and a reply of any other length
                    // never matches, so the loop runs out.
                    for (int i = 0; i < ReadAttempts; i++)
                    {
                        Thread.Sleep(ReadTimeout);

                        if (_com.BytesToRead == readCommand.BytesAmountInAnswer)
                        {
                            byte[] readingBytes = new byte[_com.BytesToRead];
                            _com.Read(readingBytes, 0, readingBytes.Length);

                            // A valid answer stores the address and returns. An invalid one breaks
                            // out and falls through to the failure entry after the loop, so
                            // _deviceAddress stays null.
                            if (readCommand.ValidateAnswer(readingBytes))
                            {
                                // GetValue returns an object that is unboxed to ushort. Only the
                                // byte that GetLoByte takes from it is kept, so the address fits
                                // the byte? field.
                                var devAddress = (ushort)readCommand.GetValue(readingBytes, 0);
                                byte loByte = devAddress.GetLoByte();

                                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii), readingBytes.ConvertBytesIntoString("", EncodingType.Hex),
                                                         "Чтение адреса устройства успешно: " + loByte , false));

                                // GetDeviceAddress returns this field once the worker has stopped.
                                _deviceAddress = loByte;
                            }
                            else
                            {
                                // Clears the rejected bytes so they cannot be taken as the start
                                // of a later answer on this port.
                                _com.DiscardInBuffer();
                                _com.DiscardOutBuffer();

                                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii), readingBytes.ConvertBytesIntoString("", EncodingType.Hex),
                                                         "Ответ не соответствует команде", true));

                                break;
                            }
                        
                            _com.DiscardInBuffer();
                            _com.DiscardOutBuffer();

                            // Returning from inside the loop skips the failure entry below; the
                            // finally block still runs.
                            return;
                        }
                    }
                    // Reached when no answer of the expected size arrived in time, or after an
                    // invalid answer broke the loop.
                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                        new ComLogArguments(LogEntryType.Message, "", "", "Не удалось прочитать значение флага защиты регистров", true));

                    _com.DiscardInBuffer();
                    _com.DiscardOutBuffer();
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from Write or Read, is reported both to the exchange
                // log and to the event log, and the caller then gets null.
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Ошибка получения адреса устройства: " + ex.Message, true));

                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage,
                            new EventLogArguments(LogMessageType.Error, ex.Message));

            }
            finally
            {
                // Runs on every path that entered the try block and leaves both buffers empty for
                // the next exchange on this port.
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Returns the address byte read from the device, or null on any failure. The field is
        /// reset first so that a value from an earlier call cannot become this call's result.
        /// </summary>
        public byte? GetDeviceAddress()
        {
            _deviceAddress = null;

            // A new worker is made for each call and stored in _worker, because the procedure
            // reports progress through that field.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += ReadingRegisterProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;

            _worker.RunWorkerAsync();

            // Blocks the caller but keeps window messages pumping, so the progress messages the
            // worker posts are handled while it runs.
            while (_worker.IsBusy) 
                System.Windows.Forms.Application.DoEvents();


            return _deviceAddress;
        }

        #region Write Section

        /// <summary>
        /// Установка новоо адреса для опроса
        /// </summary>
        private void SetRegisterProcedure(object sender, DoWorkEventArgs args)
        {
            if (!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение флага защиты регистров", true));
                return;
            }
            try
            {
                lock (_locker)
                {
                    // Starting from zero leaves every bit outside the address byte clear in the
                    // written value. _deviceAddress has a value here because SetDeviceAddress
                    // stores it before it starts the worker.
                    ushort val= 0;
               
                    val = val.SetLoByte(_deviceAddress.Value);

                    // Writes one register at the same _addressOfRegister that the read uses.
                    var setAditionalDeviceAddressCommand = new WriteSingleRegisterCommand(_slaveId, _addressOfRegister);
                    setAditionalDeviceAddressCommand.AddValue(val);

                    var readbytes = setAditionalDeviceAddressCommand.GetMessageBytes();
                    _com.Write(readbytes, 0, readbytes.Length);


                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                        new ComLogArguments(LogEntryType.WriteIntoCom, setAditionalDeviceAddressCommand.GetMessageString(EncodingType.Hex, ""),
                                            setAditionalDeviceAddressCommand.GetMessageString(),
                                            "Установка адреса \""+_deviceAddress+ "\" для опроса устройства \"" + _deviceName+"\" по протоколу Modbus", false));

                    // Polls the same way as the read: up to ReadAttempts checks, ReadTimeout
                    // apart, and only an answer of exactly BytesAmountInAnswer bytes is read. If
                    // none arrives, the loop ends with no log entry and _addressSetResult stays
                    // false.
                    for (int i = 0; i < ReadAttempts; i++)
                    {
                        Thread.Sleep(ReadTimeout);

                        if (_com.BytesToRead == setAditionalDeviceAddressCommand.BytesAmountInAnswer)
                        {
                            var readingBytes = new byte[_com.BytesToRead];
                            _com.Read(readingBytes, 0, readingBytes.Length);

                            // Only a reply that passes ValidateAnswer sets the result. A wrong
                            // answer is logged but also ends the loop, because the break below
                            // runs in both cases.
                            if (setAditionalDeviceAddressCommand.ValidateAnswer(readingBytes))
                            {
                                _addressSetResult = true;
                                _worker.ReportProgress((int) WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                         "Установка адреса успешна" , false));
                                
                            }
                            else
                            {
                                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                         "Получен неверный ответ.", true));

                            }
                        
                            _com.DiscardInBuffer();
                            _com.DiscardOutBuffer();

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the error to the event log directly from the worker thread and also
                // reports it to both UI logs; the result stays false.
                EventLog.Logs.WriteErrorIntoLog(ex, "Ошибка установки адрес устройства для опроса по протоколу Modbus");
                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage,
                        new EventLogArguments(LogMessageType.Error, ex.Message));

                
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Ошибка установки адрес устройства для опроса по протоколу Modbus: " + ex.Message, true));

            }
            finally
            {
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Stores the address for the worker to read, resets the result and runs
        /// SetRegisterProcedure on a new worker, blocking until it ends. Returns true only when the
        /// device sent a valid answer.
        /// </summary>
        public bool SetDeviceAddress(byte address)
        {
            _addressSetResult = false;

            _deviceAddress = address;

            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += SetRegisterProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;

            _worker.RunWorkerAsync();

            while (_worker.IsBusy) 
                System.Windows.Forms.Application.DoEvents();

            return _addressSetResult;
        }    
        #endregion
    }
}
