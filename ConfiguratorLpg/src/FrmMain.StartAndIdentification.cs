/*
 * Runs the opening stages of a device configuration wizard. On load it copies settings into the
 * shared CommonData.AccessInstance and loads device descriptions from XML. After the driver check,
 * a background worker repeatedly looks for the device's serial port, opens it and reads the device
 * type and serial number. It then turns power saving off and reports each step through
 * ReportProgress codes, which ReportProgressProcedure turns into log lines, status text, the
 * serial number label and the next-step button. The open port stays in
 * CommonData.AccessInstance.SerialPort and is shared by the worker, the closing handler and
 * writers such as WriteSmsSetting; on close, identification is stopped before power saving is
 * restored and the port is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using ConfiguratorLpg.Data;
using ConfiguratorLpg.FileReaders;
using ConfiguratorXmlData;
using EventLog;
using SettingsValuesExchange;


namespace ConfiguratorLpg
{
    public partial class FrmMain : Form, IMainWindowInterface
    {
        #region Переменные

            /// <summary>
            /// Флаг, показывающий, что мы меняем данные сесиий операторов сами 
            /// (при выборе в комбо боксе оператора, чтобы не было зацикленности)
            /// </summary>
            private bool _changeOperatorSettings = true;

            /// <summary>
            /// Флаг, устанавливаемый при отправке данных устройству, 
            /// чтобы на вопрос о выходе с программы, не спрашивать подтверждения. 
            /// </summary>
            private bool _isFinalExit = false;

            /// <summary>
            /// Wraps the threadWorker field. StartDeviceIdentification stores a new worker here on
            /// every run, and GetComPortName, ConnectToComPort, GetSerialNumber, GetDeviceType and
            /// DisablePowerSavingMode report through whatever worker this returns, so they are
            /// meant to run inside the identification pass.
            /// </summary>
            public BackgroundWorker _deviceRecognizeWorker
            {
                get { return threadWorker; }
                set { threadWorker = value; }
            }
 
            /// <summary>
            /// Признак того, что в процессе распознавания устройства приложению пришлось установить WDM-драйверы.
            /// </summary>
            private bool _driversWereInstalling = false;

            /// <summary>
            /// Designer container for non-visual components; it is released in Dispose.
            /// </summary>
            private IContainer components = null;

        #endregion



        #region Конструктор, загрузка формы

            /// <summary>
            /// Only builds the designer controls; all runtime setup waits for the Load event.
            /// </summary>
            public FrmMain()
            {
                InitializeComponent();
            }

            protected override void Dispose(bool disposing)
            {
                // Designer-owned components are released only on an explicit Dispose, not when
                // called from a finalizer.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            private void FrmMain_Load(object sender, EventArgs e)
            {
                // Runs first so that rtbDebugLog.Visible, which AddLineIntoDebugLog checks, is
                // settled before anything is logged.
                TuneForm();
        
                Text = Application.ProductName + "  v." + Application.ProductVersion;
                
                cbxTelecomOperator.SelectedIndex = 0;

                // Static values, so they apply to every read and write entity created afterwards:
                // 40 attempts per exchange with a read timeout of 4.
                BaseExchangeEntity.ReadAttempts = 40;
                BaseExchangeEntity.ReadTimeout = 4;

                Logs.AllowWriting = false;

                // Copied into the shared instance so the worker thread reads them from there; the
                // interval is multiplied by 1000 for Thread.Sleep, so a value of 5 waits 5000 ms
                // between identification passes.
                CommonData.AccessInstance.RecognizingIntervalSeconds = Properties.Settings.Default.RecognizingIntervalSeconds;
                CommonData.AccessInstance.ModbusAddressSerialNumber = Properties.Settings.Default.ModbusAddressSerialNumber;
                CommonData.AccessInstance.ModbusAddressDeviceType = Properties.Settings.Default.ModbusAddressDeviceType;
                CommonData.AccessInstance.ModbusAddressPowerSavingMode = Properties.Settings.Default.ModbusAddressPowerSavingMode;
                CommonData.AccessInstance.ModbusAddressSleepForced = Properties.Settings.Default.ModbusAddressSleepForced;

                CommonData.AccessInstance.DeviceXmlAddress = Properties.Settings.Default.DeviceXmlAddress;
                CommonData.AccessInstance.LogFileName = Properties.Settings.Default.LogFileName;

                //грузим настройки исполнений устройств
                try
                {
                    // The first entry of this list drives both the settings tabs below and the
                    // type check in RecognizeProcedure.
                    CommonData.AccessInstance.LstLpgDevices = XmlDeviceReader.LoadLpgDevices(CommonData.AccessInstance.DeviceXmlAddress);
                
                    if (CommonData.AccessInstance.LstLpgDevices == null || CommonData.AccessInstance.LstLpgDevices.Count == 0)
                    {
                        MessageBox.Show(@"Не обнаружено ни одного устройства. Приложение будет закрыто.",
                                          @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // The return stops the two Tune calls below from indexing element 0 of an
                        // empty or null list while the exit is pending.
                        Application.Exit();
                        return;
                    }                    
                }
                catch (Exception exc)
                {
                    // Any exception from reading the XML ends the application the same way as an
                    // empty list.
                    MessageBox.Show(exc.Message + @" Приложение будет закрыто.", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }


                // Only the first device description is used to build the SMS and session tabs.
                TuneSmsSettingsTab(CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings);
                TuneSessionSettingsTab(CommonData.AccessInstance.LstLpgDevices[0].LstSessionsSettings);
            }

            /// <summary>
            /// Runs only when _isFinalExit is false. Order matters: the worker is stopped, then
            /// power saving is written back while the port is still open, and only then is the
            /// port closed. When identification was skipped and no port was opened, nothing is
            /// written.
            /// </summary>
            private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
            {
                try
                {
                    if (!_isFinalExit)
                    {
                        string question;

                        // Tab indices 3, 4 and 5 get a warning that configuration is not finished;
                        // every other tab gets a plain exit question.
                        if (tabControlMain.SelectedIndex == 3 || tabControlMain.SelectedIndex == 4 || tabControlMain.SelectedIndex == 5)
                        {
                            question = "Настройка устройства не завершена. Закрыть приложение?";
                        }
                        else
                        {
                            question = "Закрыть приложение?";
                        }
                        
                        if (MessageBox.Show(question, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Returns once the worker's pass has ended, so the writes below have
                            // the port to themselves.
                            StopDeviceIdentification();


                            if (CommonData.AccessInstance.SerialPort != null && CommonData.AccessInstance.SerialPort.IsOpen)
                            {
                                // Both writes log straight to the debug log and status bar rather
                                // than through the worker, which has stopped by this point.
                                EnablePowerSavingMode(CommonData.AccessInstance.ModbusAddressPowerSavingMode);
                                ForcedEnablePowerSavingMode(CommonData.AccessInstance.ModbusAddressSleepForced);
                            }

                            // IsOpen is checked again just before closing the shared port.
                            if (CommonData.AccessInstance.SerialPort != null && CommonData.AccessInstance.SerialPort.IsOpen)
                            {
                                CommonData.AccessInstance.SerialPort.Close();
                            }
                        }
                        else e.Cancel = true;
                    }
                }
                catch { }
            }

            /// <summary>
            /// Marks the link as visited and opens the vendor site through the shell's default
            /// handler.
            /// </summary>
            private void linkLpgWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                linkLpgWebsite.LinkVisited = true;
                System.Diagnostics.Process.Start("http://lpg.vendor.example/");
            }

            /// <summary>
            /// Jumping straight to tpgSensorSetting bypasses the driver check and identification,
            /// so no port is opened and closing the form later writes nothing to the device.
            /// </summary>
            private void btnGoToInstallationStage_Click(object sender, EventArgs e)
            {
                if (MessageBox.Show(@"Пропустить этап настройки и перейти сразу к монтажу?", @"Пропуск настроек", 
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    tabControlMain.SelectTab(tpgSensorSetting);
            }

            /// <summary>
            /// Moves to the driver preparation tab; btnContinue_Click there starts the driver
            /// check.
            /// </summary>
            private void btnStartWorking_Click(object sender, EventArgs e)
            {
                tabControlMain.SelectTab(tpgPrepareToConfiguration);
            }

        #endregion

            #region Настройка первичной конфигурации - идентификация подключенного к порту устройства, считывание серийного номера, типа устройства
               
            /// <summary>
            /// Called from btnContinue_Click once drivers are present, or once the user chooses to
            /// go on after a driver read error; each call creates and starts a new worker.
            /// </summary>
            private void GoToDeviceIdentificationTab()
            {
                    tabControlMain.SelectTab(tpgIdentification);
                    labSerialNumber.Text = @"Распознавание устройства...";
                    //сразу после выбора вкладки стартуем процедуру идентификации девайса

                    StartDeviceIdentification();
            }

            /// <summary>
            /// Runs on the worker thread, so every message goes out as progress code 0 and lands in
            /// the debug log. Non-empty log text from ComPortsCheck counts as failure even if a
            /// name came back. Both failure cases return null, which RecognizeProcedure treats as
            /// "wait and retry".
            /// </summary>
            private string GetComPortName()
            {
                _deviceRecognizeWorker.ReportProgress(0, @"Определяется порт, к которому подключено устройство.");
                string comNameLog; 
                string comName = ComPortsCheck.GetComPortNameWithDevice(out comNameLog);

                if (!string.IsNullOrEmpty(comNameLog))
                {
                    _deviceRecognizeWorker.ReportProgress(0, @"Порт, к которому подключено устройство не найден: " + comNameLog);
                    return null;
                }
                else if (string.IsNullOrEmpty(comName))
                {
                    _deviceRecognizeWorker.ReportProgress(0, @"Порт, к которому подключено устройство не найден.");
                    return null;
                }
                else
                {
                    _deviceRecognizeWorker.ReportProgress(0, @"Найден порт, к которому подключено устройство: " + comName);
                    return comName;
                }
            }

            /// <summary>
            /// Replaces the shared port with a new 57600-baud port that is otherwise left at
            /// SerialPort defaults. If Open throws, the unopened object stays in CommonData, and
            /// RecognizeProcedure's IsOpen check sends the next pass back to port search.
            /// </summary>
            private bool ConnectToComPort(string comName)
            {
                _deviceRecognizeWorker.ReportProgress(0, @"Подключение к порту...");

                try
                {
                    CommonData.AccessInstance.SerialPort = new SerialPort(comName) {BaudRate = 57600};
                    CommonData.AccessInstance.SerialPort.Open();

                    _deviceRecognizeWorker.ReportProgress(0, @"Подключение к порту " + comName + " успешно.");
                    return true;
                }
                catch(Exception ex)
                {
                    _deviceRecognizeWorker.ReportProgress(0, @"Ошибка открытия порта " + comName + @": " + ex.Message);
                    return false;
                }
            }

            /// <summary>
            /// Builds a read-only 32-bit setting at the given address and reads it in one exchange
            /// through MultipleSettingsReadEntity. It passes this form as the log sink and 1 as the
            /// third argument, as every entity in this file does. Returns the value as decimal
            /// text, or null if no value was read. Exceptions from the exchange reach
            /// RecognizeProcedure's catch.
            /// </summary>
            public string GetSerialNumber(ushort modbusAddress)
            {
                _deviceRecognizeWorker.ReportProgress(0, "Чтение серийного номера...");

                Setting serNumSetting = new Uint32Setting(0, modbusAddress,
                                                           "Серийный номер", "Серийный номер",
                                                           SettingAccessLevel.ReadOnly);

                var multipeReadEntityTelemetry = new MultipleSettingsReadEntity(CommonData.AccessInstance.SerialPort,
                                                                                this,
                                                                                1,
                                                                                new List<Setting> { serNumSetting });

                //выполняем чтение
                multipeReadEntityTelemetry.GetSettingsValue();


                if (serNumSetting.HasCurrentValue)
                {
                    _deviceRecognizeWorker.ReportProgress(0, "Чтение серийного номера успешно.");
                    // Invariant culture keeps the text free of group separators; a read of 1234567
                    // becomes "1234567".
                    return Convert.ToUInt32(serNumSetting.CurrentValue).ToString(CultureInfo.InvariantCulture);
                }

                _deviceRecognizeWorker.ReportProgress(0, "Не удалось прочесть серийный номер.");
                return null;
            }

            /// <summary>
            /// Writes false to the boolean power saving setting at the given address. It reports
            /// through the worker, so it belongs to the identification pass; the result decides
            /// whether identification ends.
            /// </summary>
            public bool DisablePowerSavingMode(ushort modbusAddress)
            {
                _deviceRecognizeWorker.ReportProgress(0, "Отключение энергосбережения...");
                
                Setting powerModeEnableSetting = new BoolSetting(0, modbusAddress,
                                                                 "Режим энергосбережения", "Режим энергосбережения",
                                                                 SettingAccessLevel.ReadWrite);

                var singleSettingWriteEntity = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort,
                                                                            this, 1,
                                                                            powerModeEnableSetting);

                bool res = singleSettingWriteEntity.WriteSettingValue(false);

                if (res)
                {
                    _deviceRecognizeWorker.ReportProgress(0, "Отключение энергосбережения выполнено.");
                    return true;
                    
                }
                
                _deviceRecognizeWorker.ReportProgress(0, "Ошибка отключения энергосбережения.");
                return false;
            }
           
            /// <summary>
            /// Counterpart of DisablePowerSavingMode used at form close. It writes true and reports
            /// through the debug log and status bar directly, because the worker has already
            /// stopped.
            /// </summary>
            public bool EnablePowerSavingMode(ushort modbusAddress)
            {
                AddLineIntoDebugLog("Включение энергосбережения...");
                SetInfoMessage("Включение энергосбережения...");
                
                Setting powerModeEnableSetting = new BoolSetting(0, modbusAddress,
                                                                   "Режим энергосбережения", "Режим энергосбережения",
                                                                   SettingAccessLevel.ReadWrite);

                var singleSettingWriteEntity = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort,
                                                                            this, 1,
                                                                            powerModeEnableSetting);

                bool res = singleSettingWriteEntity.WriteSettingValue(true);

                if (res)
                {
                    AddLineIntoDebugLog("Включение энергосбережения выполнено.");
                    SetInfoMessage("Включение энергосбережения выполнено.");
                    return true;
                }

                AddLineIntoDebugLog("Ошибка включение энергосбережения.");
                SetInfoMessage("Ошибка включение энергосбережения.");
                return false;
            }

            /// <summary>
            /// Reads a 16-bit setting at the given address the same way GetSerialNumber reads its
            /// value. Returns the value widened to uint, or 0 when nothing was read.
            /// RecognizeProcedure compares the result with the first device description's Type.
            /// </summary>
            public uint GetDeviceType(ushort modbusAddress)
            {
                _deviceRecognizeWorker.ReportProgress(0, "Чтение типа устройства...");

                Setting deviceTypeSetting = new Uint16Setting(0, modbusAddress,
                                                               "Тип устройства", "Тип устройства",
                                                               SettingAccessLevel.ReadOnly);
                var multipeReadEntityTelemetry = new MultipleSettingsReadEntity(CommonData.AccessInstance.SerialPort,
                                                                                this,
                                                                                1,
                                                                                new List<Setting> { deviceTypeSetting });

                //выполняем чтение
                multipeReadEntityTelemetry.GetSettingsValue();


                if (deviceTypeSetting.HasCurrentValue)
                {
                    _deviceRecognizeWorker.ReportProgress(0, "Чтение типа устройства успешно.");
                    return Convert.ToUInt16(deviceTypeSetting.CurrentValue);
                }

                _deviceRecognizeWorker.ReportProgress(0, "Не удалось считать тип устройства.");
                return 0;
            }
            
            private void StartDeviceIdentification()
            {
                // WorkerReportsProgress is required because every step talks to the UI through
                // ReportProgress. WorkerSupportsCancellation is required for
                // StopDeviceIdentification's CancelAsync.
                var deviceRecognizeWorker = new BackgroundWorker();
                deviceRecognizeWorker.WorkerReportsProgress = true;
                deviceRecognizeWorker.WorkerSupportsCancellation = true;

                // Stored before the handlers are attached and the worker is started, so
                // RecognizeProcedure and the helper methods, which read the property, see this
                // worker.
                _deviceRecognizeWorker = deviceRecognizeWorker;

                _deviceRecognizeWorker.DoWork += RecognizeProcedure;
                // No RunWorkerCompleted handler is attached; success reaches the UI as progress
                // code 2 instead.
                _deviceRecognizeWorker.ProgressChanged += ReportProgressProcedure;
                _deviceRecognizeWorker.RunWorkerAsync();
            }

            /// <summary>
            /// Safe to call when identification never started or has already finished. CancelAsync
            /// only requests a stop, so this waits, pumping messages for the worker's completion,
            /// until the pass under way has left the port.
            /// </summary>
            private void StopDeviceIdentification()
            {
                if (_deviceRecognizeWorker != null && _deviceRecognizeWorker.IsBusy)
                {
                    _deviceRecognizeWorker.CancelAsync();

                    while (_deviceRecognizeWorker.IsBusy)
                    {
                        Application.DoEvents();
                        // The worker's Thread.Sleep does not wake on cancellation. With a 5-second
                        // interval, this loop can spin for up to about 5 seconds, pumping messages
                        // every 10 ms, before IsBusy clears.
                        Thread.Sleep(10);
                    }
                }
            }

            /// <summary>
            /// Repeats passes until cancelled or until the device is identified. A pass finds and
            /// opens a port if none is open, checks the device type, reads the serial number and
            /// disables power saving; any failed step leads to a wait and a new pass.
            /// </summary>
            private void RecognizeProcedure(object sender, DoWorkEventArgs args)
            {
                while (!_deviceRecognizeWorker.CancellationPending)
                {
                    try
                    {
                        // The port is searched for and opened only when the shared one is missing
                        // or closed; later passes reuse the open port.
                        if (CommonData.AccessInstance.SerialPort == null || !CommonData.AccessInstance.SerialPort.IsOpen)
                        {
                            _deviceRecognizeWorker.ReportProgress(1, "Поиск порта...");

                            string comPortName = GetComPortName();

                            // The || short-circuits, so ConnectToComPort is tried only when a port
                            // name was found.
                            if (string.IsNullOrEmpty(comPortName) || !ConnectToComPort(comPortName))
                            {
                                //подождем опрашивая
                                Thread.Sleep(CommonData.AccessInstance.RecognizingIntervalSeconds*1000);
                                // Skips the sleep at the bottom of the loop, so a failed port
                                // search waits one interval, not two.
                                continue;
                            }
                        }

                        _deviceRecognizeWorker.ReportProgress(1, "Идентификация устройства...");

                        uint deviceType = GetDeviceType(CommonData.AccessInstance.ModbusAddressDeviceType);

                        // Only a device whose type equals the first loaded description's Type
                        // moves on to the serial number read.
                        if (deviceType == CommonData.AccessInstance.LstLpgDevices[0].Type)
                        {
                            string serialNumber = GetSerialNumber(CommonData.AccessInstance.ModbusAddressSerialNumber);

                            if (!string.IsNullOrEmpty(serialNumber))
                            {
                                // Code 4 puts the serial number on the form before power saving is
                                // touched, so the label shows it even if the next step fails and
                                // the pass is retried.
                                _deviceRecognizeWorker.ReportProgress(4, serialNumber); //отобразить на форме

                                if (DisablePowerSavingMode(CommonData.AccessInstance.ModbusAddressPowerSavingMode))
                                {
                                    // Code 2 enables the next-step button; returning without
                                    // setting args.Cancel lets the worker complete normally.
                                    _deviceRecognizeWorker.ReportProgress(2);
                                    return;
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                    }

                    // Reached after a wrong device type, a missing serial number, a failed power
                    // saving write or a swallowed exception; the next pass keeps the already open
                    // port.
                    Thread.Sleep(CommonData.AccessInstance.RecognizingIntervalSeconds*1000);
                }

                if (_deviceRecognizeWorker.CancellationPending)
                {
                    // Marks the run as cancelled, so the worker's completion reports cancellation
                    // rather than a normal finish.
                    args.Cancel = true;
                }
            }

            /// <summary>
            /// Runs on the UI thread for each ReportProgress call. Code 0 goes to the debug log, 1
            /// to the status bar, 2 marks success, 3 disables the next-step button and 4 shows the
            /// serial number. Reports still queued after a stop request are dropped.
            /// </summary>
            private void ReportProgressProcedure(object sender, ProgressChangedEventArgs args)
            {
                if (!_deviceRecognizeWorker.CancellationPending)
                {
                    if (args.ProgressPercentage == 0)
                    {
                        // Codes 0 and 1 call ToString on UserState, so they expect a message; code
                        // 2 carries none and does not read it.
                        AddLineIntoDebugLog(args.UserState.ToString());
                    }

                    if (args.ProgressPercentage == 1)
                    {
                        SetInfoMessage(args.UserState.ToString());
                    }

                    if (args.ProgressPercentage == 2)
                    {
                        btnFollowToConfiguration.Enabled = true;
                        
                        AddLineIntoDebugLog("Устройство успешно распознано.");
                        SetInfoMessage("Устройство успешно распознано.");
                    }

                    if (args.ProgressPercentage == 3)
                    {
                        btnFollowToConfiguration.Enabled = false;//кнопка следующего этапа
                    }

                    if (args.ProgressPercentage == 4)
                    {
                        labSerialNumber.Text = args.UserState.ToString();
                    }

                }
            }

        #endregion

            #region Вкладка Подготовка к конфигурации - проверка установки драйверов для работы с устройством
            
                /// <summary>
                /// Checks drivers and, when they are missing, installs them and checks again before
                /// moving on to identification. A read error in the first check lets the user
                /// choose to continue without drivers.
                /// </summary>
                private void btnContinue_Click(object sender, EventArgs e)
                {
                    bool driverHasError;

                    bool driversExist = CheckDrivers(out driverHasError);

                    if (driverHasError)
                    {
                        string question = "Произошла ошибка при попытке получения информации об установленных драйверах." +
                                          " Продолжить без проверки? (Внимание! При отсутствии необходимых драйверов рекомендуется " +
                                          "установить их вручную, иначе не удастся установить связь с устройством.)";

                        if (MessageBox.Show(question, @"Ошибка чтения драйверов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            GoToDeviceIdentificationTab();
                        }
                    }
                    else
                    {
                        if (driversExist)
                        {
                            GoToDeviceIdentificationTab();
                        }
                        else
                        {
                            // Set before installing, so the failure message below picks its longer
                            // text.
                            _driversWereInstalling = true;

                            //Установить драйвера
                            bool driverSuccessInstalling = InstallDrivers();

                            // On a false result nothing further happens here; InstallDrivers has
                            // already shown an error or cleared the status bar.
                            if (driverSuccessInstalling)
                            {
                                //Проверить драйвера
                                driversExist = CheckDrivers(out driverHasError);

                                // hasError from this second check is not looked at; a read error
                                // counts the same as drivers not found.
                                if (driversExist)
                                {
                                    GoToDeviceIdentificationTab();
                                }
                                else
                                {
                                    // _driversWereInstalling was set above, so this branch shows
                                    // the text asking the user to reconnect the device and press
                                    // the button again.
                                    string msg = _driversWereInstalling ? "Драйвера не установлены. Попробуйте извлечь устройство из USB порта " +
                                                                          "и подключить его вновь, а затем нажать кнопку \"Начать работу\" еще раз." 
                                                                        : "Драйвера не установлены.";
                                    MessageBox.Show(msg, @"Ошибка установки драйверов", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Returns true only when DriverCheck reports the drivers as present and gives no
                /// error message. Any error message overrides the existence result: it returns
                /// false and sets hasError.
                /// </summary>
                private bool CheckDrivers(out bool hasError)
                {
                    hasError = false;

                    SetInfoMessage("Проверка драйверов...");
                    AddLineIntoDebugLog("Проверка драйверов...");
                                        
                    string errorMessage;

                    bool exist = DriverCheck.CheckLpgSysDriversExistance(out errorMessage);
                    
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        SetInfoMessage("Ошибка чтения драйверов");
                        AddLineIntoDebugLog("Ошибка чтения драйверов: " + errorMessage);
                        hasError = true;
                        return false;
                    }

                    if (exist)
                    {
                        SetInfoMessage("Необходимые драйвера обнаружены.");
                        AddLineIntoDebugLog("Необходимые драйвера обнаружены.");
                        return true;
                    }

                    SetInfoMessage("Необходимые драйвера не были обнаружены.");
                    AddLineIntoDebugLog("Необходимые драйвера не были обнаружены.");
                    return false;
                }

                /// <summary>
                /// Shows instructions, then starts the installer that matches the OS bitness and
                /// waits for it to exit. Returns true whenever the installer process ran to its
                /// end, whatever it did, so the caller checks the drivers again afterwards.
                /// </summary>
                private bool InstallDrivers()
                {
                    try
                    {
                        string diagMessage = @"Начинается процесс установки драйверов, необходимых для обмена данными" +
                                              " с устройством LPG.";

                        diagMessage += Environment.NewLine;
                        diagMessage += Environment.NewLine;

                        diagMessage += @"Нажимайте кнопки ""Далее"" до момента завершения установки, а потом кнопку ""Готово"".";

                        diagMessage += Environment.NewLine;

                        diagMessage += @"В окне предупреждения об издателе выберите пункт ""Все равно установить это драйвер"". ";

                        diagMessage += Environment.NewLine;
                        diagMessage += Environment.NewLine;

                        diagMessage += @"Нажмите кнопку ""Ok"" для начала.";
                      
                        MessageBox.Show(diagMessage, @"Установка драйверов", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        SetInfoMessage("Старт процесса установки драйверов.");
                        AddLineIntoDebugLog("Старт процесса установки драйверов.");

                        // The installer path is relative to the current working directory; if the
                        // file cannot be started, Process.Start throws and the catch below returns
                        // false.
                        System.Diagnostics.Process installProcess = System.Diagnostics.Process.Start(CheckPlatformBit.is64BitOperatingSystem
                            ? @"CP2102_Driver_89E7\\TorreLorModbusDevice_x64.exe"
                            : @"CP2102_Driver_89E7\\TorreLorModbusDevice_x86.exe");

                        if (installProcess != null)
                        {
                            // The form stays hidden while WaitForExit blocks the UI thread, and is
                            // shown again only after the installer ends.
                            Hide();
                            installProcess.WaitForExit();
                            installProcess.Dispose();
                            Show();

                            SetInfoMessage("Завершена работа с процессом установки драйверов.");
                            AddLineIntoDebugLog("Завершена работа с процессом установки драйверов.");

                            return true;
                        }

                        // Process.Start returns null when no new process was started, which is
                        // treated as a launch failure.
                        MessageBox.Show(@"Произошла ошибка при запуске файла установки драйвера.", 
                                        @"Ошибка запуска установки драйвера",
                                         MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                    catch (Exception)
                    {
                        // Exceptions are not shown to the user; only the status bar is cleared.
                        ClearInfoMessage();

                        return false;
                    }
                }

            #endregion

            #region Вкладка Настройка датчиков

                /// <summary>
                /// Wizard navigation: from sensor preparation on to the sensor settings tab.
                /// </summary>
                private void btnGoToSensorTab_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgSensorSetting);
                }

            #endregion

            #region Вкладка Настройка параметров монтажа датчиков

                /// <summary>
                /// Moves forward to the first installation settings tab.
                /// </summary>
                private void btnGoToInstallation_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgSetting);
                }

                /// <summary>
                /// Returns to the sensor settings tab.
                /// </summary>
                private void btnBackToSensor_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgSensorSetting);
                }

                /// <summary>
                /// Moves forward to the second installation settings tab.
                /// </summary>
                private void btnGoToInstallation2_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgSetting2);
                }
            #endregion

            #region Вкладка Настройка параметров монтажа датчиков

                /// <summary>
                /// Returns to the first installation settings tab.
                /// </summary>
                private void btnBackToInstallation_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgSetting);
                }

            #endregion

            #region Вкладка Настройка параметров монтажа датчиков

                /// <summary>
                /// Moves forward to the antenna tab.
                /// </summary>
                private void btnGoToAntenna_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgAntenna);
                }

            #endregion

            #region Вкладка Настройка параметров монтажа датчиков

                /// <summary>
                /// Returns to the second installation settings tab.
                /// </summary>
                private void btnBackToInstallation2_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgSetting2);
                }

            #endregion

            #region Вкладка Фиксация данных

                /// <summary>
                /// Moves to the final tab that confirms the data transfer.
                /// </summary>
                private void btnGoToEnd_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgConfirmDataTransmit);
                }
            #endregion

            #region Вкладка включения радиомодулей

                /// <summary>
                /// Returns from the confirmation tab to the antenna tab.
                /// </summary>
                private void btnBackToAntenna_Click(object sender, EventArgs e)
                {
                    tabControlMain.SelectTab(tpgAntenna);
                }
            #endregion



            #region Завершение конфигурации

                /// <summary>
                /// Application.Exit raises FormClosing, so the exit question, the worker stop and
                /// the power saving write still run unless _isFinalExit is set.
                /// </summary>
                private void btnExit_Click(object sender, EventArgs e)
                {
                    Application.Exit();
                }

            #endregion

            #region Кнопки на вкладке Подключение устройства

                /// <summary>
                /// Exits the same way as btnExit_Click, so the same closing handler runs.
                /// </summary>
                private void btnEarlyExit_Click(object sender, EventArgs e)
                {
                    Application.Exit();
                }
            #endregion

        #region Методы записи данных из контролов в настройку прибора



        /// <summary>
        /// Writes one SMS slot as three separate writes to the addresses given by smsSetting: the
        /// phone number as a string of at most 16 characters, then the online SMS flag, then the
        /// alarm SMS flag. The values come from the form's controls for smsSetting.Id.
        /// </summary>
        private bool WriteSmsSetting(LpgSmsSetting smsSetting)
        {
            var phoneNumSetting = new StringSetting(0, smsSetting.PhoneNumberModbusAddress,
                                                   @"Телефон " + smsSetting.Id,
                                                   @"Телефон " + smsSetting.Id,
                                                    SettingAccessLevel.ReadWrite) { MaxLength = 16 };

            var onlineSmsFlag = new BoolSetting(0, smsSetting.OnlineSmsModbusAddress,
                                               @"Флаг передачи SMS при выходе на связь " + smsSetting.Id,
                                               @"Флаг передачи SMS при выходе на связь " + smsSetting.Id,
                                               SettingAccessLevel.ReadWrite);

            var alarmSmsFlag = new BoolSetting(0, smsSetting.AlarmSmsModbusAddress,
                                              @"Флаг передачи аварийной SMS " + smsSetting.Id,
                                              @"Флаг передачи аварийной SMS " + smsSetting.Id,
                                              SettingAccessLevel.ReadWrite);

            AddLineIntoDebugLog("Запись настройки SMS " + smsSetting.Id);
            SetInfoMessage("Запись настройки SMS " + smsSetting.Id);

            try
            {
                var phoneNumWritter = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this,
                                                                   1,
                                                                   phoneNumSetting);

                bool resOne = phoneNumWritter.WriteSettingValue(GetPhoneFromControl(smsSetting.Id));



                // Runs even if the phone number write failed; all three writes are always
                // attempted before the results are checked.
                var onlineSmsFlagWritter = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this,
                                                                        1,
                                                                        onlineSmsFlag);

                bool resTwo = onlineSmsFlagWritter.WriteSettingValue(GetSendSmsFlag(smsSetting.Id));



                var alarmSmsFlagWritter = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this,
                                                                      1,
                                                                      alarmSmsFlag);

                bool resThree = alarmSmsFlagWritter.WriteSettingValue(GetSendAlarmSmsFlag(smsSetting.Id));



                // The slot counts as written only when all three writes return true; otherwise the
                // error is logged and shown in a message box.
                if (resOne && resTwo && resThree)
                {
                    return true;
                }



                AddLineIntoDebugLog("Ошибка записи настройки SMS " + smsSetting.Id);
                SetInfoMessage("Ошибка записи настройки SMS " + smsSetting.Id);

                MessageBox.Show(@"Не удалось записать значение настройки SMS " + smsSetting.Id,
                                  @"Ошибка записи", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;

            }
            catch (Exception)
            {
                // A thrown exception is reported with the same log line and message box as a
                // failed write.
                AddLineIntoDebugLog("Ошибка записи настройки SMS " + smsSetting.Id);
                SetInfoMessage("Ошибка записи настройки SMS " + smsSetting.Id);

                MessageBox.Show(@"Не удалось записать значение настройки SMS " + smsSetting.Id,
                                   @"Ошибка записи", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        #endregion

        #region Работа отладочного лога и бара
            
            /// <summary>
            /// Добавление сообщения в лог обменов.
            /// Данный метод устанавливается как делегат в сущностях чтения и записи, для логгировния входящих и исходящих
            /// запросов и ответов
            /// </summary>
            /// <param name="type">типа сообщения (отосланное или принятое)</param>
            /// <param name="hexBytes">Сообщение в HEX формате</param>
            /// <param name="asciiBytes">Сообщение в ASCII формате (иногда может отсутствовать, если, например, в сообщения 
            /// был выполнен обмен типа float или делегированным типом)</param>
            /// <param name="info">Дополнительная информация, например, СRC сообщения.</param>
            /// <param name="isError">Флаг, показывающий, что отлавливается ошибкой и данное сообщение предваряется наименованием параметра</param>
            public void AddMessageIntoComLog(LogEntryType type, string hexBytes, string asciiBytes, string info, bool isError)
            {
                // While the identification worker runs, these calls come from its thread, so the
                // line goes through ReportProgress code 0 to reach the debug log on the UI thread;
                // otherwise it is written directly. For example, hexBytes "0A 03" and info "crc
                // ok" with no error give "0A 03 crc ok".
                if (_deviceRecognizeWorker != null && _deviceRecognizeWorker.IsBusy)
                    _deviceRecognizeWorker.ReportProgress(0, hexBytes + " " + info + (isError? "ERROR" : ""));
                else
                    AddLineIntoDebugLog(hexBytes + " " + info + (isError ? "ERROR" : ""));
            }

            /// <summary>
            /// Добавление сообщения в лог
            /// </summary>
            /// <param name="message">Текст сообщени</param>
            /// <param name="type">Тип сообщения</param>
            /// <param name="writeIntoSystemLog"> </param>
            public void AddMessageIntoLog(string message, LogMessageType type, bool writeIntoSystemLog = true)
            {
                // Every message goes to the debug log the same way, whatever its type.
                AddLineIntoDebugLog(message);
            }

            /// <summary>
            /// Вывод текущего значения настройки (в данном приложении не используется)
            /// </summary>
            /// <param name="setting">Настройка</param>
            /// <param name="isSuccessfulUpdate">Корректность чтения настройки, возвращаемой настройкой</param>
            public void DisplaySettingCurrentValue(Setting setting, bool isSuccessfulUpdate)
            {
            }

            /// <summary>
            /// Отображение текущего состояния программы на панели состояния
            /// </summary>
            /// <param name="message"></param>
            private void SetInfoMessage(string message)
            {
                // DoEvents repaints the status bar even while the UI thread is busy, for example
                // during the driver check and the close-time writes.
                tsslabCurrentState.Text = message;
                Application.DoEvents();
            }

            /// <summary>
            /// Очистка текущего состояния программы на панели состояния
            /// </summary>
            private void ClearInfoMessage()
            {
                // Pumps messages for the same reason as SetInfoMessage.
                tsslabCurrentState.Text = string.Empty;
                Application.DoEvents();
            }

            private void ScrollLogToEnd()
            {
                // Puts the caret at the end of the text and then scrolls to it, so the newest line
                // stays in view.
                rtbDebugLog.SelectionStart = rtbDebugLog.TextLength;
                rtbDebugLog.ScrollToCaret();
            }

            private void AddLineIntoDebugLog(string message)
            {
                // Called on the UI thread only; the worker reaches it through ReportProgress. When
                // the log box is hidden and text logging is off, the message is not formatted and
                // both outputs are skipped.
                string timeAndMessage = string.Empty;

                if (!rtbDebugLog.Visible && (!Properties.Settings.Default.KeepTextLog))
                {
                    //Если лог отображать не надо и отображать его не нужно, то не тормозим вывод сообщений
                }
                else
                {
                    // Prefixes local time; a message "X" logged at 14:05:09 becomes "14:05:09 >>
                    // X" followed by a newline.
                    timeAndMessage = DateTime.Now.ToString("HH:mm:ss >> ") + message + Environment.NewLine;  
                }

                if (rtbDebugLog.Visible)
                {
                    rtbDebugLog.AppendText(timeAndMessage);
                    ScrollLogToEnd();
                    // Pumps messages so the appended line is drawn even during long work on the UI
                    // thread.
                    Application.DoEvents();
                }

                // Appends to Log.txt in the current working directory; any file error is swallowed
                // so logging never interrupts the workflow.
                if (Properties.Settings.Default.KeepTextLog)
                {
                    try
                    {
                        if (!File.Exists("Log.txt"))
                        {
                            File.Create("Log.txt").Dispose();
                        }

                        using (StreamWriter file = new StreamWriter("Log.txt", true))
                        {
                            file.Write(timeAndMessage);
                        }
                    }
                    catch (Exception)
                    {
                       // ignored
                    }
                }
            }

            #endregion


        #region Внешний вид формы
            /// <summary>
            /// Sets a fixed width and header height. In debug mode the window is made taller and
            /// the log box is shown below the wizard; otherwise the window is 550 high and the log
            /// is hidden.
            /// </summary>
            private void TuneForm()
            {
                Width = 790;
                pnlHeader.Height = 78;

                if (Properties.Settings.Default.DebugMode)
                {
                    rtbDebugLog.Visible = true;

                    Height = 550 + rtbDebugLog.Height + 30;
                    rtbDebugLog.Location = new Point(0, Height - rtbDebugLog.Height - 60);
                }
                else
                {
                    Height = 550;
                    rtbDebugLog.Visible = false;
                }
            }

        #endregion

        #region Обработчики событий схемы на вкладке 4 (Зажигание и универсальные входы-выходы)
        
            /// <summary>
            /// Removes the hover border drawn by pictureBox_MouseEnter; the handler is shared by
            /// several picture boxes and uses the sender.
            /// </summary>
            private void pictureBox_MouseLeave(object sender, EventArgs e)
            {
                (sender as PictureBox).BorderStyle = BorderStyle.None;
            }

            private void pictureBox_MouseEnter(object sender, EventArgs e)
            {
                (sender as PictureBox).BorderStyle = BorderStyle.FixedSingle;
            }

            /// <summary>
            /// Opens FrmPicture modally for the clicked picture box and disposes it once the dialog
            /// closes.
            /// </summary>
            private void pictureBox_MouseClick(object sender, MouseEventArgs e)
            {
                using (var frmPicture = new FrmPicture(sender as PictureBox))
                {
                    frmPicture.ShowDialog();
                }
            }

        #endregion
    }
}
