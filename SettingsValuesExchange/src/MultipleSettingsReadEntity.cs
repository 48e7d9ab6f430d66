/*
 * Reads the current values of a list of device settings over a serial port with Modbus RTU read
 * commands, on a BackgroundWorker while the caller waits. GetSettingsValue creates the worker and
 * blocks until GetSettingValueProcedure has walked the list. Each setting goes through
 * GetSingleSettingValue, which sends one command from ReadCommandsManager or, for 8- and 16-bit
 * array settings, splits the array into parts that are each read by one input-register request.
 * Every request waits for a reply of exactly the expected byte count, polling up to ReadAttempts
 * times with ReadTimeout milliseconds between polls. Log entries go through ReportProgress to the
 * base class's ReportProgressProcedure, and the settings in the list are updated in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using ModbusRtuDriver.CommandTypes;
using ConfiguratorXmlData;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using ModbusRtuDriver;
using EventLog;

namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет операцию получения значения настроек 
    /// </summary>
    public class MultipleSettingsReadEntity : BaseExchangeEntity
    {
        /// <summary>
        /// список объектов настроек, значения которых необходимо считать
        /// </summary>
        private List<Setting> _lstSettings;
        /// <summary>
        /// объект-фабрика для создания команд чтения настроек
        /// </summary>
        private readonly ReadCommandsManager _readCommandsManager;

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="com">сом-порт</param>
        /// <param name="mainForm">основное окно</param>
        /// <param name="lstSettings">список настроек, значения которых необходимо прочитать</param>
        public MultipleSettingsReadEntity(SerialPort com, IMainWindowInterface mainForm, byte slaveId, List<Setting> lstSettings)
            : base(com, mainForm, slaveId)
        {
            // The list is kept by reference, so the Setting objects the caller passed in are the
            // ones whose values and LastTimeUpdate are changed by the reads.
            _lstSettings = lstSettings;
            // One command factory serves every setting of this entity; it builds the read commands
            // and also parses the replies to them.
            _readCommandsManager = new ReadCommandsManager();
        }
        /// <summary>
        /// процедура опроса устройства реализуется в отдельном потоке
        /// </summary>
        public void GetSettingsValue()
        {
            // With a null or empty list no worker is created, so _worker keeps whatever it held
            // before and nothing is logged.
            if (_lstSettings == null || _lstSettings.Count == 0)
                return;

            // A fresh worker replaces _worker on every call; the base class's TryOpenComPort and
            // IsWorking use this field, so it must be assigned before RunWorkerAsync starts the
            // procedure.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += new DoWorkEventHandler(GetSettingValueProcedure);
            _worker.ProgressChanged += new ProgressChangedEventHandler(ReportProgressProcedure);
            // Together with the wait loop below, this makes the call synchronous: it returns only
            // after every setting has been tried.
            _worker.RunWorkerAsync();
            //ожидание завершения выполнения записи, чтобы избежать дэдлока с окном и блокировкой ресурса
            // Only a window's thread pumps: called from a worker thread (the wizard's recognition),
            // the completion needs no pumping, and pumping there takes the window thread's X11
            // events under Mono, which hangs a scrolling log box.
            while (_worker.IsBusy)
                if (SynchronizationContext.Current is WindowsFormsSynchronizationContext) Application.DoEvents(); else Thread.Sleep(1);
        }


        /// <summary>
        /// процедура чтения настроек
        /// </summary>
        /// <param name="sender">кто вызывает</param>
        /// <param name="args">аргументы фонового потока</param>
        private void GetSettingValueProcedure(object sender, DoWorkEventArgs args)
        {
            // Only here is a closed port reopened for the whole run; if that fails, the run ends
            // before any setting is read or displayed.
            if (!_com.IsOpen)
            {
                if (!TryOpenComPort())
                {
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                    return;
                }
            }

            try
            {
                // _locker is created per instance in the base constructor, so this lock only keeps
                // two runs of the same object apart.
                lock (_locker)
                {
                    for (int i = 0; i < _lstSettings.Count; i++)
                    {
                        // A failed or unanswered setting only gives false here; the loop still
                        // goes on to the next setting, because GetSingleSettingValue catches its
                        // own exceptions.
                        bool valueTaken = GetSingleSettingValue(_lstSettings[i]);
                        //наблюдение
                        _mainWindow.DisplaySettingCurrentValue(_lstSettings[i], valueTaken);
                        // Gives the device a pause of ReadTimeout milliseconds before the next
                        // setting's request.
                        Thread.Sleep(ReadTimeout);
                    }

                    _com.DiscardInBuffer();
                    _com.DiscardOutBuffer();
                }
            }
            catch (Exception e)
            {
                // An exception that escapes the loop stops the remaining settings; it is written
                // to the event log and reported to the COM log.
                Logs.WriteErrorIntoLog(e, "Ошибка чтения значений настроек");
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Ошибка чтения значений настроек: " + e.Message, true));
                Logs.WriteErrorIntoLog(e, "Ошибка чтения значений настроек: ");
            }
            finally
            {
                // Runs after success and after an exception alike, so the port's buffers are
                // always emptied before the worker finishes.
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();
            }
        }

        /// <summary>
        /// получает значение единичной настройки
        /// </summary>
        /// <param name="setting">запрашиваемая настройка</param>
        /// <returns></returns>
        private bool GetSingleSettingValue(Setting setting)
        {
            // Starts false, so when no reply of the expected length arrives within ReadAttempts
            // polls the setting counts as not read.
            bool success = false;
            //настройка 16-битного массива
            try
            {
                // Array settings bypass ReadCommandsManager and are read in parts; their
                // LastTimeUpdate is set whether or not every part succeeded.
                if (setting.Type == SettingValueType.Uint16ArrayType)
                {
                    Uint16ArraySetting array16setting = setting as Uint16ArraySetting;
                    success = GetArray16SettingValue(ref array16setting);
                    array16setting.LastTimeUpdate = DateTime.Now;
                    return success;
                }
                //настройка 8-битного массива
                else if (setting.Type == SettingValueType.Uint8ArrayType)
                {
                    Uint8ArraySetting array8setting = setting as Uint8ArraySetting;
                    success = GetArray8SettingValue(ref array8setting);
                    array8setting.LastTimeUpdate = DateTime.Now;
                    return success;
                }

                // The command fixes both the request bytes for this setting and slave id and
                // BytesAmountInAnswer, the reply length the polling loop waits for.
                ModbusRtuReadCommand command = _readCommandsManager.GetCommand(setting, _slaveId);

                byte[] bytes = command.GetMessageBytes();
                _com.Write(bytes, 0, bytes.Length);

                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                    command.GetMessageString(EncodingType.Ascii),
                    command.GetMessageString(), "Запрос на чтение " + setting.Name, false));
                // Waits at most ReadAttempts × ReadTimeout milliseconds; for example 5 attempts at
                // 100 ms give up to 500 ms per setting.
                for (int i = 0; i < ReadAttempts; i++)
                {
                    Thread.Sleep(ReadTimeout);

                    // Only a reply of exactly the expected length is read; a shorter or longer one
                    // is left in the buffer and polling continues until attempts run out.
                    if (_com.BytesToRead != command.BytesAmountInAnswer)
                        continue;

                    // Since BytesToRead equals BytesAmountInAnswer at this point, the buffer is
                    // exactly one full reply.
                    byte[] optionBuffer = new byte[_com.BytesToRead];
                    _com.Read(optionBuffer, 0, optionBuffer.Length);

                    //разбор ответа

                    AnswerParsingResult result = _readCommandsManager.GetSettingValueFromDeviceAnswer(ref setting, optionBuffer, command);

                    //настройка присвоена и обновление её значения
                    setting.LastTimeUpdate = DateTime.Now;

                    // The reply is logged both as ASCII and as space-separated hex, marked as an
                    // error when parsing failed.
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                        optionBuffer.ConvertBytesIntoString("", EncodingType.Ascii),
                        optionBuffer.ConvertBytesIntoString(" "), result.ResultMessage, !result.IsSuccessful));

                    // The first full-length reply ends the polling even if it fails to parse;
                    // there is no second request.
                    success = result.IsSuccessful;

                    break;
                }

                return success;
            }
            catch (Exception e)
            {
                // Reports to both the COM log and the event log, then returns false so the caller
                // treats the setting as not read.
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
                    "Ошибка чтения значений настройки \"" + setting.Name + "\": " + e.Message, true));
                _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, e.Message, false));
                EventLog.Logs.WriteErrorIntoLog(e, "Ошибка чтения значений настройки \"" + setting.Name + "\": ");
                return false;
            }
        }

        /// <summary>
        /// получение значения настройки типа 16-битного массива
        /// </summary>
        /// <param name="arraySetting">настройка</param>
        /// <returns></returns>
        private bool GetArray16SettingValue(ref Uint16ArraySetting arraySetting)
        {
            // The array readers try to reopen a closed port once; the per-part readers below only
            // check it and fail without reopening.
            if (!_com.IsOpen)
            {
                if (!TryOpenComPort())
                {
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                    return false;
                }
            }

            // Starts true so the first part is requested; a failed part stops the loop and the
            // remaining parts are never requested. With Length 0 there are no parts and the result
            // is true.
            bool returnValue = true;
            //рассчитываем размер массива
            int arrayCount = GetPartsAmount(arraySetting.Length, Array16Partition);
            //кол-во элементов в последней части массива
            int elemAmount = GetElementsAmountInLastPart(arraySetting.Length, Array16Partition);

            // Example: Length 60 with partition 25 gives 3 parts with 10 elements in the last, so
            // the parts cover indices 0..24, 25..49 and 50..59.
            for (int i = 0; i < arrayCount; i++)
            {
                if (returnValue)
                {
                    Thread.Sleep(ReadTimeout);

                    //рассчитываем кол-во регистров, что будут считываться
                    ushort count = i == arrayCount - 1 ? (ushort)elemAmount : (ushort)Array16Partition;
                    // Indices are cast to ushort, so they stay correct only while they fit in 16
                    // bits.
                    ushort startIndx = (ushort)(i * Array16Partition);
                    ushort stopIndx = (ushort)(i * Array16Partition + count - 1);

                    returnValue = GetPartOfArray16Setting(ref arraySetting, startIndx, stopIndx);
                }
                else
                    break;
            }

            return returnValue;
        }


        /// <summary>
        /// получение части значений настройки типа 16-битного массива
        /// </summary>
        /// <param name="arraySetting">настройка</param>
        /// <param name="startIndex">начальный индекс</param>
        /// <param name="stopIndex">конечный индекс</param>
        private bool GetPartOfArray16Setting(ref Uint16ArraySetting arraySetting, ushort startIndex, ushort stopIndex)
        {
            // Returns false without reading if the port was closed between parts.
            if (!_com.IsOpen)
                return false;

            bool returnValue = false;

            // The request starts at ModbusAddress plus startIndex and asks for stopIndex −
            // startIndex + 1 registers; for part 25..49 that is offset 25 and 25 registers.
            try
            {
                //адрес регистра настройки и сдвиг относительно него, кол-во выбираемых регистров
                ReadInputRegistersCommand readCommand = new ReadInputRegistersCommand(_slaveId, (ushort)(arraySetting.ModbusAddress + startIndex), (ushort)(stopIndex - startIndex + 1));
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                    readCommand.GetMessageString(EncodingType.Ascii), readCommand.GetMessageString(), "Запрос на чтение " + arraySetting.Name + ", " + startIndex + "..." + stopIndex, false));
                //отправка
                byte[] bytes = readCommand.GetMessageBytes();
                _com.Write(bytes, 0, bytes.Length);

                //количество считываний
                for (int i = 0; i < ReadAttempts; i++)
                {
                    Thread.Sleep(ReadTimeout);

                    // As for single settings, a reply is accepted only when its length exactly
                    // matches the command's expected answer size.
                    if (_com.BytesToRead != readCommand.BytesAmountInAnswer)
                        continue;

                    byte[] optionBuffer = new byte[_com.BytesToRead];
                    _com.Read(optionBuffer, 0, optionBuffer.Length);

                    // The parse receives the part's start index and element count along with the
                    // reply, so each part's values belong to its own slice of the array.
                    AnswerParsingResult result = _readCommandsManager.GetSettingArray16ValuePartFromDeviceAnswer(ref arraySetting
                        , optionBuffer, readCommand, startIndex, stopIndex - startIndex + 1);

                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                        optionBuffer.ConvertBytesIntoString("", EncodingType.Ascii),
                        optionBuffer.ConvertBytesIntoString(" "), result.ResultMessage, !result.IsSuccessful));

                    returnValue = result.IsSuccessful;
                    break;
                }

                // After each part the port is given a pause and both buffers are cleared, so the
                // next part's length check starts from an empty input buffer.
                Thread.Sleep(ReadTimeout);
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();

                return returnValue;

            }
            catch (Exception ex)
            {
                EventLog.Logs.WriteErrorIntoLog(ex, "Ошибка получения значения настройки - части массива");
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom, "", "", ex.Message, true));
                _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, ex.Message, false));
                return false;
            }
        }

        /// <summary>
        /// получение значения настройки типа 8-битного массива
        /// </summary>
        /// <param name="arraySetting">настройка</param>
        private bool GetArray8SettingValue(ref Uint8ArraySetting arraySetting)
        {
            if (!_com.IsOpen)
            {
                if (!TryOpenComPort())
                {
                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "", "Не удалось установить значение настройки", true));
                    return false;
                }
            }

            // Same early-stop rule as the 16-bit reader: the first failed part ends the loop and
            // returns false.
            bool returnValue = true;
            //рассчитываем размер массива
            int arrayCount = GetPartsAmount(arraySetting.Length, Array8Partition);
            //кол-во элементов в последней части массива
            int elemAmount = GetElementsAmountInLastPart(arraySetting.Length, Array8Partition);

            // Example: Length 120 with partition 50 gives 3 parts, covering element indices 0..49,
            // 50..99 and 100..119.
            for (int i = 0; i < arrayCount; i++)
            {
                if (returnValue)
                {
                    Thread.Sleep(ReadTimeout);

                    //рассчитываем кол-во регистров, что будут считываться
                    ushort count = i == arrayCount - 1 ? (ushort)elemAmount : (ushort)Array8Partition;
                    ushort startIndx = (ushort)(i * Array8Partition);
                    ushort stopIndx = (ushort)(i * Array8Partition + count - 1);

                    returnValue = GetPartOfArray8Setting(ref arraySetting, startIndx, stopIndx);
                }
                else
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// получение части значений настройки типа 8-битного массива
        /// </summary>
        /// <param name="arraySetting">настройка</param>
        /// <param name="startIndex">начальный индекс</param>
        /// <param name="stopIndex">конечный индекс</param>
        private bool GetPartOfArray8Setting(ref Uint8ArraySetting arraySetting, ushort startIndex, ushort stopIndex)
        {
            if (!_com.IsOpen)
                return false;

            bool returnValue = false;

            try
            {
                //меняем тут, так как прибор отдает 16-бит числа, но для 8-битных всё равно работает если будет четный адрес, два равных адреса

                /*GetStartIndex8Bit  GetStartIndex16Bit  GetStopIndex8Bit  GetStopIndex16Bit
                    0                      0                0                0
                    0                      0                1                0
                    
                    1                      0                1                0
                    2                      1                2                1
                    2                      1                3                1
                    3                      1                4                2
                    4                      2                4                2
                    4                      2                5                2*/

                int indxStart16 = startIndex / 2;
                // Each 16-bit register holds two 8-bit elements, so integer division maps element
                // indices to registers: elements 50..99 give registers 25..49, a request for 25
                // registers at offset 25; elements 3..4 give registers 1..2.
                int indxStop16 = stopIndex / 2;

                //адрес регистра настройки и сдвиг относительно него, кол-во выбираемых регистров
                ReadInputRegistersCommand readCommand = new ReadInputRegistersCommand(_slaveId, (ushort)(arraySetting.ModbusAddress + indxStart16), (ushort)(indxStop16 - indxStart16 + 1));

                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom,
                    readCommand.GetMessageString(EncodingType.Ascii), readCommand.GetMessageString(),"Запрос на чтение " + arraySetting.Name + ", " + startIndex + "..." + stopIndex, false));

                //отправка
                byte[] bytes = readCommand.GetMessageBytes();
                // The request asks for whole registers, while the element range logged above and
                // passed to the parse stays in 8-bit element indices.
                _com.Write(bytes, 0, bytes.Length);

                //количество считываний
                for (int i = 0; i < ReadAttempts; i++)
                {
                    Thread.Sleep(ReadTimeout);

                    if (_com.BytesToRead != readCommand.BytesAmountInAnswer)
                        continue;

                    byte[] optionBuffer = new byte[_com.BytesToRead];
                    _com.Read(optionBuffer, 0, optionBuffer.Length);

                    // The count passed here is in 8-bit elements (stopIndex − startIndex + 1), not
                    // in registers; for 100..119 it is 20 elements read from 10 registers.
                    AnswerParsingResult result = _readCommandsManager.GetSettingArray8ValuePartFromDeviceAnswer(ref arraySetting, 
                        optionBuffer, readCommand, startIndex, stopIndex - startIndex + 1);

                    _worker.ReportProgress(1, new ComLogArguments(LogEntryType.ReadFromCom,
                        optionBuffer.ConvertBytesIntoString("", EncodingType.Ascii), optionBuffer.ConvertBytesIntoString(" "), result.ResultMessage, !result.IsSuccessful));

                    returnValue = result.IsSuccessful;
                    break;
                }

                // Clears the buffers after a pause so a late or leftover reply cannot be taken for
                // the next part's answer.
                Thread.Sleep(ReadTimeout);
                _com.DiscardInBuffer();
                _com.DiscardOutBuffer();

                return returnValue;

            }
            catch (Exception ex)
            {
                // Any exception gives false, which makes GetArray8SettingValue skip the remaining
                // parts.
                Logs.WriteErrorIntoLog(ex, "Ошибка получения значения настройки - части массива");
                _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom, "", "", ex.Message, true));
                _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, ex.Message, false));
                return false;
            }
        }
    }
}
