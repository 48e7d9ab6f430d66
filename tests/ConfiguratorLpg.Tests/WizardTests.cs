/*
 * Drives the wizard's form page by page through the Wizard helper, then checks what the controls
 * show and what the unit holds, reading it back over the port with the project's own read entity.
 * Each test builds a fresh Wizard in a using block, so its Dispose closes the form and the port
 * before the next test starts. Where a test writes to the unit, its last steps put back the value
 * it found, so later tests see the memory loaded at power-on. Captions checked by dialog text come
 * from the answerer, which records each modal window before closing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConfiguratorLpg.Data;
using ConfiguratorXmlData;
using Microsoft.Win32;
using Xunit;

namespace ConfiguratorLpg.Tests
{
    /// <summary>
    /// The wizard's jobs, page by page, against the unit's stand-in (its memory at power-on is
    /// stubs/unit-memory.txt). What a test changes in the unit it gives back.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// Builds a throwaway string setting at a register address so a test can read text from the
        /// unit without going through the wizard's own settings; MaxLength is 32 unless given, and
        /// the phone check passes 16.
        /// </summary>
        private static StringSetting Text(ushort address, int maxLength = 32)
        {
            return new StringSetting(0, address, "", "", SettingAccessLevel.ReadWrite) { MaxLength = maxLength };
        }

        /// <summary>
        /// Builds a throwaway bool setting at a coil address; such settings are written with a
        /// single-coil command, as WriteCommandsManager shows.
        /// </summary>
        private static BoolSetting Flag(ushort address)
        {
            return new BoolSetting(0, address, "", "", SettingAccessLevel.ReadWrite);
        }

        [Fact]
        public void StartLoadsTheDeviceFileAndHidesRowsPastItsCounts()
        {
            // The defaults give debug mode off, no text log and the LpgDevices.xml device file.
            using (var wizard = new Wizard())
            {
                Assert.Equal("ConfiguratorLpg  v.1.0.0", wizard.Form.Text);
                Assert.Equal("tpgStart", wizard.Page);
                // The device file has five SMS slots and four sessions; the pages have six rows.
                var pages = wizard.Get<TabControl>("tabControlMain");
                // Rows are checked only after their page is selected, because a WinForms control
                // on a hidden tab page reports Visible as false whatever its own setting.
                pages.SelectedIndex = 4;
                Assert.True(wizard.Get<MaskedTextBox>("mtbxPhone4").Visible);
                // Phone rows are numbered from 0, so with five slots rows 0 to 4 stay visible and
                // row 5 is hidden; with four sessions, time 3 is the last visible row.
                Assert.False(wizard.Get<MaskedTextBox>("mtbxPhone5").Visible);
                Assert.False(wizard.Get<CheckBox>("bchbSendAlarmSms5").Visible);
                pages.SelectedIndex = 5;
                Assert.True(wizard.Get<DateTimePicker>("dtpSessionTime3").Visible);
                Assert.False(wizard.Get<DateTimePicker>("dtpSessionTime4").Visible);
                Assert.False(wizard.Get<CheckBox>("bchbUseSession5").Visible);
            }
        }

        [Fact]
        public void MissingDeviceFileEndsInTheErrorMessage()
        {
            // The constructor pumps messages long enough for the answerer to record the error box,
            // so the test only checks how its text ends.
            using (var wizard = new Wizard(deviceFile: "Нет такого файла.xml"))
            {
                Assert.Contains(wizard.Dialogs, d => d.EndsWith("Приложение будет закрыто."));
            }
        }

        [Fact]
        public void PreparationInstallsAMissingDriverThenIdentifies()
        {
            // Removing the service key makes the driver check fail, so Continue starts the
            // installer, which creates the key again; false keeps the call from throwing when the
            // key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\silabser", false);
            using (var wizard = new Wizard())
            {
                wizard.Click("btnStartWorking");
                Assert.Equal("tpgPrepareToConfiguration", wizard.Page);

                // One click both installs the driver and moves on, as the page check below shows.
                wizard.Click("btnContinue");

                Assert.Contains(wizard.Dialogs, d => d.Contains("Начинается процесс установки драйверов"));
                Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\silabser"));
                Assert.Equal("tpgIdentification", wizard.Page);
            }
        }

        [Fact]
        public void IdentificationFindsTheUnitShowsItsNumberAndSwitchesPowerSavingOff()
        {
            using (var wizard = new Wizard())
            {
                wizard.Click("btnStartWorking");
                wizard.Click("btnContinue");
                // Recognition runs on a background worker, so the test polls until the next button
                // is enabled, for at most WaitFor's default of ten seconds.
                Wizard.WaitFor(() => wizard.Get<Button>("btnFollowToConfiguration").Enabled);

                Assert.Equal("123456", wizard.Get<Label>("labSerialNumber").Text);
                Assert.Equal("/dev/ttyUSB0", CommonData.AccessInstance.SerialPort.PortName);
                // Coil 1 is read back directly; after identification it is expected off.
                var powerSaving = Flag(1);
                wizard.Read(powerSaving);
                Assert.False((bool)powerSaving.CurrentValue);
            }
        }

        [Fact]
        public void UnitOfAnotherTypeIsNotAccepted()
        {
            // The test reads the device-type register at 0xE022; writing 0x0999 there before
            // starting makes recognition refuse the unit, and 0x0107 is written back at the end.
            var deviceType = new Uint16Setting(0, 0xE022, "", "", SettingAccessLevel.ReadWrite);
            using (var wizard = new Wizard())
            {
                Assert.True(wizard.Write(deviceType, (ushort)0x0999));
                try
                {
                    wizard.Click("btnStartWorking");
                    wizard.Click("btnContinue");
                    // With RecognizingIntervalSeconds set to 1, a 2.5 s pause gives recognition at
                    // least two passes to accept the unit if it were going to.
                    Wizard.Pump(2500);

                    Assert.False(wizard.Get<Button>("btnFollowToConfiguration").Enabled);
                    Assert.Equal("Распознавание устройства...", wizard.Get<Label>("labSerialNumber").Text);
                }
                finally
                {
                    // The confirmation box on closing has an empty caption, so the Answers entry
                    // under "" answers it with Yes.
                    wizard.Get<TabControl>("tabControlMain").SelectedIndex = 0;
                    wizard.Answers[""] = DialogResult.Yes;
                    wizard.Form.Close();
                    // Closing waits for the worker's pass, so it is off the port once Close returns.
                    bool busyAfterClose = wizard.Form._deviceRecognizeWorker.IsBusy;
                    // The pause lets the form finish closing before the test opens its own port to
                    // restore the device type.
                    Wizard.Pump(1500);
                    Assert.True(wizard.Write(deviceType, (ushort)0x0107));
                    // This is asserted only after the write, so the device type is restored even
                    // when the worker was still busy.
                    Assert.False(busyAfterClose);
                }
            }
        }

        [Fact]
        public void ConnectionReadsPicksOperatorChecksAndWritesTheValues()
        {
            using (var wizard = new Wizard())
            {
                // The connection page reads the unit on arrival, so the APN and the operator index
                // come from the unit's memory.
                wizard.Identify();
                var apn = wizard.Get<TextBox>("tbxApn");
                var operators = wizard.Get<ComboBox>("cbxTelecomOperator");
                Assert.Equal("tpgConnection", wizard.Page);
                Assert.Equal("m2m.beeline.ru", apn.Text);
                Assert.Equal(1, operators.SelectedIndex);

                // Choosing operator 3 fills the APN, user and password from that operator's
                // preset.
                operators.SelectedIndex = 3;
                Assert.Equal("public.mc|internet|internet", apn.Text + "|" + wizard.Get<TextBox>("tbxUser").Text + "|" + wizard.Get<TextBox>("tbxPassword").Text);

                // Operator 4 leaves the APN empty, so moving on is refused with a message and the
                // page does not change.
                operators.SelectedIndex = 4;
                wizard.Click("btnGoToSmsSettings");
                Assert.Contains("MessageBoxForm: Укажите точку доступа к сети.", wizard.Dialogs);
                Assert.Equal("tpgConnection", wizard.Page);

                apn.Text = "internet.lpg";
                wizard.Get<TextBox>("tbxUser").Text = "lpg";
                wizard.Get<TextBox>("tbxPassword").Text = "secret";
                wizard.Click("btnGoToSmsSettings");
                Assert.Equal("tpgSmsSettings", wizard.Page);
                // Both values are read back from the unit, not from the page, to show the move to
                // the SMS page wrote them.
                var apnInUnit = Text(0x1000);
                var passwordInUnit = Text(0x1020);
                wizard.Read(apnInUnit, passwordInUnit);
                Assert.Equal("internet.lpg|secret", apnInUnit.CurrentValue + "|" + passwordInUnit.CurrentValue);

                // "Back" and "update" read the unit's values again.
                wizard.Click("btnBackToConnectionSettings");
                apn.Text = "";
                wizard.Click("btnUpdateConnectionSettings");
                Assert.Equal("internet.lpg", apn.Text);
                // The values read back match no preset, so the choice falls to index 0.
                Assert.Equal(0, operators.SelectedIndex);

                // Picking operator 1 again and applying puts the unit's APN back to its starting
                // value.
                operators.SelectedIndex = 1;
                wizard.Click("btnApplySettings");
                wizard.Read(apnInUnit);
                Assert.Equal("m2m.beeline.ru", apnInUnit.CurrentValue);

                // A repeat visit whose values give the operator already chosen leaves the next
                // choice in force: from the identification page, and back from the SMS page.
                wizard.Get<TabControl>("tabControlMain").SelectedTab = wizard.Get<TabPage>("tpgIdentification");
                wizard.Click("btnFollowToConfiguration");
                operators.SelectedIndex = 3;
                // Had the repeat visit reset the operator list, selecting index 3 would not have
                // refilled the fields.
                Assert.Equal("public.mc", apn.Text);
                operators.SelectedIndex = 1;
                wizard.Click("btnGoToSmsSettings");
                wizard.Click("btnBackToConnectionSettings");
                operators.SelectedIndex = 3;
                Assert.Equal("public.mc", apn.Text);
            }
        }

        [Fact]
        public void SmsPageReadsRefusesAMalformedNumberAndWrites()
        {
            using (var wizard = new Wizard())
            {
                wizard.Identify();
                wizard.Click("btnGoToSmsSettings");
                var phone1 = wizard.Get<MaskedTextBox>("mtbxPhone1");
                // The unit's number appears through the field's mask.
                Assert.Equal("+7 (900) 123-45-68", phone1.Text);
                Assert.True(wizard.Get<CheckBox>("bchbSendSms0").Checked);
                Assert.False(wizard.Get<CheckBox>("bchbSendSms1").Checked);
                Assert.True(wizard.Get<CheckBox>("bchbSendAlarmSms1").Checked);

                // An incomplete number is refused; the message counts rows from 1, so row index 1
                // is reported as setting 2.
                phone1.Text = "+7 (900) 12";
                wizard.Click("btnApplySmsSettings");
                Assert.Contains("MessageBoxForm: Телефон для настройки 2 введен некорректно.", wizard.Dialogs);

                // The number is stored in the unit without the mask's spaces and brackets, which
                // the read with a 16-character limit shows.
                phone1.Text = "+79161112233";
                wizard.Get<CheckBox>("bchbSendSms1").Checked = true;
                wizard.Click("btnApplySmsSettings");
                var phoneInUnit = Text(0x1108, 16);
                var sendSmsInUnit = Flag(0x0101);
                wizard.Read(phoneInUnit, sendSmsInUnit);
                Assert.Equal("+79161112233", phoneInUnit.CurrentValue);
                Assert.True((bool)sendSmsInUnit.CurrentValue);

                // Putting back the starting values and leaving for the session page writes them
                // too, as the second read shows.
                phone1.Text = "+79001234568";
                wizard.Get<CheckBox>("bchbSendSms1").Checked = false;
                wizard.Click("btnGoToSessionSettings");
                Assert.Equal("tpgSessionSettings", wizard.Page);
                wizard.Read(phoneInUnit);
                Assert.Equal("+79001234568", phoneInUnit.CurrentValue);
            }
        }

        [Fact]
        public void SessionFlagsAndTimesAreReadAndWritten()
        {
            using (var wizard = new Wizard())
            {
                wizard.Identify();
                wizard.Click("btnGoToSmsSettings");
                wizard.Click("btnGoToSessionSettings");
                var time2 = wizard.Get<DateTimePicker>("dtpSessionTime2");
                Assert.True(wizard.Get<CheckBox>("bchbUseSession1").Checked);
                Assert.Equal("12:30", wizard.Get<DateTimePicker>("dtpSessionTime1").Value.ToString("HH:mm"));
                Assert.False(wizard.Get<CheckBox>("bchbUseSession2").Checked);
                // An unused session's time picker is disabled until its box is checked.
                Assert.False(time2.Enabled);

                wizard.Get<CheckBox>("bchbUseSession2").Checked = true;
                Assert.True(time2.Enabled);
                time2.Value = new DateTime(2020, 1, 1, 19, 45, 0);
                wizard.Click("btnApplySessionsSettings");

                var useInUnit = Flag(0x0202);
                // A date-time value spans two registers, packed the way
                // WriteCommandsManager.GetPackedDateTime builds it; only its time part is
                // compared.
                var timeInUnit = new DateTimeSetting(0, 0x1206, "", "", SettingAccessLevel.ReadWrite);
                wizard.Read(useInUnit, timeInUnit);
                Assert.True((bool)useInUnit.CurrentValue);
                Assert.Equal("19:45:00", timeInUnit.CurrentValue.TimeString);

                // Unchecking session 2 and setting 18:00 puts back what the test found.
                wizard.Get<CheckBox>("bchbUseSession2").Checked = false;
                time2.Value = new DateTime(2024, 1, 1, 18, 0, 0);
                wizard.Click("btnApplySessionsSettings");
            }
        }

        [Fact]
        public void FinishSwitchesPowerSavingOnClosesThePortAndLeadsThroughInstallation()
        {
            using (var wizard = new Wizard())
            {
                wizard.Identify();
                // Coil 2 is cleared first so the check after finishing shows that finishing set
                // it; it is cleared again afterwards.
                var sleepForced = Flag(2);
                Assert.True(wizard.Write(sleepForced, false));
                wizard.Click("btnGoToSmsSettings");
                wizard.Click("btnGoToSessionSettings");

                wizard.Click("btnFinishConfiguration");

                Assert.Equal("tpgConfigurationFinishing", wizard.Page);
                // Finishing closes the wizard's port, so the reads that follow open a port of the
                // test's own.
                Assert.False(CommonData.AccessInstance.SerialPort.IsOpen);
                var powerSaving = Flag(1);
                wizard.Read(powerSaving, sleepForced);
                Assert.True((bool)powerSaving.CurrentValue && (bool)sleepForced.CurrentValue);
                Assert.True(wizard.Write(sleepForced, false));

                // Five forward buttons then four back buttons; each page reached is recorded in
                // click order and compared with the expected sequence.
                var pages = new[] { "btnGoToSensorTab", "btnGoToInstallation", "btnGoToInstallation2", "btnGoToAntenna", "btnGoToEnd",
                    "btnBackToAntenna", "btnBackToInstallation2", "btnBackToInstallation", "btnBackToSensor" };
                Assert.Equal(new[] { "tpgSensorSetting", "tpgSetting", "tpgSetting2", "tpgAntenna", "tpgConfirmDataTransmit",
                    "tpgAntenna", "tpgSetting2", "tpgSetting", "tpgSensorSetting" },
                    pages.Select(button => { wizard.Click(button); return wizard.Page; }));

                // A picture opens enlarged; the help buttons open their text.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(wizard.Get<PictureBox>("pictureBox6"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                foreach (var help in new[] { "btnConnectionInfo", "btnSmsInfo", "btnSessionsInfo" })
                {
                    // The help button's own page is selected first, because Button.PerformClick
                    // does nothing for a button that cannot be selected, as on a hidden page.
                    wizard.Get<TabControl>("tabControlMain").SelectedTab = (TabPage)wizard.Get<Button>(help).Parent;
                    wizard.Click(help);
                }
                // Each window opened is recorded by type name before the answerer closes it: the
                // enlarged picture first, then one info window per help button.
                Assert.Equal(new[] { "FrmPicture", "FrmInfo", "FrmInfo", "FrmInfo" }, wizard.Dialogs.Select(d => d.Split(':')[0]));
            }
        }

        [Fact]
        public void ClosingAsksAndSwitchesPowerSavingBackOn()
        {
            using (var wizard = new Wizard())
            {
                wizard.Identify();
                // Answering No to the confirmation keeps the form open.
                wizard.Answers[""] = DialogResult.No;
                wizard.Form.Close();
                Wizard.Pump();
                Assert.Contains("MessageBoxForm: Настройка устройства не завершена. Закрыть приложение?", wizard.Dialogs);
                Assert.True(wizard.Form.Visible);

                wizard.Answers[""] = DialogResult.Yes;
                wizard.Form.Close();
                Wizard.Pump();

                Assert.True(wizard.Form.IsDisposed);
                // Closing with Yes closes the port and sets coil 1 back on, which the test reads
                // over its own port.
                Assert.False(CommonData.AccessInstance.SerialPort.IsOpen);
                var powerSaving = Flag(1);
                wizard.Read(powerSaving);
                Assert.True((bool)powerSaving.CurrentValue);
            }
        }

        [Fact]
        public void DebugModeShowsTheExchangeAndKeepTextLogWritesLogTxt()
        {
            // The log is deleted first so the later check sees only what this run wrote; the
            // relative path resolves in the wizard's output folder set by the static constructor.
            File.Delete("Log.txt");
            using (var wizard = new Wizard(debugMode: true, keepTextLog: true))
            {
                var log = wizard.Get<RichTextBox>("rtbDebugLog");
                Assert.True(log.Visible);
                wizard.Identify();

                // The request for the device type, as hex, and what came of it.
                Assert.Contains("01 04 E0 22 00 01", log.Text);
                Assert.Contains("Устройство успешно распознано.", log.Text);
            }
            // The file is read after Dispose, once the form has closed.
            Assert.Contains("Устройство успешно распознано.", File.ReadAllText("Log.txt"));
        }
    }
}
