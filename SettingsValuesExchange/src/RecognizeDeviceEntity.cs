/*
 * Searches every serial port on the machine for Modbus RTU devices at one baud rate and returns
 * one ArgumentsOfRecognize for each slave that answers. Each entry holds the port name, the slave
 * address and the value read from a fixed input register. GetRecognizedDeviceTypes clears the
 * list, sets _doWork and runs RecognizingProcedure on the worker built in the constructor,
 * blocking with DoEvents until it ends. The procedure opens each port in turn, CheckPort walks the
 * slave addresses and CheckAddress sends one probe to each address. _doWork is checked between
 * steps so that CancelRecognize can stop the scan, and progress reaches the main window and the
 * recognizing form through the overridden ReportProgressProcedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using EventLog;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;

namespace SettingsValuesExchange
{
    public class RecognizeDeviceEntity : BaseExchangeEntity
    {
        /// <summary>
        /// Адрес регистра типа устрйоства
        /// </summary>
        private const ushort _registerAddress = 57378;

        /// <summary>
        /// Форма распознавания
        /// </summary>
        private IAutoRecognizeForm _recognizingForm;

        /// <summary>
        /// Распознанные типы устройств
        /// </summary>
        private List<ArgumentsOfRecognize> _lstRecognizedDevices;

        /// <summary>
        /// Скорость обмена для распознавания
        /// </summary>
        private readonly int _baudrate;

        /// <summary>
        /// Количество попыток чтения порта для распознавания
        /// </summary>
        public static int RecognizeReadAttempts = 20;

        /// <summary>
        /// Таймаут чтения порта распознавания
        /// </summary>
        public static int RecognizeReadTimeout = 10;

        /// <summary>
        /// Количество адресов для распознавания на публичном адресе Transducer
        /// </summary>
        public static int AddressesQuantityForPrimaryCheck = 15;

        /// <summary>
        /// Распознаван продожается
        /// </summary>
        private bool _doWork;

        /// <summary>
        /// Тип распознавания
        /// </summary>
        private readonly DeviceRecognizingType _recognizingType;

        /// <summary>
        /// Порт для распознавания
        /// </summary>
        private SerialPort _port;

        /// <summary>
        /// Счетчик распознанных устройств
        /// </summary>
        private int _recognizedDevicesCounter;

        /// <summary>
        /// Passes a null port and slave 0 to the base, because this class opens its own port for
        /// each name into _port and probes many addresses. The worker is built once here, so every
        /// GetRecognizedDeviceTypes call reuses it.
        /// </summary>
        public RecognizeDeviceEntity(IMainWindowInterface mainForm, IAutoRecognizeForm recognizingForm, int baudrate, DeviceRecognizingType recognizingType) : base(null, mainForm, 0)
        {
            _recognizingForm = recognizingForm;
            _baudrate = baudrate;
            _recognizingType = recognizingType;
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += RecognizingProcedure;
            _worker.ProgressChanged += ReportProgressProcedure;

        }

        /// <summary>
        /// Процедура распознавания устрйоств
        /// </summary>
        private void RecognizingProcedure(object sender, DoWorkEventArgs args)
        {
            // _doWork is false until GetRecognizedDeviceTypes sets it, so a cancel that arrives
            // before the worker starts ends the run at once.
            if(_doWork == false)
                return;

            _recognizedDevicesCounter = 0;

            // If the machine reports no port names, the run ends here and the caller gets an empty
            // list.
            var comPortsName = SerialPort.GetPortNames();

            if(comPortsName.Length == 0)
                return;

            foreach (var portName in comPortsName)
            {
                if (_doWork == false)
                    return;
                try
                {
                    // A new SerialPort is created for each name at the chosen baud rate. It is
                    // kept in _port so that CancelRecognize can reach it.
                    _port = new SerialPort(portName, _baudrate);
                    _port.Open();

                    if (_port.IsOpen)
                    {
                        if (_doWork == false)
                            return;

                        CheckPort(_port);

                        // Returning here after a cancel skips Close and leaves the port open;
                        // CancelRecognize closes _port once the worker has stopped.
                        if (_doWork == false)
                            return;

                        _port.Close();
                    }
                    else
                    {
                        _worker.ReportProgress((int)ReportType.LogMessage, new ComLogArguments(LogEntryType.Message, "", "", "Ошибка открытия порта " + portName, true));
                    }
                }
                catch (Exception ex)
                {
                    // An Open failure, for example on a port already in use, is logged, and the
                    // scan moves on to the next name.
                    _worker.ReportProgress((int)ReportType.LogMessage, new ComLogArguments(LogEntryType.Message, "", "", "Ошибка открытия порта " + portName + ": " + ex.Message, true));
                    _worker.ReportProgress((int)ReportType.EventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                }
            }

        }

        /// <summary>
        /// Проверка порта для распознавания устройств
        /// </summary>
        private void CheckPort(SerialPort port)
        {
            // deviceFoundFlag records whether any address on this port has answered, and both
            // early exits below depend on it.
            bool deviceFoundFlag = false;
            // Walks Modbus slave addresses 1 to 247, the range for single devices. Because the
            // loop variable is a byte, it stops at 248 without wrapping.
            for (byte i = 1; i <= 247; i++)
            {
                if (_doWork == false)
                    return;

                // For Transducer, a port is dropped if none of the first
                // AddressesQuantityForPrimaryCheck addresses answered. With the default of 15, the
                // check fires at i = 16, after about 15 × 200 ms = 3 s of silence.
                if (i == AddressesQuantityForPrimaryCheck + 1 && _recognizingType == DeviceRecognizingType.Transducer &&
                    deviceFoundFlag == false)
                    return;

                try
                {
                    if (_doWork == false)
                        return;

                    // Each hit raises the counter, which runs across all ports in one run, and
                    // sends the new count to the form.
                    if (CheckAddress(port, i))
                    {
                        deviceFoundFlag = true;
                        _recognizedDevicesCounter++;
                        _worker.ReportProgress((int)ReportType.RecognizingDevice, _recognizedDevicesCounter);
                    }

                    // For Kip, the first device found ends the scan of this port. Other types scan
                    // all 247 addresses, which takes up to about 247 × 200 ms ≈ 49 s on a silent
                    // port.
                    if(_recognizingType == DeviceRecognizingType.Kip)
                        if (deviceFoundFlag)
                            return;


                    if (_doWork == false)
                        return;
                }
                catch (Exception ex)
                {
                    // A failure at one address is logged and the loop goes on to the next address.
                    _worker.ReportProgress((int)ReportType.LogMessage, new ComLogArguments(LogEntryType.Message, "", "", "Ошибка получения адреса устройства: " + ex.Message, true));
                    _worker.ReportProgress((int)ReportType.EventLogMessage, new EventLogArguments(LogMessageType.Error, ex.Message));
                }
            }


        }

        /// <summary>
        /// Проверка адреса на распознавание
        /// </summary>
        private bool CheckAddress(SerialPort port, byte slaveId)
        {
            try
            {

                // The same fixed register is read at every candidate address, one register per
                // probe.
                var readCommand = new ReadInputRegistersCommand(slaveId, _registerAddress, 1);
                byte[] readbytes = readCommand.GetMessageBytes();
                // Bytes left from an earlier probe, such as an answer that came after its wait,
                // would keep the count below from ever matching.
                port.DiscardInBuffer();
                port.Write(readbytes, 0, readbytes.Length);


                _worker.ReportProgress((int)ReportType.LogMessage,
                    new ComLogArguments(LogEntryType.WriteIntoCom, readCommand.GetMessageString(EncodingType.Hex, ""),
                                        readCommand.GetMessageString(), 
                                        "Проверка адреса \"" + slaveId +
                                        "\", порт: " + port.PortName, false));
                

                // Tells the form which port and address are being probed, for example "COM3, адрес
                // 5".
                _worker.ReportProgress((int)ReportType.FormInfoMessage, string.Format("{0}, адрес {1}", port.PortName, slaveId));

                // By default there are up to 20 checks, 10 ms apart, so about 200 ms per address.
                // Only an answer of exactly BytesAmountInAnswer bytes is read.
                for (int i = 0; i < RecognizeReadAttempts; i++)
                {
                    Thread.Sleep(RecognizeReadTimeout);

                    if (port.BytesToRead == readCommand.BytesAmountInAnswer)
                    {
                        byte[] readingBytes = new byte[port.BytesToRead];
                        port.Read(readingBytes, 0, readingBytes.Length);

                        if (readCommand.ValidateAnswer(readingBytes))
                        {
                            // The register value is stored as the device type. The log shows it as
                            // four hex digits, so a value of 26 appears as 001A.
                            var resultDeviceType = (ushort)readCommand.GetValue(readingBytes,0);
                            _worker.ReportProgress((int)ReportType.LogMessage,
                                            new ComLogArguments(LogEntryType.ReadFromCom,
                                                                readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                                "Тип устройства распознан: " + resultDeviceType.ToString("X").PadLeft(4,'0'), false));


                            // itemId is the position the entry takes in the list, so ids run 0, 1,
                            // 2 in the order devices are found.
                            var itemId = _lstRecognizedDevices.Count;
                            _lstRecognizedDevices.Add(new ArgumentsOfRecognize(itemId,port.PortName, slaveId, resultDeviceType));
                            return true;
                        }
                        else
                        {
                            // A rejected reply is cleared but the loop goes on, so a correct
                            // answer that comes within the remaining checks can still be accepted.
                            port.DiscardInBuffer();
                            port.DiscardOutBuffer();

                            _worker.ReportProgress((int)ReportType.LogMessage,
                                 new ComLogArguments(LogEntryType.ReadFromCom,
                                                     readingBytes.ConvertBytesIntoString("", EncodingType.Hex), readingBytes.ConvertBytesIntoString(" ", EncodingType.Ascii),
                                                     "Ответ не соответствует команде", true));
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any exception counts as no device at that address and is not logged.
                return false;
            }
            return false;
        }

        /// <summary>
        /// A new list is made for each run; the worker fills it, and the same list is returned once
        /// IsBusy goes false.
        /// </summary>
        public List<ArgumentsOfRecognize> GetRecognizedDeviceTypes()
        {
            _lstRecognizedDevices = new List<ArgumentsOfRecognize>();

            _doWork = true;
            _worker.RunWorkerAsync();

            while (_worker.IsBusy)
                System.Windows.Forms.Application.DoEvents();

            return _lstRecognizedDevices;
        }

        public void CancelRecognize()
        {
            // Clearing _doWork makes the worker leave at its next check; the wait that follows
            // ensures the worker has stopped before the port is touched.
            _doWork = false;
            while (_worker.IsBusy)
                System.Windows.Forms.Application.DoEvents();

            // The port is closed only after the worker has finished, so no probe is using it when
            // it closes.
            if(_port != null && _port.IsOpen)
                _port.Close();
        }

        /// <summary>
        /// Процедура вывода сообщений фоновой задачи распознавания
        /// </summary>
        protected override void ReportProgressProcedure(object sender, ProgressChangedEventArgs args)
        {
            ReportType messageType;

            // ProgressPercentage carries a ReportType id, not a percentage. TryParse on its string
            // turns it back into the enum, and an id with no case below is ignored.
            if (Enum.TryParse(args.ProgressPercentage.ToString(), out messageType))
            {
                switch (messageType)
                {
                    case ReportType.EventLogMessage:     //сообщение в журнал
                        var message = args.UserState as EventLogArguments;
                        if (message != null)
                            _mainWindow.AddMessageIntoLog(message.Message, message.MessageType, message.WriteIntoSystemLog);
                        break;

                    case ReportType.LogMessage:       //сообщение в окно обмена
                        var comLogMessage = args.UserState as ComLogArguments;
                        if (comLogMessage != null)
                            _mainWindow.AddMessageIntoComLog(comLogMessage.OperationType,
                                              comLogMessage.HexBytes,
                                              comLogMessage.AsciiBytes,
                                              comLogMessage.Info, comLogMessage.IsError);
                        break;

                    case ReportType.UpdateSetting:
                        var settingArgs = args.UserState as SettingDisplayValueArguments;
                        if (settingArgs.Setting != null)
                            _mainWindow.DisplaySettingCurrentValue(settingArgs.Setting, settingArgs.IsSuccessfulUpdate);
                        break;
                    case ReportType.RecognizingDevice:       
                        // UserState here is the boxed counter sent from CheckPort.
                        _recognizingForm.DisplayQuantityOfRecognizedDevices((int) args.UserState);
                        break;
                    case ReportType.FormInfoMessage:
                        // UserState is the port-and-address text sent by CheckAddress.
                        _recognizingForm.DisplayInfo(args.UserState.ToString());
                        break;
                }
            }
        }

    }

}
