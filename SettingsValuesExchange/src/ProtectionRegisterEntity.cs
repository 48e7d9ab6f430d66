/*
 * Reads and sets the register-protection coil of a Modbus RTU device, using the serial port passed
 * in. GetProtectionFlagValue and SetProtectionStateValueTrue each reset their result field, run
 * one exchange on a new BackgroundWorker and spin on DoEvents until it ends. They then return what
 * the worker stored in _tempConfigurationState or _protectionSetResult. Each exchange writes one
 * command under _locker, polls for an answer of the exact expected size, validates it and clears
 * the port buffers. The write here only turns the coil on, and log lines reach the UI through the
 * inherited ReportProgressProcedure.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using ConfiguratorXmlData;
using EventLog;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;
using System.Threading;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Класс для чтения и установки флага защиты регистров
    /// </summary>
    public class ProtectionRegisterEntity : BaseExchangeEntity
    {
        /// <summary>
        /// Адрес регистра защиты
        /// </summary>
        private ushort _protectionFlagAddress;

        /// <summary>
        /// Название устройства с котоым ведется обмен
        /// </summary>
        private string _deviceName;

        /// <summary>
        /// Защита регистров
        /// </summary>
        private ConfigurationState _tempConfigurationState;

        /// <summary>
        /// Результат установки флага защиты регистров
        /// </summary>
        private bool _protectionSetResult;

        /// <summary>
        /// The state starts as Unknown and the result as false. Each public call resets its own
        /// field again before running, so these starting values matter only until the first call.
        /// </summary>
        public ProtectionRegisterEntity(SerialPort com, IMainWindowInterface mainForm, ushort protectionFlagAddress, byte slaveId, string deviceName) : base(com, mainForm, slaveId)
        {
            _protectionFlagAddress = protectionFlagAddress;
            _deviceName = deviceName;
            _tempConfigurationState = ConfigurationState.Unknown;
            _protectionSetResult = false;
        }

        #region Read Section
        /// <summary>
        /// Чтение флага защиты регистров
        /// </summary>
        private void ReadingProtectionFlagProcedure(object sender, DoWorkEventArgs args)
        {
            // If the port is closed and cannot be opened, the read ends here, and the state stays
            // at the Unknown that GetProtectionFlagValue set before starting the worker.
            if(!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message,"","","Не удалось прочитать значение флага защиты регистров",true));
                return;
            }
            try
            {
                // The lock covers the request, the polling and the buffer clearing, so other code
                // locking _locker cannot interleave bytes on the port during this exchange.
                lock (_locker)
                {
                    // Reads a single coil at _protectionFlagAddress; its expected answer length is
                    // what the loop below compares against.
                    var readCoilstCommand = new ReadCoilsCommand(_slaveId, _protectionFlagAddress, 1);
                    byte[] readbytes = readCoilstCommand.GetMessageBytes();
                    _com.Write(readbytes, 0, readbytes.Length);


                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                        new ComLogArguments(LogEntryType.WriteIntoCom, readCoilstCommand.GetMessageString(EncodingType.Hex,""),
                                            readCoilstCommand.GetMessageString(),
                                            "Запрос на чтение состояния флага защиты регистров устройства " + _deviceName, false));

                    // Checks the port up to ReadAttempts times, sleeping ReadTimeout before each
                    // check. With three attempts, for example, an answer that arrives after the
                    // third check is never read and is dropped by the finally block.
                    for (int i = 0; i < ReadAttempts; i++)
                    {
                        Thread.Sleep(ReadTimeout);

                        if (_com.BytesToRead == readCoilstCommand.BytesAmountInAnswer)
                        {
                            byte[] readingBytes = new byte[_com.BytesToRead];
                            _com.Read(readingBytes, 0, readingBytes.Length);

                            // GetValue gives an object that is unboxed to bool for the one coil
                            // read. A reply that fails validation breaks out of the loop to the
                            // Unknown branch that follows it.
                            if (readCoilstCommand.ValidateAnswer(readingBytes))
                            {
                                var state = (bool)readCoilstCommand.GetValue(readingBytes, 0);
                                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                         "Чтение флага защиты регистров успешно: " + state , false));

                                // Coil on (protection set) means writing is Forbidden, coil off Allowed.
                                _tempConfigurationState = state ? ConfigurationState.Forbidden : ConfigurationState.Allowed;
                            }
                            else
                            {
                                // Drops the rejected bytes so that they cannot be counted as part
                                // of the answer to a later request.
                                _com.DiscardInBuffer();
                                _com.DiscardOutBuffer();

                                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                         "Ответ не соответствует команде", true));

                                break;
                            }
                        
                            _com.DiscardInBuffer();
                            _com.DiscardOutBuffer();

                            // A valid answer returns here and skips the failure entry and the
                            // Unknown reset after the loop.
                            return;
                        }
                    }
                    // Reached on a timeout or a rejected answer. Both end as Unknown, so callers
                    // can tell them apart only from the log, not from the return value.
                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                        new ComLogArguments(LogEntryType.Message, "", "", "Не удалось прочитать значение флага защиты регистров", true));

                    _tempConfigurationState = ConfigurationState.Unknown;
                    _com.DiscardInBuffer();
                    _com.DiscardOutBuffer();
                }
            }
            catch (Exception ex)
            {
                // Logs the exception to the event log from the worker thread, then reports it to
                // both UI logs. Any exception makes the result Unknown.
                EventLog.Logs.WriteErrorIntoLog(ex, "Ошибка получения значения флага защиты регистров");


                
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Не удалось прочитать значение флага защиты регистров: " + ex.Message, true));

                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage,
                            new EventLogArguments(LogMessageType.Error, ex.Message));

                _tempConfigurationState = ConfigurationState.Unknown;
            }
            finally
            {
                // Runs after every path that entered the try block and leaves the port buffers
                // empty for the next command.
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Blocks until the read ends and returns Forbidden (flag set), Allowed, or Unknown on port
        /// failure, timeout, a wrong answer or an exception.
        /// </summary>
        public ConfigurationState GetProtectionFlagValue()
        {
           
            // The reset comes before the worker starts, so a failure path that never assigns the
            // field, such as a port that will not open, still returns Unknown.
            _tempConfigurationState = ConfigurationState.Unknown;

            // A new worker is created on every call and stored in _worker, because the procedure
            // reports through that field.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += ReadingProtectionFlagProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;

            _worker.RunWorkerAsync();

            // Spins on DoEvents so the progress messages the worker posts are handled while this
            // call blocks its caller.
            while (_worker.IsBusy)
                System.Windows.Forms.Application.DoEvents();


            return _tempConfigurationState;
        }

        #endregion

        #region Write Section

        /// <summary>
        /// Установка флага защиты регистров
        /// </summary>
        private void SetProtectionFlagProcedure(object sender, DoWorkEventArgs args)
        {
            // If the port cannot be opened, the write is skipped and _protectionSetResult stays
            // false.
            if(!_com.IsOpen && !TryOpenComPort())
            {
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение флага защиты регистров", true));
                return;
            }
            try
            {
                lock (_locker)
                {
                    // Builds a single-coil write at the same address the read uses. AddValue(true)
                    // turns protection on, which a later read reports as Forbidden.
                    var setProtectionFlagCommand = new WriteSingleCoilCommand(_slaveId, _protectionFlagAddress);
                    setProtectionFlagCommand.AddValue(true);

                    var readbytes = setProtectionFlagCommand.GetMessageBytes();
                    _com.Write(readbytes, 0, readbytes.Length);


                    _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                        new ComLogArguments(LogEntryType.WriteIntoCom, setProtectionFlagCommand.GetMessageString(EncodingType.Hex,""),
                                            setProtectionFlagCommand.GetMessageString(),
                                            "Установка флага защиты регистров утройства " + _deviceName, false));

                    // Polls the same way as the read. If no answer of exactly BytesAmountInAnswer
                    // bytes arrives, the loop ends with no log entry and the result stays false.
                    for (int i = 0; i < ReadAttempts; i++)
                    {
                        Thread.Sleep(ReadTimeout);

                        if (_com.BytesToRead == setProtectionFlagCommand.BytesAmountInAnswer)
                        {
                            var readingBytes = new byte[_com.BytesToRead];
                            _com.Read(readingBytes, 0, readingBytes.Length);

                            // Only an answer that passes ValidateAnswer sets the result to true; a
                            // rejected one is logged as an error.
                            if (setProtectionFlagCommand.ValidateAnswer(readingBytes))
                            {
                                _protectionSetResult = true;
                                _worker.ReportProgress((int) WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                         "Установка флага успешна" , false));
                                
                            }
                            else
                            {
                                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                                     new ComLogArguments(LogEntryType.ReadFromCom,
                                                         readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                         "Получен неверный ответ.", true));

                            }
                        
                            // The buffers are cleared and the loop is left after any answer of the
                            // expected size, whether it was valid or not.
                            _com.DiscardInBuffer();
                            _com.DiscardOutBuffer();

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Records the error in the event log from the worker thread, then reports it to
                // both UI logs; the result stays false.
                EventLog.Logs.WriteErrorIntoLog(ex, "Ошибка установки флага защиты регистров");
                _worker.ReportProgress((int)WorkerReportID.LogEventLogMessage,
                        new EventLogArguments(LogMessageType.Error, ex.Message));

                
                _worker.ReportProgress((int)WorkerReportID.LogComExchange,
                    new ComLogArguments(LogEntryType.Message, "", "", "Ошибка установки флага защиты регистров: " + ex.Message, true));

            }
            finally
            {
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// Returns true only when a reply of the expected size passed ValidateAnswer. A closed
        /// port, a timeout, a wrong answer or an exception all return false.
        /// </summary>
        public bool SetProtectionStateValueTrue()
        {
            _protectionSetResult = false;


            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += SetProtectionFlagProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;

            _worker.RunWorkerAsync();

            while (_worker.IsBusy) 
                System.Windows.Forms.Application.DoEvents();

            return _protectionSetResult;
        }    
        #endregion
    }
}
