/*
 * Checks that a slave id with nothing behind it, a write value that does not fit an array setting,
 * and a corrupted answer each end in a failed result, with the setting left unchanged rather than
 * an exception. Build, Read and WaitFor are shared with ExchangeEntitiesTests through the static
 * using. Each test gets its own UnitPort, closed in Dispose.
 */
using System;
using ConfiguratorXmlData;
using Xunit;
using static SettingsValuesExchange.Tests.ExchangeEntitiesTests;

namespace SettingsValuesExchange.Tests
{
    /// <summary>
    /// What the entities make of a unit that does not answer, and of an answer that came corrupted.
    /// </summary>
    public class ReadWriteRulesTests : IDisposable
    {
        private readonly UnitPort _unit = new UnitPort();

        public void Dispose()
        {
            _unit.Dispose();
        }

        [Fact]
        public void UnitIdThatNothingAnswersGivesFailuresNotExceptions()
        {
            var number = Build(SettingValueType.Uint16Type, 0xE022);
            var array = (Uint16ArraySetting)Build(SettingValueType.Uint16ArrayType, 0x2040);
            array.Length = 30;
            // Id 99 gets no answer, so the reads run out of the attempts UnitPort sets and the
            // settings stay without a value.
            Read(_unit, 99, number, array);
            Assert.False(number.HasCurrentValue);
            // An array that read nothing shows this text as its string value.
            Assert.Equal("Нет значения", array.StringCurrentValue);

            var written = Build(SettingValueType.Uint16Type, 0x2070);
            Assert.False(new SingleSettingWriteEntity(_unit.Port, _unit, 99, written).WriteSettingValue(5));
            Assert.False(written.HasCurrentValue);
            // A full 30-element array write to id 99 gives false as well.
            Assert.False(new SingleSettingWriteEntity(_unit.Port, _unit, 99, array).WriteSettingValue(new ushort[30]));
            Assert.Equal(ConfigurationState.Unknown,
                new ProtectionRegisterEntity(_unit.Port, _unit, 0x0301, 99, "LPG").GetProtectionFlagValue());
        }

        [Fact]
        public void ArrayWriteOfAValueOfAnotherTypeFails()
        {
            var words = Build(SettingValueType.Uint16ArrayType, 0x2040);
            var bytes = Build(SettingValueType.Uint8ArrayType, 0x2080);
            // An int for a word array, and a ushort array for a byte array, are both refused with
            // false.
            Assert.False(new SingleSettingWriteEntity(_unit.Port, _unit, 1, words).WriteSettingValue(5));
            Assert.False(new SingleSettingWriteEntity(_unit.Port, _unit, 1, bytes).WriteSettingValue(new ushort[1]));
        }

        [Fact]
        public void AnswerWithAFlippedByteIsRefused()
        {
            var manager = new ReadCommandsManager();
            var serialNumber = Build(SettingValueType.Uint32Type, 0xE020);
            var command = manager.GetCommand(serialNumber, 1);
            var request = command.GetMessageBytes();
            _unit.Port.Write(request, 0, request.Length);
            // Waits until the whole answer is buffered, its length known from the command.
            Assert.True(WaitFor(() => _unit.Port.BytesToRead == command.BytesAmountInAnswer));
            var answer = new byte[command.BytesAmountInAnswer];
            _unit.Port.Read(answer, 0, answer.Length);

            // Byte 4 lies in the data part of the answer. Flipping one bit there must get the
            // frame refused, with the setting left without a value. Flipping it back restores the
            // frame, which then yields 123456.
            answer[4] ^= 0x01;
            Assert.False(manager.GetSettingValueFromDeviceAnswer(ref serialNumber, answer, command).IsSuccessful);
            Assert.False(serialNumber.HasCurrentValue);
            answer[4] ^= 0x01;
            Assert.True(manager.GetSettingValueFromDeviceAnswer(ref serialNumber, answer, command).IsSuccessful);
            Assert.Equal(123456u, serialNumber.CurrentValue);
        }
    }
}
