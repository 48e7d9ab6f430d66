/*
 * Runs a step-by-step wizard that configures an LPG device over a serial port, moving the user
 * through tabs for GPRS connection, SMS numbers and communication sessions. All device traffic
 * goes through the serial port and the Modbus addresses of the first entry in LstLpgDevices, both
 * held in CommonData.AccessInstance. Each read or write of the APN, user or password builds a
 * one-off StringSetting and hands it to a read or write entity, passing this form as the window
 * interface. Those methods return a bool and are chained with &&, so the first failure stops the
 * rest. Finishing writes the session settings, switches on the power-saving modes and then closes
 * the port.
 */
namespace ConfiguratorLpg
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using ConfiguratorXmlData;
using ConfiguratorLpg.Data;
using SettingsValuesExchange;

#endregion

public partial class FrmMain : Form, IMainWindowInterface
{
    #region Constants and Fields

    private RichTextBox rtbDebugLog;
    private Panel pnlHeader;
    private StatusStrip statusStrip1;
    private PictureBox pbxLogo;
    private ToolStripStatusLabel tsslabCurrentState;
    private Label label1;
    private LinkLabel linkLpgWebsite;
    private TabControl tabControlMain;
    private TabPage tpgStart;
    private TabPage tpgIdentification;
    private Label label2;
    private Button btnStartWorking;
    private Label label5;
    private Button btnFollowToConfiguration;
    private TabPage tpgConnection;
    private Label labSerialNumber;
    private ComboBox cbxTelecomOperator;
    private Label label7;
    private TextBox tbxApn;
    private Label label8;
    private TextBox tbxPassword;
    private TextBox tbxUser;
    private Label label10;
    private Label label9;
    private Button btnGoToSmsSettings;
    private Button btnUpdateConnectionSettings;
    private TabPage tpgSmsSettings;
    private Button btnUpdateSmsSettings;
    private Button btnBackToConnectionSettings;
    private Button btnGoToSessionSettings;
    private Label label16;
    private Label label15;
    private Label label14;
    /// <summary>
    /// The phone, SMS and alarm-SMS controls form six rows numbered 0 to 5 by the digit at the end
    /// of their names.
    /// </summary>
    private MaskedTextBox mtbxPhone0;
    private Label labIndex0;
    private BigCheckBox bchbSendSms0;
    private BigCheckBox bchbSendAlarmSms0;
    private BigCheckBox bchbSendAlarmSms5;
    private BigCheckBox bchbSendAlarmSms4;
    private BigCheckBox bchbSendAlarmSms3;
    private BigCheckBox bchbSendAlarmSms2;
    private BigCheckBox bchbSendAlarmSms1;
    private BigCheckBox bchbSendSms5;
    private BigCheckBox bchbSendSms4;
    private BigCheckBox bchbSendSms3;
    private BigCheckBox bchbSendSms2;
    private BigCheckBox bchbSendSms1;
    private Label labIndex5;
    private Label labIndex4;
    private Label labIndex3;
    private Label labIndex2;
    private Label labIndex1;
    private MaskedTextBox mtbxPhone5;
    private MaskedTextBox mtbxPhone4;
    private MaskedTextBox mtbxPhone3;
    private MaskedTextBox mtbxPhone2;
    private MaskedTextBox mtbxPhone1;
    private TabPage tpgSessionSettings;
    private Button button1;
    private Button btnBackToSmsSettings;
    private Button btnFinishConfiguration;
    private TabPage tpgConfigurationFinishing;
    private PictureBox pictureBox3;
    private Button btnGoToSensorTab;
    private Label label20;
    private Label label21;
    private Label label22;
    /// <summary>
    /// The session label, checkbox and time-picker rows must keep the names labSessionIndexN,
    /// bchbUseSessionN and dtpSessionTimeN, because HideSessionSetting finds them by building these
    /// names as strings; renaming one would leave that row visible.
    /// </summary>
    private Label labSessionIndex5;
    private Label labSessionIndex4;
    private Label labSessionIndex3;
    private Label labSessionIndex2;
    private Label labSessionIndex1;
    private Label labSessionIndex0;
    private BigCheckBox bchbUseSession5;
    private BigCheckBox bchbUseSession4;
    private BigCheckBox bchbUseSession3;
    private BigCheckBox bchbUseSession2;
    private BigCheckBox bchbUseSession1;
    private BigCheckBox bchbUseSession0;
    private DateTimePicker dtpSessionTime5;
    private DateTimePicker dtpSessionTime4;
    private DateTimePicker dtpSessionTime3;
    private DateTimePicker dtpSessionTime2;
    private DateTimePicker dtpSessionTime1;
    private DateTimePicker dtpSessionTime0;
    private TabPage tpgPrepareToConfiguration;
    private TabPage tpgSetting;
    private TabPage tpgAntenna;
    private Label label27;
    private Label label28;
    private Label label6;
    private Label label12;
    private Button btnApplySettings;
    private Button btnApplySmsSettings;
    private Button btnApplySessionsSettings;
    private PictureBox pbxQr;
    private Label label11;
    private Label label26;
    private Button btnGoToInstallationStage;
    private Label label17;
    private Label label31;
    private Label label32;
    private Label label4;
    private Label label33;
    private Button btnConnectionInfo;
    private Button btnSmsInfo;
    private Button btnSessionsInfo;
    private Label label34;
    private Label label13;
    private Label label18;
    private Label label35;
    private Label label36;
    private Label label39;
    private PictureBox pictureBox1;
    private PictureBox pictureBox12;
    private Label label23;
    private Button btnContinue;
    private Label label41;
    private Label label43;
    private Label label44;
    private PictureBox pictureBox13;
    private PictureBox pictureBox7;
    private PictureBox pictureBox6;
    private Label label40;
    private Label label24;
    private PictureBox pictureBox10;
    private PictureBox pictureBox11;
    private PictureBox pictureBox15;
    private TabPage tpgSensorSetting;
    private Button btnEarlyExit;
    private Label label45;
    private Label label46;
    private PictureBox pictureBox16;
    private Label label48;
    private PictureBox pictureBox21;
    private Label label50;
    private TabPage tpgConfirmDataTransmit;
    private LinkLabel linkLabel1;
    private Label label51;
    private Label label19;
    private Button btnBackToAntenna;
    private Button btnExit;
    private PictureBox pictureBox4;
    private Label label37;
    private Label label3;
    private Label label25;
    private Button btnGoToInstallation;
    private Button btnBackToSensor;
    private Button btnGoToInstallation2;
    private TabPage tpgSetting2;
    private Button btnBackToInstallation2;
    private Button btnGoToEnd;
    private Label label30;
    private Label label29;
    private PictureBox pictureBox9;
    private PictureBox pictureBox14;
    private Button btnBackToInstallation;
    private Button btnGoToAntenna;
    private PictureBox pictureBox8;

    private BackgroundWorker threadWorker;

    #endregion

    #region Event Handling

    private void btnConnectionInfo_Click(object sender, EventArgs e)
    {
        // The text tells the user that GPRS parameters depend on the chosen operator, that devices
        // ship set up for one operator's SIM cards, and that other operators need the access point
        // for their region.
        string helpText = "Настройка параметров связи GPRS необходима для корректного подключения устройства к мобильной сети. ";
        helpText += Environment.NewLine;
        helpText += Environment.NewLine;
        helpText += "Параметры для подключения зависят от выбранного Вами оператора связи. " +
            "По умолчанию все устройства LPG настроены на использование SIM-карт Beeline. ";
        helpText += Environment.NewLine;
        helpText += "Если используется другой оператор, уточните параметры точки доступа к сети в Вашем регионе.";

        FrmInfo frmInfo = new FrmInfo(helpText);
        // ShowDialog is modal, so the wizard stays blocked until the help window is closed.
        frmInfo.ShowDialog();
    }

    private void cbxTelecomOperator_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The flag swallows the one change event of the assignment that follows clearing it, and
        // then re-arms itself. btnFollowToConfiguration clears it just before setting SelectedIndex
        // from the values read off the device, and re-arms it after, as an unchanged index raises
        // no event. Without this, that assignment would overwrite those values with the preset
        // texts, or blank them for index 4.
        if (_changeOperatorSettings == false)
        {
            _changeOperatorSettings = true;
            return;
        }

        // Index 0 matches no case and leaves the text boxes and their ReadOnly state as they were.
        // Indices 1 to 3 fill in a fixed preset and lock the boxes. Index 4 clears them and
        // unlocks them for manual entry.
        switch (cbxTelecomOperator.SelectedIndex)
        {
            // выбран Биллайн
            case 1:
                tbxApn.Text = "m2m.beeline.ru";
                tbxUser.Text = "beeline";
                tbxPassword.Text = "beeline";
                tbxApn.ReadOnly = tbxUser.ReadOnly = tbxPassword.ReadOnly = true;
                break;

            // выбран МТС
            case 2:
                tbxApn.Text = "internet.mts.ru";
                tbxUser.Text = "mts";
                tbxPassword.Text = "mts";
                tbxApn.ReadOnly = tbxUser.ReadOnly = tbxPassword.ReadOnly = true;
                break;

            // выбран Мегафон
            case 3:
                tbxApn.Text = "public.mc";
                tbxUser.Text = "internet";
                tbxPassword.Text = "internet";
                tbxApn.ReadOnly = tbxUser.ReadOnly = tbxPassword.ReadOnly = true;
                break;

            // выбран другой оператор
            case 4:
                // пустые настройки
                tbxApn.Text = "";
                tbxUser.Text = "";
                tbxPassword.Text = "";

                // можно редактировать вручную
                tbxApn.ReadOnly = tbxUser.ReadOnly = tbxPassword.ReadOnly = false;
                break;
        }
    }

    /// <summary>
    /// Switches to the connection tab first and then reads the three values from the device. The
    /// boxes are cleared before reading, so a failed read leaves them blank rather than showing old
    /// text. Because of the &amp;&amp; chain, a failed APN read means the user and password are
    /// never requested.
    /// </summary>
    private void btnFollowToConfiguration_Click(object sender, EventArgs e)
    {
        // перейти к настройке устройства
        tabControlMain.SelectTab(tpgConnection);

        // сбросить настройки соединения
        tbxApn.Text = tbxUser.Text = tbxPassword.Text = string.Empty;
        bool success = ReadApnSetting() && ReadUserSetting() && ReadPasswordSetting();
        if (success)
        {
            SetInfoMessage("Чтение настроек соединения успешно.");
        }

        _changeOperatorSettings = false;
        // The three values read from the device pick the operator item. For example, if all three
        // equal the second preset, the index is 2 and the boxes lock. If any one value differs,
        // the index is 0, and the user must pick an item before btnGoToSmsSettings lets them
        // continue.
        cbxTelecomOperator.SelectedIndex = GetOperatorIndex(tbxApn.Text, tbxUser.Text, tbxPassword.Text);
        _changeOperatorSettings = true;
    }

    /// <summary>
    /// Reads the same three values again without changing tabs or the operator selection, so values
    /// that match a preset do not lock the boxes here.
    /// </summary>
    private void btnUpdateConnectionSettings_Click(object sender, EventArgs e)
    {
        // обновить настройки соединения
        tbxApn.Text = tbxUser.Text = tbxPassword.Text = string.Empty;
        bool success = ReadApnSetting() && ReadUserSetting() && ReadPasswordSetting();
        if (success)
        {
            SetInfoMessage("Чтение настроек соединения успешно.");
        }
    }

    private void btnGoToSmsSettings_Click(object sender, EventArgs e)
    {
        // проверка на правильность параметров
        bool complete = cbxTelecomOperator.SelectedIndex != 0;
        // The checks run in order: operator, APN, user, then password. The first one that fails
        // focuses its control, shows a message and stops, so at most one message appears per
        // click.
        if (!complete)
        {
            cbxTelecomOperator.Focus();
            MessageBox.Show("Выберите оператора связи.");
            return;
        }

        complete = !string.IsNullOrEmpty(tbxApn.Text);
        if (!complete)
        {
            tbxApn.Focus();
            MessageBox.Show("Укажите точку доступа к сети.");
            return;
        }

        complete = !string.IsNullOrEmpty(tbxUser.Text);
        if (!complete)
        {
            tbxUser.Focus();
            MessageBox.Show("Укажите пользователя.");
            return;
        }

        complete = !string.IsNullOrEmpty(tbxPassword.Text);
        if (!complete)
        {
            tbxPassword.Focus();
            MessageBox.Show("Укажите пароль.");
            return;
        }

        // записать настройки
        bool success = WriteApnSetting() && WriteUserSetting() && WritePasswordSetting();
        if (success)
        {
            SetInfoMessage("Запись настроек соединения успешна.");
            // The SMS tab is shown before ReadSmsSettings runs, so it becomes visible while its
            // values are still being loaded.
            tabControlMain.SelectTab(tpgSmsSettings);
            ReadSmsSettings();
        }
    }

    /// <summary>
    /// Works like btnGoToSmsSettings_Click but skips the operator check and stays on the current
    /// tab. This lets values be written while operator index 0 is selected.
    /// </summary>
    private void btnApplySettings_Click(object sender, EventArgs e)
    {
        // проверка на правильность параметров
        bool complete = !string.IsNullOrEmpty(tbxApn.Text);
        if (!complete)
        {
            tbxApn.Focus();
            MessageBox.Show("Укажите точку доступа к сети.");
            return;
        }

        complete = !string.IsNullOrEmpty(tbxUser.Text);
        if (!complete)
        {
            tbxUser.Focus();
            MessageBox.Show("Укажите пользователя.");
            return;
        }

        complete = !string.IsNullOrEmpty(tbxPassword.Text);
        if (!complete)
        {
            tbxPassword.Focus();
            MessageBox.Show("Укажите пароль.");
            return;
        }

        // записать настройки
        bool success = WriteApnSetting() && WriteUserSetting() && WritePasswordSetting();
        if (success)
        {
            SetInfoMessage("Запись настроек соединения успешна.");
        }
        
    }

    #endregion

    #region Methods

    /// <summary>
    /// Возвращает заданный в программе тип оператора для заданных настроек
    /// </summary>
    private int GetOperatorIndex(string apn, string login, string password)
    {
        if (apn == "m2m.beeline.ru" && login == "beeline" && password == "beeline")
            return 1;

        if (apn == "internet.mts.ru" && login == "mts" && password == "mts")
            return 2;

        if (apn == "public.mc" && login == "internet" && password == "internet")
            return 3;

        return 0;
    }

    /// <summary>
    /// Прочесть значение точки доступа к сети APN
    /// </summary>
    private bool ReadApnSetting()
    {
        // Each step is written both to the debug log and to the status message, so the log keeps
        // the full history while the status line shows only the latest step.
        AddLineIntoDebugLog("Чтение точки доступа к сети (APN)...");
        SetInfoMessage("Чтение точки доступа к сети (APN)...");

        try
        {
            // The address comes from the first device in LstLpgDevices. If that list is empty, the
            // indexing throws inside the try and is reported as an ordinary read failure.
            // MaxLength 32 limits the string read from the device.
            StringSetting stringSetting =
                 new StringSetting(0, CommonData.AccessInstance.LstLpgDevices[0].ApnModbusAddress, "Точка доступа к сети (APN)",
                             "Точка доступа к сети (APN)", SettingAccessLevel.ReadWrite) { MaxLength = 32 };

            List<Setting> lstSettings = new List<Setting>();
            lstSettings.Add(stringSetting);

            // Builds a multi-setting reader holding a single setting. The form is passed as the
            // window interface the reader reports through.
            MultipleSettingsReadEntity mtsEntity = new MultipleSettingsReadEntity(
                 CommonData.AccessInstance.SerialPort, this, 1, lstSettings);

            // Success is judged by the setting's HasCurrentValue, not by any result of
            // GetSettingsValue. A reply that leaves the setting without a value counts as a
            // failure.
            mtsEntity.GetSettingsValue();
            if (stringSetting.HasCurrentValue)
            {
                AddLineIntoDebugLog("Чтение точки доступа к сети (APN) успешно.");
                SetInfoMessage("Чтение точки доступа к сети (APN) успешно.");
                // The text box is filled only on success, so on failure it keeps the empty value
                // set by the caller.
                tbxApn.Text = stringSetting.CurrentValue;
                return true;
            }
            AddLineIntoDebugLog("Не удалось прочесть значение точки доступа к сети (APN).");
            SetInfoMessage("Не удалось прочесть значение точки доступа к сети (APN).");
            MessageBox.Show("Не удалось прочесть значение точки доступа к сети (APN).", "Ошибка чтения", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
        catch (Exception)
        {
            AddLineIntoDebugLog("Не удалось прочесть значение точки доступа к сети (APN).");
            SetInfoMessage("Не удалось прочесть значение точки доступа к сети (APN).");
            MessageBox.Show("Не удалось прочесть значение точки доступа к сети (APN).", "Ошибка чтения", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// Прочесть значения пользователя
    /// </summary>
    private bool ReadUserSetting()
    {
        AddLineIntoDebugLog("Чтение пользователя...");
        SetInfoMessage("Чтение пользователя...");

        try
        {
            // The user string is limited to 32 characters, the same as the APN.
            StringSetting stringSetting =
                 new StringSetting(0, CommonData.AccessInstance.LstLpgDevices[0].UserModbusAddress, "Пользователь",
                             "Пользователь", SettingAccessLevel.ReadWrite) { MaxLength = 32 };

            List<Setting> lstSettings = new List<Setting>();
            lstSettings.Add(stringSetting);

            MultipleSettingsReadEntity mtsEntity = new MultipleSettingsReadEntity(
                 CommonData.AccessInstance.SerialPort, this, 1, lstSettings);

            mtsEntity.GetSettingsValue();
            if (stringSetting.HasCurrentValue)
            {
                AddLineIntoDebugLog("Чтение пользователя успешно.");
                SetInfoMessage("Чтение пользователя успешно.");
                tbxUser.Text = stringSetting.CurrentValue;
                return true;
            }
            AddLineIntoDebugLog("Не удалось прочесть значение пользователя.");
            SetInfoMessage("Не удалось прочесть значение пользователя.");
            MessageBox.Show("Не удалось прочесть значение пользователя.", "Ошибка чтения", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
        catch (Exception)
        {
            AddLineIntoDebugLog("Не удалось прочесть значение пользователя.");
            SetInfoMessage("Не удалось прочесть значение пользователя.");
            MessageBox.Show("Не удалось прочесть значение пользователя.", "Ошибка чтения", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// Прочесть значение пароля
    /// </summary>
    private bool ReadPasswordSetting()
    {
        AddLineIntoDebugLog("Чтение пароля...");
        SetInfoMessage("Чтение пароля...");

        try
        {
            StringSetting stringSetting =
                 new StringSetting(0, CommonData.AccessInstance.LstLpgDevices[0].PasswordModbusAddress, "Пароль",
                             "Пароль", SettingAccessLevel.ReadWrite) { MaxLength = 32 };

            List<Setting> lstSettings = new List<Setting>();
            lstSettings.Add(stringSetting);

            MultipleSettingsReadEntity mtsEntity = new MultipleSettingsReadEntity(
                 CommonData.AccessInstance.SerialPort, this, 1, lstSettings);

            mtsEntity.GetSettingsValue();
            if (stringSetting.HasCurrentValue)
            {
                AddLineIntoDebugLog("Чтение пароля успешно.");
                SetInfoMessage("Чтение пароля успешно.");
                tbxPassword.Text = stringSetting.CurrentValue;
                return true;
            }
            AddLineIntoDebugLog("Не удалось прочесть значение пароля.");
            SetInfoMessage("Не удалось прочесть значение пароля.");
            MessageBox.Show("Не удалось прочесть значение пароля.", "Ошибка чтения", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
        catch (Exception)
        {
            AddLineIntoDebugLog("Не удалось прочесть значение пароля.");
            SetInfoMessage("Не удалось прочесть значение пароля.");
            MessageBox.Show("Не удалось прочесть значение пароля.", "Ошибка чтения", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
    }
    
    /// <summary>
    /// Записать настройку "Точка доступа к сети (APN)"
    /// </summary>
    private bool WriteApnSetting()
    {
        AddLineIntoDebugLog("Запись точки доступа к сети (APN)...");
        SetInfoMessage("Запись точки доступа к сети (APN)...");

        try
        {
            // Unlike the read, no MaxLength is set here. Callers only make sure the text is not
            // empty.
            StringSetting stringSetting =
                 new StringSetting(0, CommonData.AccessInstance.LstLpgDevices[0].ApnModbusAddress, "Точка доступа к сети (APN)",
                             "Точка доступа к сети (APN)", SettingAccessLevel.ReadWrite);

            SingleSettingWriteEntity sswEntity = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this,
                                                                             1, stringSetting);
            bool success = sswEntity.WriteSettingValue(tbxApn.Text);
            if (success)
            {
                AddLineIntoDebugLog("Запись точки доступа к сети (APN) выполнена.");
                SetInfoMessage("Запись точки доступа к сети (APN) выполнена.");
                return true;
            }
            AddLineIntoDebugLog("Ошибка записи точки доступа к сети (APN)");
            SetInfoMessage("Ошибка записи точки доступа к сети (APN)");
            MessageBox.Show("Не удалось записать значение точки доступа к сети (APN).", "Ошибка записи", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
        catch (Exception)
        {
            AddLineIntoDebugLog("Ошибка записи точки доступа к сети (APN)");
            SetInfoMessage("Ошибка записи точки доступа к сети (APN)");
            MessageBox.Show("Не удалось записать значение точки доступа к сети (APN).", "Ошибка записи", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// Записать настройку "Пользователь"
    /// </summary>
    private bool WriteUserSetting()
    {
        AddLineIntoDebugLog("Запись пользователя...");
        SetInfoMessage("Запись пользователя...");

        try
        {
            StringSetting stringSetting =
                 new StringSetting(0, CommonData.AccessInstance.LstLpgDevices[0].UserModbusAddress, "Пользователь",
                             "Пользователь", SettingAccessLevel.ReadWrite);

            SingleSettingWriteEntity sswEntity = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this,
                                                                             1, stringSetting);
            bool success = sswEntity.WriteSettingValue(tbxUser.Text);
            if (success)
            {
                AddLineIntoDebugLog("Запись пользователя выполнена.");
                SetInfoMessage("Запись пользователя выполнена.");
                return true;
            }
            AddLineIntoDebugLog("Ошибка записи пользователя");
            SetInfoMessage("Ошибка записи пользователя");
            MessageBox.Show("Не удалось записать значение пользователя.", "Ошибка записи", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
        catch (Exception)
        {
            AddLineIntoDebugLog("Ошибка записи пользователя");
            SetInfoMessage("Ошибка записи пользователя");
            MessageBox.Show("Не удалось записать значение пользователя.", "Ошибка записи", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// Записать настройку "Пароль"
    /// </summary>
    private bool WritePasswordSetting()
    {
        AddLineIntoDebugLog("Запись пароля...");
        SetInfoMessage("Запись пароля...");

        try
        {
            StringSetting stringSetting =
                 new StringSetting(0, CommonData.AccessInstance.LstLpgDevices[0].PasswordModbusAddress, "Пароль",
                             "Пароль", SettingAccessLevel.ReadWrite);

            SingleSettingWriteEntity sswEntity = new SingleSettingWriteEntity(CommonData.AccessInstance.SerialPort, this,
                                                                             1, stringSetting);
            bool success = sswEntity.WriteSettingValue(tbxPassword.Text);
            if (success)
            {
                AddLineIntoDebugLog("Запись пароля выполнена.");
                SetInfoMessage("Запись пароля выполнена.");
                return true;
            }
            AddLineIntoDebugLog("Ошибка записи пароля");
            SetInfoMessage("Ошибка записи пароля");
            MessageBox.Show("Не удалось записать значение пароля.", "Ошибка записи", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
        catch (Exception)
        {
            AddLineIntoDebugLog("Ошибка записи пароля");
            SetInfoMessage("Ошибка записи пароля");
            MessageBox.Show("Не удалось записать значение пароля.", "Ошибка записи", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }
    }

    
    private void btnSessionsInfo_Click(object sender, EventArgs e)
    {
        // The text says the device makes one session every 24 hours by default and that fixed
        // session times can be added. It warns that more than one session costs more SIM credit
        // and drains the battery faster.
        string helpText = "Устройство LPG по умолчанию настроено на проведение одного сеанса связи один раз в 24 часа. " +
            "В случае необходимости Вы можете задать устройству фиксированное время выхода на связь (один или несколько сеансов)." +
            Environment.NewLine + Environment.NewLine;
        helpText += "! Внимание. В случае отсутствия необходимости не подключайте устройству более одного сеанса связи. " +
            "Использование двух и более сеансов приводит повышенному расходу " +
            "денежных средств со счета SIM-карты и преждевременной разрядке батареи. ";

        FrmInfo frmInfo = new FrmInfo(helpText);
        frmInfo.ShowDialog();
    }

    /// <summary>
    /// Writes the session settings but stays on the sessions tab, unlike
    /// btnFinishConfiguration_Click.
    /// </summary>
    private void btnApplySessionsSettings_Click(object sender, EventArgs e)
    {
        WriteSessionSettings();
    }

    /// <summary>
    /// Reads the SMS settings again on return, so the tab shows what the device holds rather than
    /// earlier unsaved edits.
    /// </summary>
    private void btnBackToSmsSettings_Click(object sender, EventArgs e)
    {
        // перейти на страницу с настройко номеров телефонов
        tabControlMain.SelectTab(tpgSmsSettings);

        // обновить настройки
        ReadSmsSettings();
    }

    /// <summary>
    /// The order matters. The session and power-saving writes need the port, so closing it must
    /// come last. After closing, further device access from the wizard needs the port reopened.
    /// </summary>
    private void btnFinishConfiguration_Click(object sender, EventArgs e)
    {
        // No result is checked here, so the power-saving steps and the move to the final tab run
        // even if the session write fails.
        WriteSessionSettings();
        EnablePowerSavingMode(CommonData.AccessInstance.ModbusAddressPowerSavingMode);
        ForcedEnablePowerSavingMode(CommonData.AccessInstance.ModbusAddressSleepForced);
        tabControlMain.SelectTab(tpgConfigurationFinishing);
        // The null and IsOpen checks keep the Close call from acting on a port that was never
        // created or is already closed.
        if (CommonData.AccessInstance.SerialPort != null && CommonData.AccessInstance.SerialPort.IsOpen)
            CommonData.AccessInstance.SerialPort.Close();
    }

    /// <summary>
    /// Each session row has its own handler that enables or disables the row's label and time
    /// picker along with its checkbox, so an unchecked session's time cannot be edited.
    /// </summary>
    private void bchbUseSession0_CheckedChanged(object sender, EventArgs e)
    {
        labSessionIndex0.Enabled = dtpSessionTime0.Enabled = bchbUseSession0.Checked;
    }

    private void bchbUseSession1_CheckedChanged(object sender, EventArgs e)
    {
        labSessionIndex1.Enabled = dtpSessionTime1.Enabled = bchbUseSession1.Checked;
    }

    private void bchbUseSession2_CheckedChanged(object sender, EventArgs e)
    {
        labSessionIndex2.Enabled = dtpSessionTime2.Enabled = bchbUseSession2.Checked;
    }

    private void bchbUseSession3_CheckedChanged(object sender, EventArgs e)
    {
        labSessionIndex3.Enabled = dtpSessionTime3.Enabled = bchbUseSession3.Checked;
    }

    private void bchbUseSession4_CheckedChanged(object sender, EventArgs e)
    {
        labSessionIndex4.Enabled = dtpSessionTime4.Enabled = bchbUseSession4.Checked;
    }

    private void bchbUseSession5_CheckedChanged(object sender, EventArgs e)
    {
        labSessionIndex5.Enabled = dtpSessionTime5.Enabled = bchbUseSession5.Checked;
    }
    
    /// <summary>
    /// Hides the unused session rows from the top down. For example, with a list of 2 the loop
    /// hides rows 5, 4, 3 and 2 and keeps rows 0 and 1. A null or empty list returns early and
    /// hides nothing, and six or more entries also hide nothing.
    /// </summary>
    private void TuneSessionSettingsTab(List<LpgSessionSetting> lstSessionSettings)
    {
        if (lstSessionSettings == null || lstSessionSettings.Count == 0)
            return;

        // Rows are only ever hidden, never shown again. A later call with a longer list will not
        // bring back rows that an earlier call hid.
        if (lstSessionSettings.Count <= 5)
        {
            for (int i = 5; i >= lstSessionSettings.Count; i--)
                HideSessionSetting(i);
        }
    }

    /// <summary>
    /// Hides the three controls of session row number by matching their full names exactly. For
    /// example, number 3 matches dtpSessionTime3, bchbUseSession3 and labSessionIndex3.
    /// </summary>
    private void HideSessionSetting(int number)
    {
        // Controls lists only the direct children of the tab page, so a row control placed inside
        // a panel or group box would not be found or hidden.
        foreach (Control control in tpgSessionSettings.Controls)
        {
            if (control.Name == "dtpSessionTime" + number)
                control.Visible = false;
            if (control.Name == "bchbUseSession" + number)
                control.Visible = false;
            if (control.Name == "labSessionIndex" + number)
                control.Visible = false;
        }
    }
    #endregion
}
}
