/*
 * Checks the low-level helpers the command classes rest on: the Modbus CRC in its table and
 * computed forms, byte and bit access on registers and signed values, and packing flag lists into
 * coil bytes. It also covers bit-string parsing and byte arrays rendered as text. A response
 * passes the CRC check only when its last two bytes hold the CRC of the rest, low byte first; the
 * same bytes swapped fail.
 */
using System.Collections.Generic;
using System.Numerics;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;
using Xunit;

namespace ModbusRtuDriver.Tests
{
    /// <summary>
    /// The CRC and the byte/bit helpers the command types rest on.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void CrcOfKnownFrameAndResponseCheck()
        {
            var frame = new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01 };
            ushort crc = ModBusCRC.GetTableCrc(frame);
            Assert.Equal(new byte[] { 0x84, 0x0A }, new[] { crc.GetLoByte(), crc.GetHiByte() });
            // The table-driven and computed CRC forms must agree.
            Assert.Equal(crc, ModBusCRC.GetCrc(frame));
            Assert.True(ModBusCRC.CheckResponseCrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }));
            Assert.False(ModBusCRC.CheckResponseCrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x0A, 0x84 }));
        }

        [Fact]
        public void BytesOfRegister()
        {
            Assert.Equal(0x34, ((ushort)0x1234).GetLoByte());
            Assert.Equal(0x12, ((ushort)0x1234).GetHiByte());
            // SetLoByte and SetHiByte return a new value with one byte replaced; the receiver is a
            // value, so it stays unchanged.
            Assert.Equal(0x12AB, ((ushort)0x1234).SetLoByte(0xAB));
            Assert.Equal(0xAB34, ((ushort)0x1234).SetHiByte(0xAB));
        }

        [Theory]
        [InlineData((sbyte)5, 0x05)]
        [InlineData((sbyte)-1, 0xFF)]
        [InlineData((sbyte)-128, 0x80)]
        public void LastByteOfSignedByte(sbyte value, byte expected)
        {
            // The byte keeps the two's-complement bits: -1 gives 0xFF, -128 gives 0x80.
            Assert.Equal(expected, value.GetLastByte());
        }

        [Theory]
        [InlineData((short)100, 0x0064)]
        [InlineData((short)-2, 0xFFFE)]
        public void LastRegisterOfSignedShort(short value, ushort expected)
        {
            Assert.Equal(expected, value.GetLastRegister());
        }

        [Fact]
        public void BitsAndCoils()
        {
            Assert.True(((byte)0x04).GetBit(2));
            Assert.False(((byte)0x04).GetBit(1));
            // Index 8 lies outside a byte and throws instead of returning false.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => ((byte)0).GetBit(8));
            Assert.Equal(0xFF, true.GetCoilHi());
            Assert.Equal(0x00, false.GetCoilHi());
            // Ten flags: the first flag of each byte is its least significant bit.
            var flags = new List<bool> { true, false, false, false, false, false, false, true, false, true };
            // Flags 0 and 7 set bits 0 and 7 of the first byte, giving 0x81. Flag 9 sets bit 1 of
            // the second byte, giving 0x02. The unused high bits stay zero.
            Assert.Equal(new List<byte> { 0x81, 0x02 }, flags.GetBytesForModbusCommand());
            Assert.Equal(0xA5, "10100101".ConvertStringOf8BitsIntoByte());
            // A string of other than eight characters throws, while ConvertBitStringIntoBigInteger
            // takes any length.
            Assert.ThrowsAny<System.Exception>(() => "101".ConvertStringOf8BitsIntoByte());
            Assert.Equal(new BigInteger(5), "101".ConvertBitStringIntoBigInteger());
            Assert.True(4.IsEven());
            Assert.False((-3).IsEven());
        }

        [Fact]
        public void BytesAsText()
        {
            var bytes = new byte[] { 0x41, 0x0A };
            // Defaults: hex with a space between bytes.
            Assert.Equal("41 0A", bytes.ConvertBytesIntoString());
            Assert.Equal("410A", bytes.ConvertBytesIntoString("", EncodingType.Hex));
            // With Ascii, 0x41 becomes "A" and 0x0A a newline, with the separator placed between
            // bytes only.
            Assert.Equal("A-\n", bytes.ConvertBytesIntoString("-", EncodingType.Ascii));
            Assert.Equal("A \n", bytes.ConvertBytesIntoString(" ", EncodingType.Dec));
            var command = new ReadInputRegistersCommand(1, 0xE022, 1);
            // GetMessageString defaults to hex with spaces. Its overload takes the encoding before
            // the separator, the reverse of ConvertBytesIntoString's argument order.
            Assert.Equal("01 04 E0 22 00 01 A6 00", command.GetMessageString());
            Assert.Equal("0104E0220001A600", command.GetMessageString(EncodingType.Hex, ""));
        }
    }
}
