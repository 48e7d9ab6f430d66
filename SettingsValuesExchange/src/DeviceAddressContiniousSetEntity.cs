using System;
using System.Text;
using System.IO.Ports;
using ConfiguratorXmlData;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using EventLog;

namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет операцию непрерывной отправки широковещательного запроса
    /// </summary>
    public class DeviceAddressContiniousSetEntity : BaseExchangeEntity
    {
        /// <summary>
        /// адрес, на который производится замена текущего (ранее заданного адреса в устройстве)
        /// </summary>
        private readonly byte _newAddress;
        /// <summary>
        /// адрес отправляемых регистров
        /// </summary>
        private ushort _addressOfRegister = 0xF000;
        /// <summary>
        /// интервал отправки сообщений
        /// </summary>
        private readonly int _interval;
        /// <summary>
        /// окно для установки заданного адреса (используется для мигания индикатора окна)
        /// </summary>
        private ISetModbusAddressWindow _serviceWindow;
        /// <summary>
        /// поле, отвечающее за работу алгоритма отправки
        /// </summary>
        private bool _doWork;

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="com">ком-порт</param>
        /// <param name="mainForm">главное окно</param>
        /// <param name="serviceWindow">окно установки адреса</param>
        /// <param name="newAddress">заданный адрес для замены на текущий</param>
        public DeviceAddressContiniousSetEntity(SerialPort com, IMainWindowInterface mainForm, ISetModbusAddressWindow serviceWindow, byte newAddress, int interval)
            : base(com, mainForm, 0x00) //так как однабайтовый адрес устройства нужно будет отправлять DoBytes=FF
        {
            // The base slave id is 0. The broadcast command below is built with its own address
            // 0xFF and does not use _slaveId.
            _newAddress = newAddress;
            _interval = interval;
            _serviceWindow = serviceWindow;
            //создание обработчика для фонового потока выполнения операции
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // The worker is created once per entity. Calling Start again while the previous loop
            // is still running makes RunWorkerAsync throw InvalidOperationException.
            _worker.DoWork += new DoWorkEventHandler(SendingBroadcastingQueryProcedure);
            _worker.ProgressChanged += new ProgressChangedEventHandler(ReportProgressProcedure);
        }

        public void StartSendingBroadcastingQuery()
        {
            // Set before starting the worker so the loop's first check passes.
            _doWork = true;
            _worker.RunWorkerAsync();
        }

        public void StopSendingBroadcastingQuery()
        {
            // Only clears the flag. The worker is not cancelled; the loop ends after the sleep in
            // progress, on its next check.
            _doWork = false;
        }

        /// <summary>
        /// процедура отправки сообщения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void SendingBroadcastingQueryProcedure(object sender, DoWorkEventArgs args)
        {
            while (_doWork)
            {
                try
                {
                    //открытие COM-порта
                    if (!_com.IsOpen && !TryOpenComPort())
                    {
                        // A closed port does not end the loop. It waits RestoreConnectionTimeout
                        // and tries again on the next pass until stopped.
                        _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom, "", "", "COM порт не открыт", true));
                        //через указанный промежуток времени будет попытка запуска
                        Thread.Sleep(RestoreConnectionTimeout);
                        continue;
                    }

                    //если не требуется отправлять - выход из цикла
                    if (!_doWork)
                        break;

                    //формирование значения регистра с новым адресом
                    ushort doubleBytesValue = 0;
                    // The new address goes in the low byte and the high byte stays 0, e.g. address
                    // 17 gives the register value 0x0011.
                    doubleBytesValue = doubleBytesValue.SetLoByte(_newAddress);

                    WriteSingleRegisterCommand writeAddrCommand = new WriteSingleRegisterCommand(0xFF, _addressOfRegister);
                    writeAddrCommand.AddValue(doubleBytesValue);

                    byte[] bytes = writeAddrCommand.GetMessageBytes();
                    // No answer is read back. The same message is simply repeated every _interval
                    // milliseconds until stopped.
                    _com.Write(bytes, 0, bytes.Length);

                    //лог о записи отправляемого сообщения
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                        writeAddrCommand.GetMessageString(EncodingType.Ascii), writeAddrCommand.GetMessageString(), "Отправка широковещательного сообщения для установки адреса опроса " + _newAddress,
                        false));

                    //индикация на окне
                    _serviceWindow.Blink();

                    Thread.Sleep(_interval);

                }
                catch (Exception ex)
                {
                    // An exception ends only the current pass. The loop keeps running while
                    // _doWork is true, so a repeating error is logged on every pass.
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom, "", "", ex.Message, true));
                    _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, ex.Message, false));
                }

            }
        }

    }
}
