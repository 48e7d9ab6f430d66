using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfiguratorLpg.Data;
using ConfiguratorXmlData;
using SettingsValuesExchange;
using Xunit;

// Every test here drives the one wizard against the one unit on the one port: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfiguratorLpg.Tests
{
    /// <summary>
    /// The wizard as the program starts it, from its output folder, against the unit's stand-in
    /// (stubs/with-unit.sh attaches it as /dev/ttyUSB0), driven by its controls as a user would.
    /// Message boxes and dialogs it opens are answered by their caption and recorded.
    /// </summary>
    public class Wizard : IDisposable
    {
        public readonly FrmMain Form;
        public readonly List<string> Dialogs = new List<string>();
        public readonly Dictionary<string, DialogResult> Answers = new Dictionary<string, DialogResult>();
        private readonly System.Windows.Forms.Timer _answerer = new System.Windows.Forms.Timer { Interval = 50 };
        private static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(FrmMain).Assembly
            .GetType("ConfiguratorLpg.Properties.Settings").GetProperty("Default").GetValue(null);

        static Wizard()
        {
            // tests/ConfiguratorLpg.Tests/bin/<configuration>/net48 -> ConfiguratorLpg/bin/<configuration>/net48
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
            Environment.CurrentDirectory = Path.Combine(output.Parent.Parent.Parent.Parent.Parent.FullName,
                "ConfiguratorLpg", "bin", output.Parent.Name, output.Name);
        }

        public Wizard(bool debugMode = false, bool keepTextLog = false, string deviceFile = "LpgDevices.xml")
        {
            Settings["DebugMode"] = debugMode;
            Settings["KeepTextLog"] = keepTextLog;
            Settings["DeviceXmlAddress"] = deviceFile;
            Settings["RecognizingIntervalSeconds"] = 1;
            CommonData.AccessInstance.SerialPort = null;

            _answerer.Tick += Answer;
            _answerer.Start();
            // Pictures on the installation pages answer the pointer; it stays off the window.
            Cursor.Position = new Point(0, 0);
            Form = new FrmMain { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) };
            Form.Show();
            Pump();
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToArray())
            {
                var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Dialogs.Add(dialog.GetType().Name + ": " + (text != null ? text.GetValue(dialog) : dialog.Text));
                DialogResult answer;
                dialog.DialogResult = Answers.TryGetValue(dialog.Text, out answer) ? answer : DialogResult.OK;
            }
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        public string Page
        {
            get { return Get<TabControl>("tabControlMain").SelectedTab.Name; }
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Pump();
        }

        public static void Pump(int milliseconds = 100)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds) Pump(10);
            Assert.True(condition(), "не дождались");
        }

        /// <summary>
        /// Start, preparation and identification, as a user goes through them, up to the
        /// connection page
        /// </summary>
        public void Identify()
        {
            Click("btnStartWorking");
            Click("btnContinue");
            WaitFor(() => Get<Button>("btnFollowToConfiguration").Enabled);
            Click("btnFollowToConfiguration");
        }

        /// <summary>
        /// Reads settings from the unit with the project's own entity, over the wizard's port while
        /// it is open, else over a port of the test's own
        /// </summary>
        public void Read(params Setting[] settings)
        {
            OnPort(port => { new MultipleSettingsReadEntity(port, Form, 1, settings.ToList()).GetSettingsValue(); return true; });
        }

        public bool Write(Setting setting, object value)
        {
            return OnPort(port => new SingleSettingWriteEntity(port, Form, 1, setting).WriteSettingValue(value));
        }

        private static bool OnPort(Func<SerialPort, bool> exchange)
        {
            var port = CommonData.AccessInstance.SerialPort;
            if (port != null && port.IsOpen) return exchange(port);
            using (port = new SerialPort("/dev/ttyUSB0") { BaudRate = 57600 })
            {
                port.Open();
                return exchange(port);
            }
        }

        public void Dispose()
        {
            Answers[""] = DialogResult.Yes;
            if (!Form.IsDisposed) Form.Close();
            Pump();
            _answerer.Dispose();
            Form.Dispose();
            var port = CommonData.AccessInstance.SerialPort;
            if (port != null && port.IsOpen) port.Close();
        }
    }
}
