/*
 * Reads and writes the device's communication-session schedule and its SMS notification slots, and
 * forces power saving on. The first device in CommonData.AccessInstance.LstLpgDevices lists the
 * slots it has. Each slot's Id picks one of six fixed controls through a switch. A read resets the
 * visible controls, then fetches each slot's settings from their Modbus addresses in one
 * MultipleSettingsReadEntity call over the shared serial port and shows every value that arrived.
 * A write takes values from the controls and sends them one at a time with
 * SingleSettingWriteEntity. Both loops count successful slots and report none, all or some.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using ConfiguratorLpg.Data;
using ConfiguratorLpg.Extensions;
using ConfiguratorXmlData;
using EventLog;
using SettingsValuesExchange;

namespace ConfiguratorLpg
{
    public partial class FrmMain : Form, IMainWindowInterface
    {
        #region === Private Methods ===

        #region Работа с настройками сеансов связи

        /// <summary>
        /// Очищает текущие значения настроек сеансов связи.
        /// </summary>
        private void ClearSessionSettingsValue()
        {
            // Controls are matched by a fragment of their name, so every picker and use-session
            // box on the page is reset whatever its index. Any other control fails both tests and
            // is left alone.
            foreach (Control control in tpgSessionSettings.Controls)
            {
                // Hidden rows are skipped, so slots the device does not have keep whatever they
                // already hold. The page must be shown, or every row reads as hidden.
                if (!control.Visible) continue;

                if (control.Name.Contains("dtpSessionTime"))
                {
                    // The earliest value the picker takes, at 00:00.
                    (control as DateTimePicker).Value = DateTimePicker.MinimumDateTime;
                }
                else if (control.Name.Contains("bchbUseSession"))
                {
                    (control as BigCheckBox).Checked = false;
                }
            }
        }

        /// <summary>
        /// Отображает на форме настройку "Время выхода на связь".
        /// </summary>
        /// <param name="value">Отображаемое значение</param>
        /// <param name="id">ID сеанса на связь</param>
        private void DisplaySessionTimeSetting(TorrelorNexusDateTime value, int id)
        {
            // The slot Id picks one of six fixed pickers. An Id outside 0–5 matches no case, so
            // the value is dropped without an error. ConvertToTime turns the device value into the
            // DateTime that the picker shows.
            switch (id)
            {
                case 0: dtpSessionTime0.Value = value.ConvertToTime(); break;
                case 1: dtpSessionTime1.Value = value.ConvertToTime(); break;
                case 2: dtpSessionTime2.Value = value.ConvertToTime(); break;
                case 3: dtpSessionTime3.Value = value.ConvertToTime(); break;
                case 4: dtpSessionTime4.Value = value.ConvertToTime(); break;
                case 5: dtpSessionTime5.Value = value.ConvertToTime(); break;
            }
        }

        /// <summary>
        /// Отображает на форме настройку "Использовать выход на связь".
        /// </summary>
        /// <param name="value">Отображаемое значение</param>
        /// <param name="id">ID сеанса на связь</param>
        private void DisplayUseSessionFlagSetting(Boolean value, int id)
        {
            // Works like DisplaySessionTimeSetting but for the use-session boxes. An Id outside
            // 0–5 changes nothing.
            switch (id)
            {
                case 0: bchbUseSession0.Checked = value; break;
                case 1: bchbUseSession1.Checked = value; break;
                case 2: bchbUseSession2.Checked = value; break;
                case 3: bchbUseSession3.Checked = value; break;
                case 4: bchbUseSession4.Checked = value; break;
                case 5: bchbUseSession5.Checked = value; break;
            }
        }

        /// <summary>
        /// Получает значение периода выхода на связь с указанными индексом.
        /// </summary>
        /// <param name="index">Индекс периода выхода на связь, значение которого нужно получить</param>
        /// <returns>Значение периода выхода на связь с указанными индексом</returns>
        private TorrelorNexusDateTime GetSessionTimeFromControl(int index)
        {
            // This is the reverse of DisplaySessionTimeSetting: the picker's DateTime is wrapped
            // back into the device type. An unknown index gives a default-constructed value, so a
            // write for such a slot sends that value and does not fail here.
            switch (index)
            {
                case 0: return new TorrelorNexusDateTime(dtpSessionTime0.Value);
                case 1: return new TorrelorNexusDateTime(dtpSessionTime1.Value);
                case 2: return new TorrelorNexusDateTime(dtpSessionTime2.Value);
                case 3: return new TorrelorNexusDateTime(dtpSessionTime3.Value);
                case 4: return new TorrelorNexusDateTime(dtpSessionTime4.Value);
                case 5: return new TorrelorNexusDateTime(dtpSessionTime5.Value);
                default: return new TorrelorNexusDateTime();
            }
        }

        /// <summary>
        /// Получает флаг "Использовать такой-то сеанс на связь" с указанным индексом
        /// </summary>
        /// <param name="index">Индекс сеанса на связь, для которого нужно получить значение флага</param>
        /// <returns>Значение флага</returns>
        private Boolean GetUseSessionFlagFromControl(int index)
        {
            // An unknown index reads as false, so a slot with such an Id would be written as not
            // in use.
            switch (index)
            {
                case 0: return bchbUseSession0.Checked;
                case 1: return bchbUseSession1.Checked;
                case 2: return bchbUseSession2.Checked;
                case 3: return bchbUseSession3.Checked;
                case 4: return bchbUseSession4.Checked;
                case 5: return bchbUseSession5.Checked;
                default: return false;
            }
        }

        /// <summary>
        /// Заставляет прибор включить энергосбережение.
        /// </summary>
        /// <param name="modbusAddress">Адрес настройки в памяти устройства</param>
        /// <returns>Выполнено принудительное включение или нет</returns>
        public Boolean ForcedEnablePowerSavingMode(ushort modbusAddress)
        {
            // Progress is logged and shown before the port is touched, so the message stays
            // visible during the write.
            AddLineIntoDebugLog("Принудительное включение энергосбережения...");
            SetInfoMessage("Принудительное включение энергосбережения...");

            try
            {
                // A one-off boolean setting is built at the address the caller passes in, so one
                // method can serve whichever address a device uses.
                var uLpgPowerSaveFlagSett = new BoolSetting(0, modbusAddress,
                    "Принудительное включение энергосбережения", "Принудительное включение энергосбережения",
                    SettingAccessLevel.ReadWrite);

                SingleSettingWriteEntity ssWriteBoolSetting =
                    new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this, 1, uLpgPowerSaveFlagSett);

                // The flag is written as true. The method's result is exactly this write's result,
                // except when an exception is thrown.
                Boolean result = ssWriteBoolSetting.WriteSettingValue(true);

                if (result)
                {
                    AddLineIntoDebugLog("Принудительное включение энергосбережения выполнено.");
                    SetInfoMessage("Настройка завершена");
                    return true;
                }
                else
                {
                    AddLineIntoDebugLog("Ошибка принудительного включения энергосбережения.");
                    SetInfoMessage("Ошибка принудительного включения энергосбережения.");
                    return false;
                }
            }
            catch (Exception)
            {
                // An exception from building the setting or from the write is reported in the same
                // words as a rejected write, so the caller cannot tell the two apart and gets
                // false for both.
                AddLineIntoDebugLog("Ошибка принудительного включения энергосбережения.");
                SetInfoMessage("Ошибка принудительного включения энергосбережения.");
                return false;
            }
        }

        /// <summary>
        /// Чтение настроек сеансов связи
        /// </summary>
        private void ReadSessionSettings()
        {
            // If the device lists no session slots, the method leaves at once: the controls keep
            // their values and no message is shown.
            if (CommonData.AccessInstance.LstLpgDevices[0].LstSessionsSettings.Count == 0)
            {
                return;
            }

            // Resetting first means a slot whose read fails shows the reset values (unchecked,
            // minimum time). It does not show figures left from an earlier read.
            ClearSessionSettingsValue();
            AddLineIntoDebugLog("Чтение настроек сеансов связи...");
            SetInfoMessage("Чтение настроек сеансов связи...");

            int successCount = 0;

            // Each slot is read in its own exchange, and a failed slot does not stop the loop, so
            // later slots are still tried.
            foreach (LpgSessionSetting lpgSessionSettingItem in CommonData.AccessInstance.LstLpgDevices[0]
                .LstSessionsSettings)
            {
                if (ReadSessionSetting(lpgSessionSettingItem))
                    successCount++;
            }

            // For example, with six slots and four good reads, successCount is 4. That is neither
            // 0 nor 6, so the "some" branch runs. Each failed slot has already shown its own error
            // box, so the user may close several dialogs in turn.
            if (successCount == 0)
            {
                AddLineIntoDebugLog("Не удалось считать настройки сеансов связи.");
                SetInfoMessage("Не удалось считать настройки сеансов связи.");
                MessageBox.Show("Не удалось считать настройки сеансов связи.");
            }
            else if (successCount == CommonData.AccessInstance.LstLpgDevices[0].LstSessionsSettings.Count)
            {
                AddLineIntoDebugLog("Все настройки сеансов связи успешно считаны.");
                SetInfoMessage("Все настройки сеансов связи успешно считаны.");
            }
            else
            {
                AddLineIntoDebugLog("Некоторые настройки сеансов связи не были считаны");
                SetInfoMessage("Некоторые настройки сеансов связи не были считаны");
                MessageBox.Show("Некоторые настройки сеансов связи не были считаны");
            }
        }

        /// <summary>
        /// Чтение указанной настройки сеанса связи.
        /// </summary>
        /// <param name="sessionSetting">Сеанса связи, настройку которого нужно прочесть</param>
        /// <returns>Успешность выполнения операции</returns>
        private bool ReadSessionSetting(LpgSessionSetting sessionSetting)
        {
            // The two settings sit at addresses taken from the slot descriptor. Their names carry
            // the Id so log lines show which slot is meant.
            BoolSetting uchbUseSessionSett = new BoolSetting(0, sessionSetting.UseSessionModbusAddress,
                "Использовать выход на связь " + sessionSetting.Id, "Использовать выход на связь " + sessionSetting.Id,
                SettingAccessLevel.ReadWrite);

            DateTimeSetting dtpSessionTimeSett = new DateTimeSetting(0, sessionSetting.TimeOfSessionModbusAddress,
                "Время выхода на связь " + sessionSetting.Id, "Время выхода на связь " + sessionSetting.Id,
                SettingAccessLevel.ReadWrite);

            AddLineIntoDebugLog("Чтение настройки выхода на связь " + sessionSetting.Id);
            SetInfoMessage("Чтение настройки выхода на связь " + sessionSetting.Id);

            try
            {
                // Both settings are fetched in one request. Success is judged afterwards for each
                // setting through HasCurrentValue, not from a return value of GetSettingsValue.
                MultipleSettingsReadEntity getSessionSettings =
                    new MultipleSettingsReadEntity(CommonData.AccessInstance.SerialPort, this, 1,
                        new List<Setting>() {uchbUseSessionSett, dtpSessionTimeSett});
                getSessionSettings.GetSettingsValue();

                // Each value is shown on its own. If only the flag arrives, the box is updated and
                // the picker keeps its reset value, yet the slot still counts as failed.
                if (uchbUseSessionSett.HasCurrentValue)
                {
                    DisplayUseSessionFlagSetting((bool) uchbUseSessionSett.CurrentValue, sessionSetting.Id);
                }

                if (dtpSessionTimeSett.HasCurrentValue)
                {
                    DisplaySessionTimeSetting(dtpSessionTimeSett.CurrentValue, sessionSetting.Id);
                }

                // A slot counts as read only when both of its values arrived. Any other outcome
                // falls through to the error report below.
                if (uchbUseSessionSett.HasCurrentValue && dtpSessionTimeSett.HasCurrentValue)
                {
                    return true;
                }

                AddLineIntoDebugLog(
                    "Не удалось прочесть значение настройки сеанса связи " + sessionSetting.Id + ".");
                SetInfoMessage("Не удалось прочесть значение настройки сеанса связи " + sessionSetting.Id + ".");
                MessageBox.Show("Не удалось прочесть значение настройки сеанса связи " + sessionSetting.Id + ".",
                    "Ошибка чтения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception)
            {
                // The error report is the same as for a partial read, so log and dialog text do
                // not show whether the port threw or a value was missing.
                AddLineIntoDebugLog("Не удалось прочесть значение настройки сеанса связи " + sessionSetting.Id + ".");
                SetInfoMessage("Не удалось прочесть значение настройки сеанса связи " + sessionSetting.Id + ".");
                MessageBox.Show("Не удалось прочесть значение настройки сеанса связи " + sessionSetting.Id + ".",
                    "Ошибка чтения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Запись настроек сеансов связи
        /// </summary>
        private void WriteSessionSettings()
        {
            // With no session slots described, nothing is written and no message appears.
            if (CommonData.AccessInstance.LstLpgDevices[0].LstSessionsSettings.Count == 0)
            {
                return;
            }

            AddLineIntoDebugLog("Запись настроек выхода на связь...");
            SetInfoMessage("Запись настроек выхода на связь...");

            // Zero means nothing was written and a count equal to the list size means everything
            // was.
            int successCount = 0;

            // Each slot is written on its own, and a failure does not stop the loop.
            foreach (LpgSessionSetting lpgSessionSettingItem in CommonData.AccessInstance.LstLpgDevices[0]
                .LstSessionsSettings)
            {
                if (WriteSessionSetting(lpgSessionSettingItem))
                    successCount++;
            }

            // This counts the same way as ReadSessionSettings: with 3 slots and 2 good writes the
            // "some" branch runs, after the per-slot error box from WriteSessionSetting.
            if (successCount == 0)
            {
                AddLineIntoDebugLog("Не удалось записать настройки выхода на связь.");
                SetInfoMessage("Не удалось записать настройки выхода на связь.");
                MessageBox.Show("Не удалось записать настройки выхода на связь.");
            }
            else if (successCount == CommonData.AccessInstance.LstLpgDevices[0].LstSessionsSettings.Count)
            {
                AddLineIntoDebugLog("Все настройки выхода на связь успешно записаны.");
                SetInfoMessage("Все настройки выхода на связь успешно записаны.");
            }
            else
            {
                AddLineIntoDebugLog("Некоторые настройки выхода на связь не были записаны.");
                SetInfoMessage("Некоторые настройки выхода на связь не были записаны.");
                MessageBox.Show("Некоторые настройки выхода на связь не были записаны.");
            }
        }

        /// <summary>
        /// Запись указанной настройки сеанса связи.
        /// </summary>
        /// <param name="sessionSetting">Сеанс настройку которого нужно записать</param>
        /// <returns>Успешность выполнения операции</returns>
        private bool WriteSessionSetting(LpgSessionSetting sessionSetting)
        {
            // These are the same two settings, at the same addresses, as ReadSessionSetting
            // builds, so a write followed by a read goes back to the same device cells.
            BoolSetting uchbUseSessionSett = new BoolSetting(0, sessionSetting.UseSessionModbusAddress,
                "Использовать выход на связь " + sessionSetting.Id, "Использовать выход на связь " + sessionSetting.Id,
                SettingAccessLevel.ReadWrite);

            DateTimeSetting dtpSessionTimeSett = new DateTimeSetting(0, sessionSetting.TimeOfSessionModbusAddress,
                "Время выхода на связь " + sessionSetting.Id, "Время выхода на связь " + sessionSetting.Id,
                SettingAccessLevel.ReadWrite);

            AddLineIntoDebugLog("Запись настройки выхода на связь " + sessionSetting.Id);
            SetInfoMessage("Запись настройки выхода на связь " + sessionSetting.Id);
            try
            {
                SingleSettingWriteEntity uchbUseSessionSettWr = new SingleSettingWriteEntity(
                    CommonData.AccessInstance.SerialPort, this, 1, uchbUseSessionSett);
                // The flag is written before the time. Both results are kept before the check, so
                // a rejected flag write does not stop the time write. A thrown exception does skip
                // it.
                Boolean uchbUseSessionSettWrResult =
                    uchbUseSessionSettWr.WriteSettingValue(GetUseSessionFlagFromControl(sessionSetting.Id));

                SingleSettingWriteEntity dtpSessionTimeSettWr = new SingleSettingWriteEntity(
                    CommonData.AccessInstance.SerialPort, this, 1, dtpSessionTimeSett);
                Boolean dtpSessionTimeSettWrResult =
                    dtpSessionTimeSettWr.WriteSettingValue(GetSessionTimeFromControl(sessionSetting.Id));

                // Both writes must succeed for the slot to count. With one of the two accepted,
                // the device can hold a new flag beside an old time, or the reverse.
                if (uchbUseSessionSettWrResult && dtpSessionTimeSettWrResult)
                {
                    return true;
                }

                AddLineIntoDebugLog("Ошибка записи настройки выхода на связь " + sessionSetting.Id);
                SetInfoMessage("Не удалось записать значение настройки выхода на связь " + sessionSetting.Id);
                MessageBox.Show("Не удалось записать значение настройки выхода на связь " + sessionSetting.Id,
                    "Ошибка записи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception)
            {
                AddLineIntoDebugLog("Ошибка записи настройки выхода на связь " + sessionSetting.Id);
                SetInfoMessage("Не удалось записать значение настройки выхода на связь " + sessionSetting.Id);
                MessageBox.Show("Не удалось записать значение настройки выхода на связь " + sessionSetting.Id,
                    "Ошибка записи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion

        #region Работа с настройками SMS

        /// <summary>
        /// Событие нажатия на кнопку "Информация по настройкам SMS-уведомлений"
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void btnSmsInfo_Click(object sender, EventArgs e)
        {
            // The help text is built from three paragraphs, with a blank line between each pair.
            string text = "Для получения SMS-сообщений о состоянии объекта СУГ произведите запись своего номера в соответствующую ячейку и выберите события, по которым следует производить оповещения (выход на связь, авария).";
            text += Environment.NewLine + Environment.NewLine;
            text +=
                "! Внимание. В целях экономии денежных средств SIM-карты не рекомендуется устанавливать информирование о выходе на связь (в таком случае отправка производится ежедневно). Стоит помнить и о том, что каждое отправленное SMS-сообщение снижает уровень заряда батареи.";
            text += Environment.NewLine + Environment.NewLine;
            text +=
                "Рекомендуемые настройки для каждого номера: SMS-информирование только по аварии (изменение уровня СУГ в резервуаре).";

            // ShowDialog is modal, so the handler does not return until the info window is closed.
            FrmInfo frm2 = new FrmInfo(text);
            frm2.ShowDialog();
        }

        /// <summary>
        /// Событие нажатия на кнопку "Назад"
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void btnBackToConnectionSettings_Click(object sender, EventArgs e)
        {
            // The connection tab is selected before the reads, so its fields are on screen while
            // they refresh.
            tabControlMain.SelectTab(tpgConnection);

            // The && operators stop at the first failed read. If the APN read fails, the user and
            // password are not read and no success message is set. The text boxes keep whatever
            // they held.
            if (ReadApnSetting() && ReadUserSetting() && ReadPasswordSetting())
            {
                SetInfoMessage("Чтение настроек соединения успешно.");
            }
            // The flag is reset before the operator index is chosen from the values just read, so
            // that selection reflects the device and not a user edit, and re-armed after it.
            _changeOperatorSettings = false;
            // The operator is chosen from the three text boxes even when a read failed, so it can
            // match values left from before.
            cbxTelecomOperator.SelectedIndex = GetOperatorIndex(tbxApn.Text, tbxUser.Text, tbxPassword.Text);
            _changeOperatorSettings = true;
        }

        /// <summary>
        /// Событие нажатия на кнопку "Обновить"
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void btnUpdateSmsSettings_Click(object sender, EventArgs e)
        {
            // Refresh only reads again: no phone check and no write come first, so unsaved edits
            // on the tab are replaced.
            ReadSmsSettings();
        }

        /// <summary>
        /// Событие нажатия на кнопку "Настройки сеансов связи"
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void btnGoToSessionSettings_Click(object sender, EventArgs e)
        {
            // Numbers are checked first so nothing is written while any phone field is invalid.
            // SMS settings are written, then the session tab is shown and its settings are read,
            // so the page is visible while the read clears and fills its rows.
            if (!CheckPhones()) return;

            // WriteSmsSettings returns nothing, so the tab switch and the session read follow
            // whatever the write's outcome was.
            WriteSmsSettings();
            tabControlMain.SelectTab(tpgSessionSettings);
            ReadSessionSettings();
        }

        /// <summary>
        /// Событие нажатия на кнопку "Применить"
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void btnApplySmsSettings_Click(object sender, EventArgs e)
        {
            // An invalid number stops the handler before any write, after the dialog in
            // CheckPhones.
            if (!CheckPhones()) return;
            WriteSmsSettings();
        }

        /// <summary>
        /// Проверка правильности введенных телефонных номеров
        /// </summary>
        /// <returns>Результат проверки</returns>
        private bool CheckPhones()
        {
            // Every slot the device describes is checked through its normalized phone text, and
            // the loop stops at the first bad one.
            foreach (LpgSmsSetting lpgSmsSettingItem in CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings)
            {
                string number = GetPhoneFromControl(lpgSmsSettingItem.Id);

                // Only an empty number or a 12-character number passes. For example, "+7 (912)
                // 345-67-89" normalizes to "+79123456789", 12 characters, and passes. A partly
                // filled "+7 (912) 345-6_-__" normalizes to "+79123456", 9 characters, and is
                // rejected.
                if (number.Length != 12 && number.Length != 0)
                {
                    // Ids start at 0 but the dialog adds one, so slot 0 is named as setting 1.
                    MessageBox.Show("Телефон для настройки " + (lpgSmsSettingItem.Id + 1) + " введен некорректно.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Настройка вкладки с настройками SMS для устройства с заданным исполнением.
        /// </summary>
        /// <param name="lstLpgSmsSettings">Список наборов номеров с разрешениями на отправку SMS</param>
        private void TuneSmsSettingsTab(List<LpgSmsSetting> lstLpgSmsSettings)
        {
            // A null or empty list leaves all six rows as they are.
            if (lstLpgSmsSettings == null || lstLpgSmsSettings.Count == 0) return;

            // With three slots the loop hides rows 5, 4 and 3 and leaves rows 0–2. With six or
            // more slots nothing is hidden.
            if (lstLpgSmsSettings.Count <= 5)
            {
                for (int i = 5; i >= lstLpgSmsSettings.Count; i--)
                {
                    HideSmsSetting(i);
                }
            }
        }

        /// <summary>
        /// Скрывает набор номеров с разрешениями на отправку SMS с указанным номером.
        /// </summary>
        /// <param name="number">Номер скрываемого набора</param>
        private void HideSmsSetting(int number)
        {
            // Names are compared exactly, so only that index's label, phone box and two check
            // boxes are hidden. Their Visible = false is what makes ClearSmsSettingsValue pass
            // over them later.
            foreach (Control control in tpgSmsSettings.Controls)
            {
                if (control.Name == "labIndex" + number || control.Name == "mtbxPhone" + number ||
                    control.Name == "bchbSendSms" + number || control.Name == "bchbSendAlarmSms" + number) control.Visible = false;
            }
        }

        /// <summary>
        /// Очищает текущие значения настроек SMS.
        /// </summary>
        private void ClearSmsSettingsValue()
        {
            // Hidden rows are skipped, so slots the device lacks keep their contents. As on the
            // session page, the page must be shown or every row reads as hidden.
            foreach (Control control in tpgSmsSettings.Controls)
            {
                if (!control.Visible) continue;

                // "bchbSendAlarmSms" does not contain "bchbSendSms", so both fragments are needed
                // to reset both kinds of check box. Phone boxes are set to empty text.
                if (control.Name.Contains("mtbxPhone"))
                {
                    (control as MaskedTextBox).Text = string.Empty;
                }
                else if (control.Name.Contains("bchbSendSms") || control.Name.Contains("bchbSendAlarmSms"))
                {
                    (control as BigCheckBox).Checked = false;
                }
            }
        }

        /// <summary>
        /// Отображает на форме значение телефонного номера настройке SMS с указанным идентификатором.
        /// </summary>
        /// <param name="value">Отображаемое значение .</param>
        /// <param name="id">Идентификатор настройки, для которой нужно отобразить значение</param>
        private void DisplaySmsSettingPhone(string value, int id)
        {
            // The phone text from the device is placed in one of six masked boxes by Id. An Id
            // outside 0–5 is ignored.
            switch (id)
            {
                case 0: mtbxPhone0.Text = value; break;
                case 1: mtbxPhone1.Text = value; break;
                case 2: mtbxPhone2.Text = value; break;
                case 3: mtbxPhone3.Text = value; break;
                case 4: mtbxPhone4.Text = value; break;
                case 5: mtbxPhone5.Text = value; break;
            }
        }

        /// <summary>
        /// Отображает на форме значение разрешения на отправку стандартного SMS настройке SMS с указанным идентификатором.
        /// </summary>
        /// <param name="value">Отображаемое значение разрешения</param>
        /// <param name="id">Идентификатор набора, для которого нужно отобразить значение</param>
        private void DisplaySmsSettingSendSms(Boolean value, int id)
        {
            // Sets the routine-SMS box for the slot. An Id outside 0–5 changes nothing.
            switch (id)
            {
                case 0: bchbSendSms0.Checked = value; break;
                case 1: bchbSendSms1.Checked = value; break;
                case 2: bchbSendSms2.Checked = value; break;
                case 3: bchbSendSms3.Checked = value; break;
                case 4: bchbSendSms4.Checked = value; break;
                case 5: bchbSendSms5.Checked = value; break;
            }
        }

        /// <summary>
        /// Отображает на форме значение разрешения на отправку аварийного SMS настройке SMS с указанным идентификатором.
        /// </summary>
        /// <param name="value">Отображаемое значение разрешения</param>
        /// <param name="id">Идентификатор настройки, для которой нужно отобразить значение</param>
        private void DisplaySmsSettingSendAlarmSms(Boolean value, int id)
        {
            // Sets the alarm-SMS box for the slot. An Id outside 0–5 changes nothing.
            switch (id)
            {
                case 0: bchbSendAlarmSms0.Checked = value; break;
                case 1: bchbSendAlarmSms1.Checked = value; break;
                case 2: bchbSendAlarmSms2.Checked = value; break;
                case 3: bchbSendAlarmSms3.Checked = value; break;
                case 4: bchbSendAlarmSms4.Checked = value; break;
                case 5: bchbSendAlarmSms5.Checked = value; break;
            }
        }

        /// <summary>
        /// Получает значение телефонного номера с указанным индексом.
        /// </summary>
        /// <param name="index">Индекс настройки</param>
        /// <returns>Значение телефонного номера с указанными индексом</returns>
        private string GetPhoneFromControl(int index)
        {
            // The returned number has already been through HandlePhone, so callers get bare text
            // without mask characters. An unknown index gives an empty string, which CheckPhones
            // accepts.
            switch (index)
            {
                case 0: return HandlePhone(mtbxPhone0);
                case 1: return HandlePhone(mtbxPhone1);
                case 2: return HandlePhone(mtbxPhone2);
                case 3: return HandlePhone(mtbxPhone3);
                case 4: return HandlePhone(mtbxPhone4);
                case 5: return HandlePhone(mtbxPhone5);
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Получает значение разрешения на отправку стандартного SMS настройки с указанным индексом.
        /// </summary>
        /// <param name="index">Индекс настройки</param>
        /// <returns>Значение разрешения</returns>
        private Boolean GetSendSmsFlag(int index)
        {
            // An unknown index reads as not allowed.
            switch (index)
            {
                case 0: return bchbSendSms0.Checked;
                case 1: return bchbSendSms1.Checked;
                case 2: return bchbSendSms2.Checked;
                case 3: return bchbSendSms3.Checked;
                case 4: return bchbSendSms4.Checked;
                case 5: return bchbSendSms5.Checked;
                default: return false;
            }
        }

        /// <summary>
        /// Получает значение разрешения на отправку аварийного SMS настройки с указанным индексом.
        /// </summary>
        /// <param name="index">Индекс настройки</param>
        /// <returns>Значение разрешения</returns>
        private Boolean GetSendAlarmSmsFlag(int index)
        {
            // An unknown index reads as not allowed.
            switch (index)
            {
                case 0: return bchbSendAlarmSms0.Checked;
                case 1: return bchbSendAlarmSms1.Checked;
                case 2: return bchbSendAlarmSms2.Checked;
                case 3: return bchbSendAlarmSms3.Checked;
                case 4: return bchbSendAlarmSms4.Checked;
                case 5: return bchbSendAlarmSms5.Checked;
                default: return false;
            }
        }

        /// <summary>
        /// Строчная обработка номера телефона
        /// </summary>
        /// <param name="maskedText">Поле для ввода данных</param>
        /// <returns>Функция возвращает обработаную строку с данными</returns>
        private string HandlePhone(MaskedTextBox maskedText)
        {
            // Dashes, brackets, underscores and spaces are removed. For example, "+7 (912)
            // 345-67-89" becomes "+79123456789".
            string phone = maskedText.Text.Replace("-", "").Replace("(", "").Replace(")", "").Replace("_", "")
                .Replace(" ", "").Trim();
            // A box holding nothing but "+7" after stripping counts as empty, so CheckPhones
            // treats it as no number at all.
            return phone == "+7" ? string.Empty : phone;
        }

        /// <summary>
        /// Чтение настроек SMS
        /// </summary>
        private void ReadSmsSettings()
        {
            // If the device lists no SMS slots, nothing is reset or read and no message is shown.
            if (CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings.Count == 0)
            {
                return;
            }

            // Visible rows are reset first, so a slot whose read fails shows blank values and not
            // data left from before.
            ClearSmsSettingsValue();
            AddLineIntoDebugLog("Чтение настроек SMS...");
            SetInfoMessage("Чтение настроек SMS...");

            int successCount = 0;

            // Each slot is read in its own exchange. A failure is counted and the loop goes on.
            foreach (LpgSmsSetting lpgSmsSettingItem in CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings)
            {
                if (ReadSmsSetting(lpgSmsSettingItem))
                    successCount++;
            }

            // For example, 5 slots with 5 good reads take the "all" branch and set only the status
            // text. Any count from 1 to 4 shows a dialog as well.
            if (successCount == 0)
            {
                AddLineIntoDebugLog("Не удалось считать настройки SMS.");
                SetInfoMessage("Не удалось считать настройки SMS.");
                MessageBox.Show("Не удалось считать настройки SMS.");
            }
            else if (successCount == CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings.Count)
            {
                AddLineIntoDebugLog("Все настройки SMS успешно считаны.");
                SetInfoMessage("Все настройки SMS успешно считаны.");
            }
            else
            {
                AddLineIntoDebugLog("Некоторые настройки SMS не были считаны");
                SetInfoMessage("Некоторые настройки SMS не были считаны");
                MessageBox.Show("Некоторые настройки SMS не были считаны");
            }
        }

        /// <summary>
        /// Чтение указанной настройки SMS.
        /// </summary>
        /// <param name="smsSetting">Набор настроек SMS, который нужно прочесть</param>
        /// <returns>Успешность выполнения операции</returns>
        private bool ReadSmsSetting(LpgSmsSetting smsSetting)
        {
            // The phone is read as a string setting. The name includes the slot Id for the log.
            StringSetting tbxPhoneSetting = new StringSetting(0, smsSetting.PhoneNumberModbusAddress,
                "Телефон " + smsSetting.Id, "Телефон " + smsSetting.Id, SettingAccessLevel.ReadWrite);
            tbxPhoneSetting.MaxLength = 16;

            BoolSetting uchbSendSmsSetting = new BoolSetting(0, smsSetting.OnlineSmsModbusAddress,
                "Флаг передачи SMS при выходе на связь " + smsSetting.Id,
                "Флаг передачи SMS при выходе на связь " + smsSetting.Id, SettingAccessLevel.ReadWrite);

            BoolSetting uchbSendAlarmSmsSetting = new BoolSetting(0, smsSetting.AlarmSmsModbusAddress,
                "Флаг передачи аварийной SMS " + smsSetting.Id, "Флаг передачи аварийной SMS " + smsSetting.Id,
                SettingAccessLevel.ReadWrite);

            AddLineIntoDebugLog("Чтение настройки SMS " + smsSetting.Id);
            SetInfoMessage("Чтение настройки SMS " + smsSetting.Id);

            try
            {
                // Phone, routine flag and alarm flag are fetched in one request. Each is then
                // judged by its own HasCurrentValue.
                MultipleSettingsReadEntity getSmsSettings =
                    new MultipleSettingsReadEntity(CommonData.AccessInstance.SerialPort, this, 1,
                        new List<Setting>() {tbxPhoneSetting, uchbSendSmsSetting, uchbSendAlarmSmsSetting});
                getSmsSettings.GetSettingsValue();

                // Each value is shown as soon as it is known to be present, so a slot can be
                // partly updated even when it counts as failed.
                if (tbxPhoneSetting.HasCurrentValue)
                {
                    DisplaySmsSettingPhone(tbxPhoneSetting.CurrentValue, smsSetting.Id);
                }

                if (uchbSendSmsSetting.HasCurrentValue)
                {
                    DisplaySmsSettingSendSms((bool) uchbSendSmsSetting.CurrentValue, smsSetting.Id);
                }

                if (uchbSendAlarmSmsSetting.HasCurrentValue)
                {
                    DisplaySmsSettingSendAlarmSms((bool) uchbSendAlarmSmsSetting.CurrentValue, smsSetting.Id);
                }

                // The slot counts as read only when all three values arrived.
                if (tbxPhoneSetting.HasCurrentValue && uchbSendSmsSetting.HasCurrentValue &&
                    uchbSendAlarmSmsSetting.HasCurrentValue)
                {
                    return true;
                }

                AddLineIntoDebugLog("Не удалось прочесть значение настройки SMS " + smsSetting.Id + ".");
                SetInfoMessage("Не удалось прочесть значение настройки SMS " + smsSetting.Id + ".");
                MessageBox.Show("Не удалось прочесть значение настройки SMS " + smsSetting.Id + ".", "Ошибка чтения",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception)
            {
                AddLineIntoDebugLog("Не удалось прочесть значение настройки SMS " + smsSetting.Id + ".");
                SetInfoMessage("Не удалось прочесть значение настройки SMS " + smsSetting.Id + ".");
                MessageBox.Show("Не удалось прочесть значение настройки SMS " + smsSetting.Id + ".", "Ошибка чтения",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Запись настроек SMS
        /// </summary>
        private void WriteSmsSettings()
        {
            // If the device lists no SMS slots, nothing is written and no message is shown.
            if (CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings.Count == 0)
            {
                return;
            }

            AddLineIntoDebugLog("Запись настроек SMS...");
            SetInfoMessage("Запись настроек SMS...");

            // Zero means no slot was written and a count equal to the list size means all were.
            int successCount = 0;

            // Each slot is written through WriteSmsSetting. The count of its true results drives
            // the summary below.
            foreach (LpgSmsSetting lpgSmsSettingItem in CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings)
            {
                if (WriteSmsSetting(lpgSmsSettingItem))
                    successCount++;
            }

            // This uses the same three outcomes as the read: no slot written, all written, or only
            // some written. The last case shows a dialog as well as the status text.
            if (successCount == 0)
            {
                AddLineIntoDebugLog("Не удалось записать настройки SMS.");
                SetInfoMessage("Не удалось записать настройки SMS.");
                MessageBox.Show("Не удалось записать настройки  SMS.");
            }
            else if (successCount == CommonData.AccessInstance.LstLpgDevices[0].LstSmsSettings.Count)
            {
                AddLineIntoDebugLog("Все настройки SMS успешно записаны.");
                SetInfoMessage("Все настройки SMS успешно записаны.");
            }
            else
            {
                AddLineIntoDebugLog("Некоторые настройки SMS не были записаны.");
                SetInfoMessage("Некоторые настройки SMS не были записаны.");
                MessageBox.Show("Некоторые настройки SMS не были записаны.");
            }
        }
        #endregion
        
        #endregion
    }
}
