/*
 * Exercises each Modbus RTU command class on fixed frames. It checks the request built by
 * GetMessageBytes, ValidateAnswer on a good reply and on the same reply with one bit flipped, and
 * GetValue reading single coils or registers from a reply. Write commands collect their values
 * through AddValue, which must come before GetMessageBytes. Every frame is laid out as slave
 * address, function code and payload, followed by two CRC bytes.
 */
using System.Collections.Generic;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;
using Xunit;

namespace ModbusRtuDriver.Tests
{
    /// <summary>
    /// Each command type: its request frame (CRC bytes worked out independently), a correct answer
    /// accepted, the same answer with one bit flipped refused, and the value a read carries.
    /// </summary>
    public class CommandTypesTests
    {
        /// <summary>
        /// Works on a clone so the good answer stays usable; XOR with 1 flips only the lowest bit
        /// of the chosen byte.
        /// </summary>
        private static byte[] Corrupt(byte[] frame, int index)
        {
            var copy = (byte[])frame.Clone();
            copy[index] ^= 0x01;
            return copy;
        }

        [Fact]
        public void ReadCoils()
        {
            var command = new ReadCoilsCommand(1, 0x0013, 10);
            // The start address 0x0013 and the quantity 10 each take two bytes, high byte first.
            Assert.Equal(new byte[] { 0x01, 0x01, 0x00, 0x13, 0x00, 0x0A, 0x4D, 0xC8 }, command.GetMessageBytes());
            var answer = new byte[] { 0x01, 0x01, 0x02, 0x05, 0x02, 0x3B, 0x6D };
            Assert.True(command.ValidateAnswer(answer));
            Assert.False(command.ValidateAnswer(Corrupt(answer, 3)));
            // Ten coils arrive in two data bytes. 0x05 is 101, so coils 0 and 2 are on and coil 1
            // is off. Coil 9 is bit 1 of 0x02, so it is on. Index 10 lies past the quantity
            // requested and gives null.
            Assert.Equal(new object[] { true, false, true, true, null },
                new[] { command.GetValue(answer, 0), command.GetValue(answer, 1), command.GetValue(answer, 2), command.GetValue(answer, 9), command.GetValue(answer, 10) });
        }

        [Fact]
        public void ReadDiscreteInputs()
        {
            var command = new ReadDiscreteInputsCommand(1, 0x0020, 3);
            Assert.Equal(new byte[] { 0x01, 0x02, 0x00, 0x20, 0x00, 0x03, 0x39, 0xC1 }, command.GetMessageBytes());
            var answer = new byte[] { 0x01, 0x02, 0x01, 0x06, 0x21, 0x8A };
            Assert.True(command.ValidateAnswer(answer));
            Assert.False(command.ValidateAnswer(Corrupt(answer, 4)));
            // 0x06 is 110, so input 0 is off and input 2 is on.
            Assert.Equal(false, command.GetValue(answer, 0));
            Assert.Equal(true, command.GetValue(answer, 2));
        }

        [Fact]
        public void ReadHoldingRegisters()
        {
            var command = new ReadHoldingRegistersCommand(1, 0x0100, 2);
            Assert.Equal(new byte[] { 0x01, 0x03, 0x01, 0x00, 0x00, 0x02, 0xC5, 0xF7 }, command.GetMessageBytes());
            // The byte count 4 covers two registers of two bytes each.
            var answer = new byte[] { 0x01, 0x03, 0x04, 0x12, 0x34, 0xAB, 0xCD, 0x00, 0x20 };
            Assert.True(command.ValidateAnswer(answer));
            Assert.False(command.ValidateAnswer(Corrupt(answer, 5)));
            // Registers arrive high byte first.
            Assert.Equal((ushort)0x1234, command.GetValue(answer, 0));
            Assert.Equal((ushort)0xABCD, command.GetValue(answer, 1));
        }

        [Fact]
        public void ReadInputRegisters()
        {
            var command = new ReadInputRegistersCommand(1, 0xE022, 1);
            Assert.Equal(new byte[] { 0x01, 0x04, 0xE0, 0x22, 0x00, 0x01, 0xA6, 0x00 }, command.GetMessageBytes());
            var answer = new byte[] { 0x01, 0x04, 0x02, 0x01, 0x07, 0xF9, 0x62 };
            Assert.True(command.ValidateAnswer(answer));
            Assert.False(command.ValidateAnswer(Corrupt(answer, 6)));
            // An answer of another length (here cut short) is refused before any value is read.
            Assert.False(command.ValidateAnswer(new byte[] { 0x01, 0x04, 0x02, 0x01, 0x07, 0xF9 }));
            Assert.Equal((ushort)0x0107, command.GetValue(answer, 0));
            // Index 1 lies past the single register requested, so the result is null.
            Assert.Null(command.GetValue(answer, 1));
        }

        [Fact]
        public void WriteSingleCoil()
        {
            var command = new WriteSingleCoilCommand(1, 0x0010);
            // true is encoded as FF 00 in the value field. A correct answer echoes the request, so
            // the request frame also serves as the answer.
            command.AddValue(true);
            var frame = new byte[] { 0x01, 0x05, 0x00, 0x10, 0xFF, 0x00, 0x8D, 0xFF };
            Assert.Equal(frame, command.GetMessageBytes());
            Assert.True(command.ValidateAnswer(frame));
            Assert.False(command.ValidateAnswer(Corrupt(frame, 4)));
        }

        [Fact]
        public void WriteSingleRegister()
        {
            var command = new WriteSingleRegisterCommand(1, 0xF000);
            // 17 is 0x0011, sent as 00 11.
            command.AddValue(17);
            var frame = new byte[] { 0x01, 0x06, 0xF0, 0x00, 0x00, 0x11, 0x7A, 0xC6 };
            Assert.Equal(frame, command.GetMessageBytes());
            Assert.True(command.ValidateAnswer(frame));
            Assert.False(command.ValidateAnswer(Corrupt(frame, 5)));
        }

        [Fact]
        public void WriteMultipleCoils()
        {
            var command = new WriteMultipleCoilCommand(1, 0x0020);
            command.AddValue(true);
            command.AddValue(false);
            command.AddValue(true);
            // The quantity of coils takes two bytes, then the byte count and the packed coils.
            Assert.Equal(new byte[] { 0x01, 0x0F, 0x00, 0x20, 0x00, 0x03, 0x01, 0x05, 0xCE, 0x93 }, command.GetMessageBytes());
            // The reply echoes address, function, start and quantity, without the coil data, under
            // its own CRC.
            var answer = new byte[] { 0x01, 0x0F, 0x00, 0x20, 0x00, 0x03, 0x14, 0x00 };
            Assert.True(command.ValidateAnswer(answer));
            Assert.False(command.ValidateAnswer(Corrupt(answer, 7)));

            // Eight coils fill one byte exactly: the byte count is 1.
            command = new WriteMultipleCoilCommand(1, 0x0020);
            for (int i = 0; i < 8; i++) command.AddValue(true);
            // Eight true coils pack into 0xFF.
            Assert.Equal(new byte[] { 0x01, 0x0F, 0x00, 0x20, 0x00, 0x08, 0x01, 0xFF, 0x3F, 0x12 }, command.GetMessageBytes());
        }

        [Fact]
        public void WriteMultipleRegisters()
        {
            var command = new WriteMultipleRegistersCommand(1, 0x1000);
            command.AddValue(0x1234);
            command.AddValue((byte)5);
            // The byte 5 is widened into the register 00 05, which makes a quantity of 2 and a
            // byte count of 4.
            Assert.Equal(new byte[] { 0x01, 0x10, 0x10, 0x00, 0x00, 0x02, 0x04, 0x12, 0x34, 0x00, 0x05, 0xBA, 0xDA }, command.GetMessageBytes());
            var answer = new byte[] { 0x01, 0x10, 0x10, 0x00, 0x00, 0x02, 0x45, 0x08 };
            Assert.True(command.ValidateAnswer(answer));
            // Flipping byte 0 changes the slave address, and the reply is refused.
            Assert.False(command.ValidateAnswer(Corrupt(answer, 0)));
        }

        [Fact]
        public void WriteCommandWithoutValueIsNotBuilt()
        {
            Assert.ThrowsAny<System.Exception>(() => new WriteMultipleRegistersCommand(1, 0).GetMessageBytes());
            // -1 is refused when it is added, before any frame is built.
            Assert.ThrowsAny<System.Exception>(() => new WriteSingleRegisterCommand(1, 0).AddValue(-1));
        }
    }
}
