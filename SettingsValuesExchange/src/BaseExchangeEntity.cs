using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.ComponentModel;
using System.Threading;
using ConfiguratorXmlData;

namespace SettingsValuesExchange
{
    /// <summary>
    /// базовый класс для классов, представляющих сущности выполнения операций с устройствами
    /// </summary>
    public class BaseExchangeEntity
    {
        /// <summary>
        /// секундное время ожидания ответа устройства (даётся устройству на обработку команды)
        /// также это количество между итерациями выполнения цикла чтения ответа устройства
        /// </summary>
        public static int ReadAttempts { get; set; } //настройка в connector.config
        /// <summary>
        /// ReadTimeout goes straight to Thread.Sleep, so it is in milliseconds. It is the wait
        /// before each check for an answer and between requests. ReadAttempts is how many checks
        /// are made before a request counts as failed.
        /// </summary>
        public static int ReadTimeout { get; set; } //настройка в connector.config
        /// <summary>
        /// Static, so one pause request affects every exchange entity at once.
        /// </summary>
        protected static bool _canReadSettings = true;
        /// <summary>
        /// размер разбиения массива при запросе 16-битного значения
        /// </summary>
        public static int Array16Partition = 25;
        /// <summary>
        /// размер разбиения массива 8-битных значений
        /// </summary>
        public static int Array8Partition = 50;
        /// <summary>
        /// попытка восстановить связь с com-портом (происходит при прерывании процесса опроса устройства
        /// т.е. при прерывании связи с com-портом)
        /// </summary>
        public int RestoreConnectionTimeout { get; set; } //настройка в connector.config
        /// <summary>
        /// Static like the pause request. PauseMainThread waits until this becomes true.
        /// </summary>
        protected static bool _isPaused;
        protected SerialPort _com;
        protected BackgroundWorker _worker;
        protected IMainWindowInterface _mainWindow;
        protected object _locker;
        protected byte _slaveId;

        public bool IsWorking
        {
            get
            {
                // False before any worker has been created, and false once the current run has
                // finished.
                return _worker != null && _worker.IsBusy;
            }
        }
        /// <summary>
        /// поставить поток опроса на паузу
        /// </summary>
        public static void PauseMainThread()
        {
            // Returns only once IsPaused is true. Meanwhile window messages are pumped, so the UI
            // and progress reports keep working while the caller waits.
            _canReadSettings = false;

            while (!IsPaused)
            {
                Thread.Sleep(1);
                Application.DoEvents();
            }
        }
   
        public static bool IsPaused
        {
            get
            {
                return _isPaused;
            }
        }

        

        /// <summary>
        /// убрать состояние паузы с основного потока
        /// </summary>
        public static void UnpauseMainThread()
        {
            _canReadSettings = true;
        }

        /// <summary>
        /// рассчитывает количество частей массива 16-битных значений
        /// </summary>
        /// <param name="arraySize">даразмер массива</param>
        /// <param name="partitionSize">размер разбиения массива</param>
        /// <returns></returns>
        protected static int GetPartsAmount(int arraySize, int partitionSize)
        {
            // Ceiling division: 60 elements in parts of 25 give 3 parts, and 50 give exactly 2.
            // partitionSize must not be zero. An arraySize of 0 gives 0 parts.
            if (arraySize % partitionSize == 0)
            {
                return arraySize / partitionSize;
            }
            else
            {
                return arraySize / partitionSize + 1;
            }
        }

        /// <summary>
        /// рассчитывает количество элементов последней части массива
        /// </summary>
        /// <param name="arraySize">даразмер массива</param>
        /// <param name="partitionSize">размер разбиения массива</param>
        /// <returns></returns>
        protected static int GetElementsAmountInLastPart(int arraySize, int partitionSize)
        {
            //частей как и хотели
            if (arraySize % partitionSize == 0)
            {
                // An exact multiple means the last part is full: 50 elements in parts of 25 leave
                // 25 in the last one. For arraySize 0 this also returns partitionSize, but there
                // are no parts to use it.
                return partitionSize;
            }
            else
            {
                int tmpPartCount = arraySize / partitionSize + 1;
                // The remainder after the full parts: 60 elements in parts of 25 give 3 parts,
                // with 60 - 2*25 = 10 in the last.
                return arraySize - (tmpPartCount - 1) * partitionSize;
            }
        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="com">com-порт</param>
        /// <param name="mainWindow">основное окно</param>
        public BaseExchangeEntity(SerialPort com, IMainWindowInterface mainWindow, byte slaveId)
        {
            _com = com;
            _mainWindow = mainWindow;
            _slaveId = slaveId;
            _locker = new object();
            // Milliseconds the broadcast loop sleeps before trying to open the port again.
            this.RestoreConnectionTimeout = 1000; //настройка RestoreConnectionTimeout в connector.config
        }
        /// <summary>
        /// процедура обновления результатов опроса устройства
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void ReportProgressProcedure(object sender, ProgressChangedEventArgs args)
        {
            //вывод в лог события
            if (args.ProgressPercentage == (int)WorkerReportID.LogEventLogMessage)
            {
                // ProgressPercentage is used as a message kind, not a percentage: 0 is the event
                // log, 1 the port log, 2 the setting display. These calls run through
                // BackgroundWorker.ProgressChanged, not on the worker thread itself.
                EventLogArguments eventLogArgs = args.UserState as EventLogArguments;

                if (eventLogArgs != null)
                    _mainWindow.AddMessageIntoLog(eventLogArgs.Message, eventLogArgs.MessageType, eventLogArgs.WriteIntoSystemLog);
            }
            //вывод в лог com операции
            else if (args.ProgressPercentage == (int)WorkerReportID.LogComExchange)
            {
                ComLogArguments comLogArgs = args.UserState as ComLogArguments;

                if (comLogArgs != null)
                    _mainWindow.AddMessageIntoComLog(comLogArgs.OperationType, comLogArgs.HexBytes, comLogArgs.AsciiBytes, comLogArgs.Info, comLogArgs.IsError);
            }
            //обновление представления результата опроса по установке/получению настройки
            else if (args.ProgressPercentage == (int)WorkerReportID.SetDisplaySettingValue)
            {
                SettingDisplayValueArguments settingArgs = args.UserState as SettingDisplayValueArguments;

                if (settingArgs.Setting != null)
                    _mainWindow.DisplaySettingCurrentValue(settingArgs.Setting, settingArgs.IsSuccessfulUpdate);
            }
        }
        /// <summary>
        /// процедура, которая пытается заново открыть com-порт, если он был каким-то образом закрыт
        /// используется при массовых операциях (старт опроса и установка новых значений настроек контроллера) - когда процесс
        /// выполнения действия приходится останавливать, если пропадает соединение с com-портом
        /// </summary>
        protected bool TryOpenComPort()
        {
            // Returns at once if the port is already open. It reports through _worker, so it must
            // only be called after _worker has been created.
            if (_com.IsOpen)
                return true;

            _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Попытка восстановить связь...", true));

            try
            {
                // Any failure to open is logged and turned into false. The caller decides whether
                // to retry or give up.
                _com.Open();
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Связь восстановлена.", false));
                return true;
            }
            catch (Exception)
            {
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось.", true));
                return false;
            }
        }
    }
}
