/*
 * Exercises each exchange entity end to end against the unit on a serial port held by a UnitPort,
 * which every test gets fresh and closes in Dispose. Settings come from Build; reads go through
 * Read, which hands them to a MultipleSettingsReadEntity; writes go through
 * SingleSettingWriteEntity. A written value is checked by reading a Copy of the setting. Entities
 * that work in the background report through the UnitPort's Displayed list or small window
 * classes, and WaitFor pumps WinForms messages while polling for those reports. Tests that change
 * the unit id or static timing put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using ConfiguratorXmlData;
using ModbusRtuDriver.CommandTypes;
using Xunit;

namespace SettingsValuesExchange.Tests
{
    /// <summary>
    /// Each exchange entity as a caller uses it, against the unit's stand-in. Writes go to free
    /// memory only (registers 0x2000.., coils 0x0300..), and the unit id is given back as 1.
    /// </summary>
    public class ExchangeEntitiesTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test opens the port in UnitPort's
        /// constructor and closes it again in Dispose.
        /// </summary>
        private readonly UnitPort _unit = new UnitPort();

        public void Dispose()
        {
            _unit.Dispose();
        }

        /// <summary>
        /// The first argument is passed as 0, and the name carries the address as four hex digits,
        /// e.g. 0x2040 gives "test 2040". The cast to ushort keeps only addresses 0..0xFFFF intact.
        /// </summary>
        internal static Setting Build(SettingValueType type, int address)
        {
            return SimpleSettingFactory.BuildSetting(0, (ushort)address, "test " + address.ToString("X4"), "", SettingAccessLevel.ReadWrite, type);
        }

        /// <summary>
        /// Reads all given settings from slaveId in one entity call. The results land only in the
        /// settings' own current values, so success or failure shows only there.
        /// </summary>
        internal static void Read(UnitPort unit, byte slaveId, params Setting[] settings)
        {
            new MultipleSettingsReadEntity(unit.Port, unit, slaveId, settings.ToList()).GetSettingsValue();
        }

        /// <summary>
        /// Waits for what progress reports bring, pumping messages as the entities' callers do
        /// </summary>
        internal static bool WaitFor(Func<bool> condition, int milliseconds = 3000)
        {
            // Polls every 5 ms and pumps the message queue, so reports posted to the UI thread run
            // in between. Passing () => false just waits the full time while messages keep
            // flowing.
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            // Checks once more after the loop, so a condition met during the last sleep still
            // counts as met.
            return condition();
        }

        /// <summary>
        /// Gives the unit its id 1 back, whatever id it has now (a broadcast, never answered)
        /// </summary>
        private void RestoreUnitId()
        {
            // Register 0xF000 is the same id register the DeviceAddressEntity tests use, and 1 is
            // the id to set.
            var command = new WriteSingleRegisterCommand(0xFF, 0xF000);
            command.AddValue((ushort)1);
            var bytes = command.GetMessageBytes();
            // The command goes straight onto the port and no answer is awaited, so this works
            // whatever id the unit holds now.
            _unit.Port.Write(bytes, 0, bytes.Length);
            // Gives the unit time to take the id before the next exchange on the same port.
            Thread.Sleep(20);
        }

        private int TimesDisplayed(Setting setting)
        {
            // Counts by reference, so two settings at one address are told apart. It locks as
            // UnitPort does when it adds to the list.
            lock (_unit.Displayed) return _unit.Displayed.Count(s => s == setting);
        }

        [Fact]
        public void ReadsSettingsOfEachKindAndEveryChunkOfALongArray()
        {
            // 30 elements are two chunks of Array16Partition (25): the last of each must come too.
            var array = (Uint16ArraySetting)Build(SettingValueType.Uint16ArrayType, 0x2040);
            array.Length = 30;
            var values = Enumerable.Range(1, 30).Select(i => (ushort)(0x0100 + i)).ToArray();
            // Writing first gives the elements known values: element i holds 0x0100 + i + 1, so
            // 0x0101 up to 0x011E.
            Assert.True(new SingleSettingWriteEntity(_unit.Port, _unit, 1, array).WriteSettingValue(values));

            // Nothing in these tests writes these addresses, so the values asserted below are what
            // the unit holds on its own.
            var apn = Build(SettingValueType.StringType, 0x1000);
            var powerSaving = Build(SettingValueType.BoolType, 0x0001);
            var deviceType = Build(SettingValueType.Uint16Type, 0xE022);
            var serialNumber = Build(SettingValueType.Uint32Type, 0xE020);
            var session = Build(SettingValueType.DateTimeType, 0x1200);
            // a copy holds none of the values written, so what it holds was read
            var arrayRead = (Uint16ArraySetting)array.Copy();
            // One read entity covers six kinds at scattered addresses, among them the coil 0x0001
            // and the two-chunk array.
            Read(_unit, 1, apn, powerSaving, deviceType, serialNumber, session, arrayRead);

            Assert.Equal("m2m.beeline.ru", apn.CurrentValue);
            Assert.Equal(true, powerSaving.CurrentValue);
            Assert.Equal((ushort)0x0107, deviceType.CurrentValue);
            Assert.Equal(123456u, serialNumber.CurrentValue);
            // The date is compared through its text form, dd.MM.yyyy HH:mm:ss.
            Assert.Equal("01.01.2024 08:00:00", session.StringCurrentValue);
            // Element indices 24 and 29 are where the two chunks end, and both must match what was
            // written.
            Assert.Equal(values, Enumerable.Range(0, 30).Select(i => arrayRead.GetCurrentValue(i)));
        }

        /// <summary>
        /// Each row is type, address and value. Addresses step by the type's width in registers:
        /// Uint32 at 0x2018 takes two, Uint64 at 0x2022 and Sint64 at 0x2026 take four each, and
        /// Uint96 at 0x202A takes six, up to DateTime at 0x2030, so no write overlaps another. The
        /// bool goes to the coil range.
        /// </summary>
        public static IEnumerable<object[]> ValuesOfEachType => new List<object[]>
        {
            new object[] { SettingValueType.StringType, 0x2000, "apn.x7" },
            new object[] { SettingValueType.BoolType, 0x0300, true },
            new object[] { SettingValueType.Uint8Type, 0x2010, (byte)200 },
            new object[] { SettingValueType.Sint8Type, 0x2011, (sbyte)-5 },
            new object[] { SettingValueType.Uint16Type, 0x2012, 0xABCD },
            new object[] { SettingValueType.Sint16Type, 0x2013, (short)-1234 },
            new object[] { SettingValueType.EnumType, 0x2014, 3 },
            new object[] { SettingValueType.Bit8MaskType, 0x2015, (byte)0xA5 },
            new object[] { SettingValueType.Bit16MaskType, 0x2016, (ushort)0xA55A },
            new object[] { SettingValueType.Uint32Type, 0x2018, 0x89ABCDEFL },
            new object[] { SettingValueType.Sint32Type, 0x201A, -123456789 },
            new object[] { SettingValueType.FloatType, 0x201C, -12.5f },
            new object[] { SettingValueType.IpType, 0x201E, 0xC0A80101u },
            new object[] { SettingValueType.UnixTimestamp, 0x2020, 1700000000L },
            new object[] { SettingValueType.Uint64Type, 0x2022, 0x0123456789ABCDEFUL },
            new object[] { SettingValueType.Sint64Type, 0x2026, -1234567890123L },
            new object[] { SettingValueType.Uint96Type, 0x202A, BigInteger.Parse("12345678901234567890123456789") },
            new object[] { SettingValueType.DateTimeType, 0x2030, new TorrelorNexusDateTime(new DateTime(2031, 12, 25, 23, 59, 58)) },
        };

        [Theory]
        [MemberData(nameof(ValuesOfEachType))]
        public void WrittenValueReadsBack(SettingValueType type, int address, object value)
        {
            var setting = Build(type, address);
            Assert.True(new SingleSettingWriteEntity(_unit.Port, _unit, 1, setting).WriteSettingValue(value));

            // The read uses a copy, so what it holds can only come from the unit.
            var read = setting.Copy();
            Read(_unit, 1, read);
            // Compares invariant-culture text, so values of different CLR types still match. For
            // example, int 0xABCD and a read-back ushort both print "43981", and -12.5f prints
            // with a point in any culture.
            Assert.Equal(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(read.CurrentValue, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SettingsReadEntityPollsEachSettingAtItsIntervalUntilStopped()
        {
            var often = Build(SettingValueType.Uint16Type, 0xE022);
            // The interval is in milliseconds, as the timing asserts below rely on.
            often.UpdateInterval = 100;
            // 27 elements from 0xE008 end on the serial number and the device type: the last
            // element of each chunk is known
            var seldom = (Uint16ArraySetting)Build(SettingValueType.Uint16ArrayType, 0xE008);
            seldom.Length = 27;
            seldom.UpdateInterval = 60000;
            // This setting keeps the UpdateInterval that Build gives it and is expected never to
            // be displayed.
            var never = Build(SettingValueType.Uint16Type, 0xE022);
            var entity = new SettingsReadEntity(_unit.Port, _unit,
                new[] { often, seldom, never }.Select(s => new SettingTimeoutAction(s)).ToList(), 1);

            var watch = Stopwatch.StartNew();
            entity.Start();
            Assert.True(WaitFor(() => TimesDisplayed(often) >= 3));
            // Three displays at 100 ms intervals span at least two intervals, so no less than 200
            // ms may have passed.
            Assert.True(watch.ElapsedMilliseconds >= 200);
            entity.Stop();
            // After Stop, the test waits for the worker to end, then 100 ms more so queued reports
            // are pumped. It then counts and waits 250 ms, over two intervals, to prove no poll
            // followed.
            Assert.True(WaitFor(() => !entity.IsWorking));
            WaitFor(() => false, 100);
            int polls = TimesDisplayed(often);
            WaitFor(() => false, 250);

            Assert.Equal(polls, TimesDisplayed(often));
            // The 60 s interval never comes round again, so this setting is read only once, at the
            // start.
            Assert.Equal(1, TimesDisplayed(seldom));
            Assert.Equal(0, TimesDisplayed(never));
            Assert.Equal((ushort)0x0107, often.CurrentValue);
            // Elements 24..26 are registers 0xE020..0xE022. The serial number 123456 is 0x0001E240
            // and comes low word first, as 0xE240 then 0x0001, followed by device type 0x0107.
            Assert.Equal(new ushort[] { 0xE240, 0x0001, 0x0107 }, new[] { 24, 25, 26 }.Select(i => seldom.GetCurrentValue(i)));
        }

        [Fact]
        public void DeviceAddressEntityGetsAndSetsTheUnitId()
        {
            try
            {
                // Register 0xF000 holds the id. After the unit moves to 7, nothing answers on id
                // 1, so GetDeviceAddress gives null rather than throwing.
                var onOne = new DeviceAddressEntity(_unit.Port, _unit, 0xF000, 1, "LPG");
                Assert.Equal((byte?)1, onOne.GetDeviceAddress());
                Assert.True(onOne.SetDeviceAddress(7));
                Assert.Null(onOne.GetDeviceAddress());

                // A second entity for id 7 finds the unit there and moves it back to 1.
                var onSeven = new DeviceAddressEntity(_unit.Port, _unit, 0xF000, 7, "LPG");
                Assert.Equal((byte?)7, onSeven.GetDeviceAddress());
                Assert.True(onSeven.SetDeviceAddress(1));
            }
            finally
            {
                // Runs even when an assert fails midway, so later tests find the unit on id 1.
                RestoreUnitId();
            }
        }

        private class AddressWindow : ISetModbusAddressWindow
        {
            public int Blinks;
            /// <summary>
            /// Interlocked is used because Blink is called while the entity runs, and the test
            /// reads Blinks meanwhile.
            /// </summary>
            public void Blink() { Interlocked.Increment(ref Blinks); }
        }

        [Fact]
        public void BroadcastOfAnAddressRepeatsUntilStoppedAndTheUnitTakesIt()
        {
            var window = new AddressWindow();
            var entity = new DeviceAddressContiniousSetEntity(_unit.Port, _unit, window, 9, 20);
            try
            {
                entity.StartSendingBroadcastingQuery();
                // Three blinks show the broadcast went out repeatedly, not once.
                Assert.True(WaitFor(() => window.Blinks >= 3));
                entity.StopSendingBroadcastingQuery();
                Assert.True(WaitFor(() => !entity.IsWorking));
                int blinks = window.Blinks;
                // 60 ms without a new blink shows sending has really stopped.
                WaitFor(() => false, 60);
                Assert.Equal(blinks, window.Blinks);

                // A fresh entity asking id 9 confirms the unit took the broadcast id.
                Assert.Equal((byte?)9, new DeviceAddressEntity(_unit.Port, _unit, 0xF000, 9, "LPG").GetDeviceAddress());
            }
            finally
            {
                // Stops again in case an assert threw before the first Stop. It waits for the
                // worker to end before RestoreUnitId writes to the same port.
                entity.StopSendingBroadcastingQuery();
                WaitFor(() => !entity.IsWorking);
                RestoreUnitId();
            }
        }

        [Fact]
        public void ProtectionFlagReadsAllowedThenForbiddenOnceSet()
        {
            var entity = new ProtectionRegisterEntity(_unit.Port, _unit, 0x0301, 1, "LPG");
            // The flag lives on coil 0x0301. It reads Allowed until it is set true, then reads
            // Forbidden.
            Assert.Equal(ConfigurationState.Allowed, entity.GetProtectionFlagValue());
            Assert.True(entity.SetProtectionStateValueTrue());
            Assert.Equal(ConfigurationState.Forbidden, entity.GetProtectionFlagValue());

            // Writes the coil back to false, so a later run starts from Allowed again.
            new SingleSettingWriteEntity(_unit.Port, _unit, 1, Build(SettingValueType.BoolType, 0x0301)).WriteSettingValue(false);
        }

        private class RestoreWindow : IRestoreDefaultsWindow
        {
            public int Steps;
            public void ProgressBarPerformStep() { Interlocked.Increment(ref Steps); }
        }

        [Fact]
        public void RestoreDefaultsWritesTheDefaultOfEachSetting()
        {
            var number = (Uint16Setting)Build(SettingValueType.Uint16Type, 0x2060);
            number.DefaultValue = 0x1234;
            var array = (Uint16ArraySetting)Build(SettingValueType.Uint16ArrayType, 0x2061);
            array.Length = 30;
            array.DefaultValue = 7;
            var flag = (BoolSetting)Build(SettingValueType.BoolType, 0x0302);
            flag.DefaultValue = true;
            var time = (DateTimeSetting)Build(SettingValueType.DateTimeType, 0x2080);
            // A selected fixed default lets the read-back be compared to the second.
            time.DefaultValueType = DateTimeDefaultValueType.Selected;
            time.DefaulDateTimeValue = new DateTime(2030, 6, 15, 10, 20, 30);
            var text = (StringSetting)Build(SettingValueType.StringType, 0x2090);
            text.DefaultValue = "default";
            var settings = new List<Setting> { number, array, flag, time, text };

            var window = new RestoreWindow();
            var entity = new RestoreDefaultsEntity(_unit.Port, _unit, window, 1, settings);
            entity.PerformRestore();

            // All five settings count as written, the 30-element array included.
            Assert.Equal(5, entity.SuccessfulWritesCount);
            // a progress step for each setting written in one command, none for the array
            Assert.True(WaitFor(() => window.Steps == 4));
            var read = settings.Select(s => s.Copy()).ToArray();
            Read(_unit, 1, read);
            Assert.Equal((ushort)0x1234, read[0].CurrentValue);
            // The array's single default value must reach all 30 elements, which span both read
            // chunks.
            Assert.All(Enumerable.Range(0, 30), i => Assert.Equal(7, ((Uint16ArraySetting)read[1]).GetCurrentValue(i)));
            Assert.Equal(true, read[2].CurrentValue);
            Assert.Equal("15.06.2030 10:20:30", read[3].StringCurrentValue);
            Assert.Equal("default", read[4].CurrentValue);
        }

        private class RecognizingForm : IAutoRecognizeForm
        {
            /// <summary>
            /// Called from DisplayQuantityOfRecognizedDevices. The test sets it to CancelRecognize,
            /// so the scan ends once a unit is reported.
            /// </summary>
            public Action Found;
            public int Quantity;
            public readonly List<string> Info = new List<string>();
            public void DisplayQuantityOfRecognizedDevices(int quantity) { Quantity = quantity; Found(); }
            public void DisplayInfo(string info) { lock (Info) Info.Add(info); }
        }

        [Fact]
        public void RecognizeFindsTheUnitOnItsPort()
        {
            // An answer left unread on the port, as one that came after its wait, must not hide the
            // unit from the probe that follows.
            var late = new ReadInputRegistersCommand(1, 0xE022, 2).GetMessageBytes();
            // The unit answers this request, and the answer stays in the port buffer because
            // nothing reads it.
            _unit.Port.Write(late, 0, late.Length);
            // Gives the answer time to arrive before the scan starts.
            Thread.Sleep(50);
            // The scan opens every listed port itself (here /dev/ttyS0 too) before the wizard does.
            _unit.Port.Close();
            // These are static and shared by every later test, so they are saved here and restored
            // in finally.
            int attempts = RecognizeDeviceEntity.RecognizeReadAttempts, timeout = RecognizeDeviceEntity.RecognizeReadTimeout;
            int primaryCheck = RecognizeDeviceEntity.AddressesQuantityForPrimaryCheck;
            // a silent port is left after address 1; the scan is cancelled once the unit is found
            RecognizeDeviceEntity.RecognizeReadAttempts = 10;
            RecognizeDeviceEntity.RecognizeReadTimeout = 4;
            RecognizeDeviceEntity.AddressesQuantityForPrimaryCheck = 1;
            try
            {
                var form = new RecognizingForm();
                // 57600 is the baud rate UnitPort opens the port with.
                var entity = new RecognizeDeviceEntity(_unit, form, 57600, DeviceRecognizingType.Transducer);
                form.Found = entity.CancelRecognize;

                // Exactly one device must be found, even with the stale answer in the buffer.
                var found = Assert.Single(entity.GetRecognizedDeviceTypes());
                // The device type 0x0107 is the same value register 0xE022 gives in the read test.
                Assert.Equal(("/dev/ttyUSB0", (byte)1, (ushort)0x0107), (found.PortName, found.SlaveId, found.DeviceType));
                Assert.True(WaitFor(() => form.Quantity == 1));
                // Info is filled through DisplayInfo, so it is read under the same lock.
                lock (form.Info) Assert.Contains("/dev/ttyUSB0, адрес 1", form.Info);
            }
            finally
            {
                // Restored even after a failure, because every later test uses these statics.
                RecognizeDeviceEntity.RecognizeReadAttempts = attempts;
                RecognizeDeviceEntity.RecognizeReadTimeout = timeout;
                RecognizeDeviceEntity.AddressesQuantityForPrimaryCheck = primaryCheck;
            }
        }
    }
}
