/*
 * Restores the default values of a list of device settings over a serial Modbus RTU link, one
 * setting at a time, on a BackgroundWorker. PerformRestore starts the worker and pumps the UI
 * message loop until the worker finishes. RestoreDefaultsProcedure walks the list and
 * RestoreSingleSettingDefaultValue sends one write per scalar setting, while uint16 and uint8
 * array settings are split into chunks and sent as Write Multiple Registers commands. Each
 * exchange waits for a reply of exactly the expected length and validates it before the local
 * Setting object is updated. Results reach the UI through ReportProgress codes 0 to 3, decoded by
 * ReportProgressProcedure, and Cancel stops the run by clearing the shared _doWork flag.
 */
using System;
using System.Collections.Generic;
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
  /// One instance restores one list; PerformRestore may be called again, which creates a new worker
  /// and resets the success counter at the start of the run.
  /// </summary>
  public class RestoreDefaultsEntity: BaseExchangeEntity
  {
    /// <summary>
    /// Список настроек для загрузки
    /// </summary>
    private List<Setting> _lstSettings;
    /// <summary>
    /// Менеджер создания команд записи настроек
    /// </summary>
    private readonly WriteCommandsManager _writeCommandsManager;
    /// <summary>
    /// Форма сервисной информации с полосой прогресса
    /// </summary>
    private readonly IRestoreDefaultsWindow _serviceForm;
    /// <summary>
    /// Флаг продолжения работы процедуры записи параметров
    /// </summary>
    private bool _doWork;
    /// <summary>
    /// Счетчик успешных записей
    /// </summary>
    private int _successfulWritesCounter = 0;

    /// <summary>
    /// The port, main window and slave id go to the base constructor; the list is kept by
    /// reference, so the Setting objects in it are updated in place as writes succeed.
    /// </summary>
    public RestoreDefaultsEntity(SerialPort com, IMainWindowInterface mainForm, IRestoreDefaultsWindow serviceForm,
      byte slaveId, List<Setting> lstSettings): base(com, mainForm, slaveId)
    {
      _lstSettings = lstSettings;
      _serviceForm = serviceForm;
      // The manager builds commands for scalar settings only; array settings build their register
      // commands directly in the chunk writers below.
      _writeCommandsManager = new WriteCommandsManager();

    }

    /// <summary>
    /// Процесс записи значений в настройки
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void RestoreDefaultsProcedure(object sender, DoWorkEventArgs args)
    {
      // Reset per run so SuccessfulWritesCount reflects only this run; it counts each scalar
      // setting and each whole array setting once, however many chunks the array needed.
      _successfulWritesCounter = 0;
      if (!_com.IsOpen)
      {
        // If the port cannot be opened, the run ends at once with an error line in the exchange
        // log and no setting is touched.
        if (!TryOpenComPort())
        {
          _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
            "Не удалось восстановить умолчания", true));
          return;
        }
      }

      try
      {
        // Holding _locker for the whole list keeps other exchanges that take the same lock from
        // interleaving frames on the port; the nested lock in the array chunk writers succeeds
        // because a C# lock is reentrant for the thread that holds it.
        lock (_locker)
        {
          for (int i = 0; i < _lstSettings.Count; i++)
          {
            // _doWork is checked before the write, after the display update and after the pause,
            // so a Cancel stops the loop after at most the current exchange plus one ReadTimeout.
            if (!_doWork)
              return;
            bool isSuccessfulResult = RestoreSingleSettingDefaultValue(_lstSettings[i]);
            // Every setting is shown, failed ones included; the flag tells the window whether the
            // update succeeded.
            _mainWindow.DisplaySettingCurrentValue(_lstSettings[i], isSuccessfulResult);
            if (!_doWork)
              return;
            // This ReadTimeout wait between consecutive settings comes on top of the waits inside
            // each write.
            Thread.Sleep(ReadTimeout);
            if (!_doWork)
              return;
          }
        }

      }
      catch (Exception e)
      {
        // An exception here aborts all remaining settings; it goes to the file log and is reported
        // once to the exchange log.
        Logs.WriteErrorIntoLog(e, "Ошибка восстановления умолчаний");
        _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
            "Ошибка восстановления умолчаний", true));
      }
      finally
      {
        // Runs on every exit path, including cancellation returns inside the loop, so leftover
        // bytes from an unfinished exchange do not carry into the next one.
        _com.DiscardInBuffer();
        _com.DiscardOutBuffer();
      }
    }

    /// <summary>
    /// Восстановление значений по умолчанию для одной настройки (подготовка и отправка команд)
    /// </summary>
    /// <param name="setting">Настройка для обработки</param>
    /// <returns>true - успех, false - неудача</returns>
    private bool RestoreSingleSettingDefaultValue(Setting setting)
    {
      //Если работа отменена возвращаем false
      if (!_doWork)
        return false;
      //Результат для отображения
      bool isSuccess = false;
      try
      {
        // For a date-time setting this can be null (see GetDefaultValue), and it is passed on
        // unchanged.
        object defaultValue = GetDefaultValue(setting);

        // Array settings are sent to chunked writers by Type. The default is converted to the
        // element width, and an out-of-range value makes Convert throw, which the catch below
        // turns into a false result.
        if (setting.Type == SettingValueType.Uint16ArrayType)
        {
          Uint16ArraySetting arraySetting = setting as Uint16ArraySetting;
          return RestoreUint16ArraySettingValueProcedure(arraySetting, Convert.ToUInt16(defaultValue));
        }

        if (setting.Type == SettingValueType.Uint8ArrayType)
        {
          Uint8ArraySetting arraySetting = setting as Uint8ArraySetting;
          return RestoreUint8ArraySettingValueProcedure(arraySetting, Convert.ToByte(defaultValue));
        }

        // Every other type gets one command built by the manager from the setting, the value and
        // the slave id.
        ModbusRtuWriteCommand commandToWrite = _writeCommandsManager.GetCommand(setting, defaultValue, _slaveId);

        byte[] command = commandToWrite.GetMessageBytes();
        //Отправка команды
        _com.Write(command, 0, command.Length);

        // Code 1 carries ComLogArguments to the exchange log; the outgoing frame is logged in hex
        // and spaced ASCII before any reply is awaited.
        _worker.ReportProgress(1,
          new ComLogArguments(LogEntryType.WriteIntoCom, commandToWrite.GetMessageString(),
            commandToWrite.GetMessageString(EncodingType.Ascii, " "),
            $"Востановление значения по умолчанию настройки \"{setting.Name}\": {defaultValue}"));

        //Ожиданием ответа
        for (int i = 0; i < ReadAttempts; i++)
        {
          Thread.Sleep(ReadTimeout);
          // Only an exact byte count is taken as a reply; a partial or longer buffer is left
          // unread and polling continues. After ReadAttempts polls of ReadTimeout each, the method
          // returns false without logging a timeout.
          if (_com.BytesToRead == commandToWrite.BytesAmountInAnswer)
          {
            byte[] answerBuffer = new byte[_com.BytesToRead];
            _com.Read(answerBuffer, 0, answerBuffer.Length);

            //Если ответ корректен - запись успешна
            if (commandToWrite.ValidateAnswer(answerBuffer))
            {
              // The local value changes only after the device confirms the write, so a rejected or
              // unanswered write keeps the previous current value and timestamp.
              setting.SetCurrentValue(defaultValue);
              setting.LastTimeUpdate = DateTime.Now;
              //сообщим на форму лога обмена С ПК
              _worker.ReportProgress(1,
                new ComLogArguments(LogEntryType.ReadFromCom, answerBuffer.ConvertBytesIntoString(),
                  answerBuffer.ConvertBytesIntoString(" "), "Запись успешна"));
              isSuccess = true;

              // Code 3 advances the service form's progress bar one step; only this scalar path
              // reports it.
              _successfulWritesCounter++;
              _worker.ReportProgress(3, new object());
            }
            else
            {
              //сообщим на форму лога обмена с ПК
              _worker.ReportProgress(1,
                new ComLogArguments(LogEntryType.ReadFromCom, answerBuffer.ConvertBytesIntoString(),
                  answerBuffer.ConvertBytesIntoString(" "), "Получен неверный ответ.", true));
            }

            //Очистим буферы
            _com.DiscardInBuffer();
            // Buffers are cleared after any complete reply, valid or not, and the break ends
            // polling.
            _com.DiscardOutBuffer();
            break;
          }
        }

        return isSuccess;
      }
      catch (Exception)
      {
        //сообщим на форму лога обмена с ПК
        _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
          "Ошибка восстановления умолчания настройки \"" + setting.Name + "\"", true));
        // Exceptions from conversion, command building or port I/O end only this setting; the
        // calling loop goes on with the next one.
        return false;
      }

    }

    /// <summary>
    /// Запуск восстановления умолчаний
    /// </summary>
    public void PerformRestore()
    {
      // Must be set before the worker starts, because RestoreDefaultsProcedure returns at its
      // first check while the flag is false, for example after an earlier Cancel.
      _doWork = true;

      _worker = new BackgroundWorker
      {
        WorkerReportsProgress = true,
        WorkerSupportsCancellation = true,
      };
      // DoWork runs on a thread-pool thread, while ProgressChanged is raised through the
      // synchronization context captured by RunWorkerAsync, which on a Windows Forms UI thread is
      // that UI thread.
      _worker.DoWork += RestoreDefaultsProcedure;
      _worker.ProgressChanged += ReportProgressProcedure;

      _worker.RunWorkerAsync();

      // The caller blocks until the worker ends, but DoEvents keeps pumping messages, so queued
      // ProgressChanged callbacks and a Cancel click can run meanwhile; the loop spins without
      // sleeping.
      while (_worker.IsBusy)
      {
        System.Windows.Forms.Application.DoEvents();
      }

    }
    /// <summary>
    /// Отмена восстановления умолчаний
    /// </summary>
    public void Cancel()
    {
      // Only clears the flag. A write already sent still waits for its reply, and the array chunk
      // loops do not check the flag, so an array in progress is written to the end.
      _doWork = false;
    }

    /// <summary>
    /// Read after PerformRestore returns; during a run the worker thread changes it.
    /// </summary>
    public int SuccessfulWritesCount => _successfulWritesCounter;

    /// <summary>
    /// Date-time settings build a TorrelorNexusDateTime from either the current clock or the
    /// configured date, depending on DefaultValueType; every other type returns its stored
    /// DefaultValue.
    /// </summary>
    private object GetDefaultValue(Setting setting)
    {
      if (setting.Type == SettingValueType.DateTimeType)
      {
        DateTimeSetting dateTimeSetting = setting as DateTimeSetting;
        switch (dateTimeSetting.DefaultValueType)
        {
          
          case DateTimeDefaultValueType.Current:
            // The clock is sampled when this setting is processed, not when the run started.
            return new TorrelorNexusDateTime(DateTime.Now);
          
          case DateTimeDefaultValueType.Selected:
            return new TorrelorNexusDateTime(dateTimeSetting.DefaulDateTimeValue);
          
          default:
            // Any other DefaultValueType yields null.
            return null;
        }
      }

      return setting.DefaultValue;
    }

    /// <summary>
    /// Обработка сообщения о записи в лог обмена с ПК
    /// </summary>
    protected void ReportProgressProcedure(object sender, ProgressChangedEventArgs args)
    {
      //Сообщение для записи в лог событий
      if (args.ProgressPercentage == 0)
      {
        // ProgressPercentage is used as a message code, not a percentage: 0 event log, 1 exchange
        // log, 2 setting display, 3 progress step, with UserState carrying the matching payload.
        EventLogArguments eventLogArgs = args.UserState as EventLogArguments;

        if (eventLogArgs != null)
          _mainWindow.AddMessageIntoLog(eventLogArgs.Message, eventLogArgs.MessageType, eventLogArgs.WriteIntoSystemLog);

      }
      //Сообщение для главного окна о записи в лог обмена с com-портом
      else if (args.ProgressPercentage == 1)
      {
        ComLogArguments logArgs = args.UserState as ComLogArguments;

        if (logArgs != null)
          _mainWindow.AddMessageIntoComLog(logArgs.OperationType, logArgs.HexBytes, logArgs.AsciiBytes, logArgs.Info, logArgs.IsError);

      }
      //Сообщени ядля регистрации успешной записи настройки
      else if (args.ProgressPercentage == 2)
      {
        SettingDisplayValueArguments settingArguments = args.UserState as SettingDisplayValueArguments;

        if (settingArguments.Setting != null)
          _mainWindow.DisplaySettingCurrentValue(settingArguments.Setting, settingArguments.IsSuccessfulUpdate);

      }
      //Сообщение для сдвига прогресс-бара
      else if (args.ProgressPercentage == 3)
      {
        // The service form is optional; without it, code 3 does nothing.
        if (_serviceForm != null)
          _serviceForm.ProgressBarPerformStep();
      }


    }

    private bool RestoreUint16ArraySettingValueProcedure(Uint16ArraySetting arraySetting, ushort defaultValue)
    {
      if (!_com.IsOpen)
      {
        //Если не удалось открыть порт - вернем false
        if (!TryOpenComPort())
        {
          _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
            "Не удалось восстановить значение настройки", true));
          return false;
        }
      }

      // Starts true so the first chunk runs; chunks go out in order, and the first failure stops
      // the loop and leaves later chunks unsent.
      bool success = true;
      //Вычислим количество "пакетов" циклов
      int iterationsAmount = GetPartsAmount(arraySetting.Length, Array16Partition);
      //вычислим остаток циклов
      int elementsAmountInLastIteration = GetElementsAmountInLastPart(arraySetting.Length, Array16Partition);
      for (int currIteration = 0; currIteration < iterationsAmount; currIteration++)
      {
        if (success)
        {
          // A ReadTimeout pause precedes every chunk, the first included.
          Thread.Sleep(ReadTimeout);
          // The last chunk uses the remainder count and the others use Array16Partition. For
          // example, with 3 parts, a partition of 10 and 5 in the last part, the chunks cover
          // elements 0..9, 10..19 and 20..24.
          ushort elementsAmountForCurrCommand = currIteration == iterationsAmount - 1
            ? (ushort)elementsAmountInLastIteration
            : (ushort)Array16Partition;
          ushort startIndex = (ushort)(currIteration * Array16Partition);
          ushort stopIndex = (ushort)(currIteration * Array16Partition + elementsAmountForCurrCommand - 1);

          //Запишем порцию данных
          success = RestorePartOfArray16Setting(ref arraySetting, startIndex, stopIndex, defaultValue);
        }
        else
        {
          break;
        }
      }

      // Local values change only if every chunk succeeded; after a partial failure none of the
      // array's current values are updated, even though earlier chunks reached the device.
      if (success)
      {
        for (int i = 0; i < arraySetting.Length; i++)
        {
          arraySetting.SetCurrentValue(i, defaultValue);
        }

        arraySetting.LastTimeUpdate = DateTime.Now;
        // The whole array counts as one successful write.
        _successfulWritesCounter++;
      }

      return success;
    }

    private bool RestorePartOfArray16Setting(ref Uint16ArraySetting arraySetting, ushort startIndex, ushort stopIndex, ushort defaultValue)
    {
      // Unlike its caller, this does not try to reopen a closed port; the chunk simply fails.
      if (!_com.IsOpen)
        return false;

      bool resultToReturn = false;

      try
      {
        lock (_locker)
        {
          // One register per uint16 element, starting at the setting's base address plus the
          // element index; for elements 10..19, ten copies of the default are written starting at
          // ModbusAddress + 10.
          WriteMultipleRegistersCommand commandToWrite = new WriteMultipleRegistersCommand(_slaveId, (ushort)(arraySetting.ModbusAddress + startIndex));

          //заполняем массив случая, когда данные - в uint16
          for (int i = startIndex; i <= stopIndex; i++)
          {
            commandToWrite.AddValue(defaultValue);
          }

          //Отправим массив байт
          byte[] messageBytes = commandToWrite.GetMessageBytes();
          _com.Write(messageBytes, 0, messageBytes.Length);
          _worker.ReportProgress(1, 
            new ComLogArguments(LogEntryType.WriteIntoCom, commandToWrite.GetMessageString(), commandToWrite.GetMessageString(EncodingType.Ascii, " "),
              $"Запись в настройку {arraySetting.Name} значений по умолчанию для {startIndex}...{stopIndex}"));

          //ожиданием ответа
          for (int i = 0; i < ReadAttempts; i++)
          {
            Thread.Sleep(ReadTimeout);
            // Same exact-length rule as for scalar settings; without a matching reply the chunk
            // returns false.
            if (_com.BytesToRead == commandToWrite.BytesAmountInAnswer)
            {
              byte[] answerBuffer = new byte[_com.BytesToRead];
              _com.Read(answerBuffer, 0, answerBuffer.Length);

              //если ответ получен и он верен
              if (answerBuffer.Length > 0 && commandToWrite.ValidateAnswer(answerBuffer))
              {
                _worker.ReportProgress(1,
                 new ComLogArguments(LogEntryType.ReadFromCom, answerBuffer.ConvertBytesIntoString(),
                   answerBuffer.ConvertBytesIntoString(" "), "Запись значения по умолчанию успешна"));
                resultToReturn = true;
              }
              //получен некорректный ответ
              else
              {
                //отправляем событие в форму, что ошибка
                _worker.ReportProgress(1,
                 new ComLogArguments(LogEntryType.ReadFromCom, answerBuffer.ConvertBytesIntoString(),
                   answerBuffer.ConvertBytesIntoString(" "), "Получен неверный ответ.", true));
              }

              //Очистим буферы
              _com.DiscardInBuffer();
              _com.DiscardOutBuffer();
              break;
            }
          }
        }
      }
      catch (Exception e)
      {
        // A failure is recorded in the file log, the exchange log (code 1) and the event log (code
        // 0), and the chunk returns false.
        Logs.WriteErrorIntoLog(e, "Ошибка записи значения по умолчанию для настройки - части массива");
        _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
          "Ошибка записи значения по умолчанию для настройки: " + e.Message, true));
        _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, e.Message));
      }
      finally
      {
        // The pause and buffer clear also run after success, so each chunk is followed by a
        // ReadTimeout delay on top of the one before the next chunk.
        Thread.Sleep(ReadTimeout);
        _com.DiscardInBuffer();
        _com.DiscardOutBuffer();
      }

      return resultToReturn;
    }

    private bool RestoreUint8ArraySettingValueProcedure(Uint8ArraySetting arraySetting, byte defaultValue)
    {
      if (!_com.IsOpen)
      {
        if (!TryOpenComPort())
        {
          _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
            "Не удалось установить значение настройки", true));
          return false;
        }
      }

      // Same chunking and stop-on-first-failure as the uint16 procedure, but chunk sizes count
      // byte elements (Array8Partition), which the chunk writer packs two per register.
      bool success = true;
      //Вычислим количество "пакетов" циклов
      int iterationsAmount = GetPartsAmount(arraySetting.Length, Array8Partition);
      //вычислим остаток циклов
      int elementsAmountInLastIteration = GetElementsAmountInLastPart(arraySetting.Length, Array8Partition);
      for (int currIteration = 0; currIteration < iterationsAmount; currIteration++)
      {
        if (success)
        {
          Thread.Sleep(ReadTimeout);
          ushort elementsAmountForCurrCommand = currIteration == iterationsAmount - 1
            ? (ushort)elementsAmountInLastIteration
            : (ushort)Array8Partition;
          ushort startIndex = (ushort)(currIteration * Array8Partition);
          ushort stopIndex = (ushort)(currIteration * Array8Partition + elementsAmountForCurrCommand - 1);

          //Запишем порцию данных
          success = RestorePartOfArray8Setting(ref arraySetting, startIndex, stopIndex, defaultValue);
        }
        else
        {
          break;
        }
      }

      if (success)
      {
        //в цикле каждую восьмиразрядную - подставляем то, что установили на подуровне
        for (int i = 0; i < arraySetting.Length; i++)
        {
          arraySetting.SetCurrentValue(i, defaultValue);
        }

        arraySetting.LastTimeUpdate = DateTime.Now;
        // The whole byte array counts as one successful write.
        _successfulWritesCounter++;
      }

      return success;
    }

    private bool RestorePartOfArray8Setting(ref Uint8ArraySetting arraySetting, ushort startIndex, ushort stopIndex, byte defaultValue)
    {
      // Does not reopen a closed port; the chunk fails instead.
      if (!_com.IsOpen)
        return false;

      bool resultToReturn = false;

      try
      {
        lock (_locker)
        {
          //Ушорты для конвертации 8-разрядных значений в 16-разрядные
          ushort startUshortRegisterIndex = (ushort)(startIndex / 2);
          // Two byte elements share one register, so elements startIndex..stopIndex map to
          // registers startIndex/2..stopIndex/2; elements 20..39 give registers 10..19 and a
          // 10-slot buffer.
          ushort stopUshortRegisterIndex = (ushort)(stopIndex / 2);
          // The buffer starts zeroed, so when a chunk ends on an even element, the high byte of
          // its last register is sent as 0; elements 0..4 give registers 0..2, with register 2
          // holding only the low byte.
          ushort[] ushortArray8To16 = new ushort[(stopUshortRegisterIndex - startUshortRegisterIndex) + 1];

          // The slot is the element's position within its chunk divided by two, with even elements
          // in the low byte and odd ones in the high byte. With a partition of 20, element 25 goes
          // to slot 2 as the high byte.
          for (int i = startIndex; i <= stopIndex; i++)
          {
            //позиция относительно текущей части переданных значений
            int positionIndex = (i % Array8Partition) / 2;

            //Четный - младший байт
            if (i.IsEven())
              ushortArray8To16[positionIndex] =
                ushortArray8To16[positionIndex].SetLoByte(defaultValue);
            //Нечетный - старший байт
            else
              ushortArray8To16[positionIndex] =
                ushortArray8To16[positionIndex].SetHiByte(defaultValue);
          }

          // The address is ModbusAddress plus the first register index; in the example above, slot
          // 2 is register ModbusAddress + 12.
          WriteMultipleRegistersCommand commandToWrite = new WriteMultipleRegistersCommand(_slaveId, (ushort)(arraySetting.ModbusAddress + startUshortRegisterIndex));

          for (int i = 0; i < ushortArray8To16.Length; i++)
          {
            commandToWrite.AddValue(ushortArray8To16[i]);
          }

          //Отправим массив байт
          byte[] messageBytes = commandToWrite.GetMessageBytes();
          _com.Write(messageBytes, 0, messageBytes.Length);
          _worker.ReportProgress(1, new ComLogArguments(LogEntryType.WriteIntoCom, commandToWrite.GetMessageString(), commandToWrite.GetMessageString(EncodingType.Ascii, " "),
            $"Запись в настройку {arraySetting.Name} значений по умолчанию для {startIndex}...{stopIndex}"));

          //ожиданием ответа
          for (int i = 0; i < ReadAttempts; i++)
          {
            Thread.Sleep(ReadTimeout);
            //Если сообщение записи корректно отработано
            if (_com.BytesToRead == commandToWrite.BytesAmountInAnswer)
            {
              //прочитаем ответ
              byte[] answerBuffer = new byte[_com.BytesToRead];
              _com.Read(answerBuffer, 0, answerBuffer.Length);

              //если ответ получен и он верен
              if (commandToWrite.ValidateAnswer(answerBuffer))
              {
                _worker.ReportProgress(1,
                  new ComLogArguments(LogEntryType.ReadFromCom, answerBuffer.ConvertBytesIntoString(),
                    answerBuffer.ConvertBytesIntoString(" "), "Запись значения по умолчанию успешна"));
                resultToReturn = true;
              }
              //получен некорректный ответ
              else
              {
                //отправляем событие в форму, что ошибка
                _worker.ReportProgress(1,
                  new ComLogArguments(LogEntryType.ReadFromCom, answerBuffer.ConvertBytesIntoString(),
                    answerBuffer.ConvertBytesIntoString(" "), "Получен неверный ответ.", true));
              }
              //Очистим буферы
              _com.DiscardInBuffer();
              _com.DiscardOutBuffer();
              break;
            }
          }
        }
      }
      catch (Exception e)
      {
        // Reported the same way as the uint16 chunk failure, and the chunk returns false.
        Logs.WriteErrorIntoLog(e, "Ошибка записи значения по умолчанию для настройки  - части массива");
        _worker.ReportProgress(1, new ComLogArguments(LogEntryType.Message, "", "",
          "Ошибка записи значения по умолчанию для настройки: " + e.Message, true));
        _worker.ReportProgress(0, new EventLogArguments(LogMessageType.Error, e.Message));
      }
      finally
      {
        // As in the uint16 writer, this delay and clear also follow a successful chunk.
        Thread.Sleep(ReadTimeout);
        _com.DiscardInBuffer();
        _com.DiscardOutBuffer();
      }

      return resultToReturn;
    }
  }
}
