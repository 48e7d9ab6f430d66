using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text;

namespace ModbusRtuDriver
{
    public static class Extensions
    {
        /// <summary>
        /// Метод, возвращающий младший байт от ushort
        /// </summary>
        public static byte GetLoByte(this ushort val)
        {
            // 0x1234 gives 0x34.
            return (byte) (val & 0xFF);
        }

        /// <summary>
        /// Метод, устанавливающий новое значение у младшего байта над ushort
        /// </summary>
        public static ushort SetLoByte(this ushort val, byte loByte)
        {
            // Keeps the high byte and replaces the low one: 0x1234 with 0xAB gives 0x12AB.
            return (ushort)((val & 0xFF00) + (loByte & 0xFF));
        }

        /// <summary>
        /// Метод, возвращающий старший байт от ushort
        /// </summary>
        public static byte GetHiByte(this ushort val)
        {
            // 0x1234 gives 0x12.
            return (byte)(val >> 8);
        }

        /// <summary>
        /// Метод, устанавливающий новое значение у старшего байта над ushort
        /// </summary>
        public static ushort SetHiByte(this ushort val, byte hiByte)
        {
            // Keeps the low byte and puts the second argument in the high byte: 0x1234 with 0xAB
            // gives 0xAB34.
            return (ushort)((val & 0x00FF) + (hiByte << 8));
        }

        /// <summary>
        /// Метод, возвращающий строку байта в байтах, которую можно, например,
        /// объединить с последующими для формирования итоговой
        /// строки с разделителями
        /// </summary>
        /// <param name="val">Байт, который нужно преобразовать в строку байт.</param>
        public static string GetString(this byte val, EncodingType encoding)
        {
            if (encoding == EncodingType.Dec || encoding == EncodingType.Ascii)
            {
                // Dec and Ascii write the byte as one ASCII character, not as decimal digits.
                // Encoding.ASCII turns values above 127 into '?'.
                return Encoding.ASCII.GetString(new[] { val });
            }
            else
            {
                var valBeginStreamStr = val.ToString("X");
                // "X" does not pad, so a single digit gets a leading zero: 0x0A gives "0A".
                if (valBeginStreamStr.Length == 1) return "0" + valBeginStreamStr;
                else return valBeginStreamStr;
            }
        }

        /// <summary>
        /// Метод, возвращающий значение бита в байте
        /// </summary>
        /// <param name="b">Байт</param>
        /// <param name="bitNumber">Номер (с нуля), интересующего бита.</param>
        public static bool GetBit(this byte b, int bitNumber)
        {
            // Bit 0 is the least significant. Numbers 8 and above throw.
            if (bitNumber < 8)
            {
                return (b & (1 << bitNumber)) != 0;
            }
            else
            {
                throw new ArgumentOutOfRangeException("Номер бита в байте должен быть меньше 8.");
            }
        }

        /// <summary>
        /// Метод, возвращающий значение флага в регистре в соответствии с протоколом ModBus
        /// </summary>
        /// <param name="val">Значение флага</param>
        public static byte GetCoilHi(this bool val)
        {
            // Only the high byte of the coil value. The caller supplies 00 as the low byte.
            return val ? (byte)0xFF : (byte)(0x00);
        }

        /// <summary>
        /// Метод, возвращающий значения флагов в байтах в соответствии с протоколом ModBus,
        /// чтобы впоследствии быть записанными в качестве байтов тела команды записи нескольких флагов.
        /// </summary>
        /// <param name="lstBool">Список со значениями флагов</param>
        public static List<byte> GetBytesForModbusCommand(this List<bool> lstBool)
        {
            // Ten flags give 2 bytes, eight give 1.
            int bytesNeeded = (byte)((lstBool.Count + 7) / 8);  // по байту на каждые восемь флагов, последний неполный дополняется нулями

            var actualBoolArray = new bool[8 * bytesNeeded];
            int index = 0;
            for (int i = 0; i < bytesNeeded; i++)
            {
                // Filling from position 7 down puts each group's first flag at the end of its
                // 8-character slice, which becomes the least significant bit once parsed. Flags
                // true, false, false give "00000001".
                for (int j = 7; j >= 0; j--)
                {
                    // Positions past the last flag are padded with false.
                    actualBoolArray[8 * i + j] = index < lstBool.Count ? lstBool[index++] : false;
                }
            }

            // сконвертируем масссив булевых значений в строку битов
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < actualBoolArray.Length; i++)
            {
                stringBuilder.Append(actualBoolArray[i] ? "1" : "0");
            }
            var bitStr = stringBuilder.ToString();

            var bytes = new List<byte>();
            for (int i = 0; i < bytesNeeded; i++)
            {
                bytes.Add(bitStr.Substring(i * 8, 8).ConvertStringOf8BitsIntoByte());
            }

            return bytes;
        }

        /// <summary>
        /// Метод, возвращающий байт из битовой строки.
        /// </summary>
        /// <param name="stringOfBits">Битовая строка.</param>
        /// <returns>Байт</returns>
        public static byte ConvertStringOf8BitsIntoByte(this string stringOfBits)
        {
            if (stringOfBits.Length != 8) throw new Exception("Невозможно конвертировать битовую строку в байт.");
            // Parses base 2, with the first character as the most significant bit. Characters
            // other than 0 and 1 throw FormatException.
            return Convert.ToByte(stringOfBits, 2);
        }

        /// <summary>
        /// Метод, возвращающий список байтов в строку байтов по мере записи.
        /// </summary>
        /// <param name="bytes">Список байтов.</param>
        /// <param name="separator">Разделитель.</param>
        /// <returns>Строка байтов, записанных в соответствии с выбранным форматом.</returns>
        public static string ConvertBytesIntoString(this byte[] bytes, string separator = " ", EncodingType encoding = EncodingType.Hex)
        {
            var valBeginStreamStrSB = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // The separator goes only between bytes, never at either end. An empty array gives
                // an empty string.
                if (i != 0) valBeginStreamStrSB.Append(separator);
                valBeginStreamStrSB.Append(bytes[i].GetString(encoding));
            }
            return valBeginStreamStrSB.ToString();
        }

        /// <summary>
        /// Метод, возвращающий последний байт от signed-байта напрямую без битового преобразования
        /// </summary>
        public static byte GetLastByte(this sbyte valSbyte)
        {
            // For negative values "X2" gives the two-digit two's complement form: -1 becomes "FF",
            // which is 255; small values are padded: 5 becomes "05".
            string strHex = valSbyte.ToString("X2");
            string lastTwoBytes = strHex.Substring(strHex.Length - 2, 2);
            return Convert.ToByte(lastTwoBytes, 16);
        }

        /// <summary>
        /// Метод, возвращающий последний ushort-регистр от signed-короткого напрямую без битового преобразования
        /// </summary>
        public static ushort GetLastRegister(this short valShort)
        {
            // For negative values "X4" gives four hex digits: -2 becomes "FFFE", which is 65534;
            // small values are padded: 100 becomes "0064".
            string strHex = valShort.ToString("X4");
            string lastFourBytes = strHex.Substring(strHex.Length - 4, 4);
            return Convert.ToUInt16(lastFourBytes, 16);
        }

        /// <summary>
        /// Метод, возвращающий BigInteger из битовой строки, который соответствует этой битовой строке
        /// </summary>
        public static BigInteger ConvertBitStringIntoBigInteger(this string bitString)
        {
            var bigInteger = (BigInteger)0;
            // j is the bit weight counted from the right end, so "101" gives 5.
            for (int i = bitString.Length - 1, j = 0; i >= 0; i--, j++)
            {
                if (bitString[i] == '1')
                {
                    bigInteger += (BigInteger)Math.Pow(2, j);
                }
            }
            return bigInteger;
        }

        public static bool IsEven(this int value)
        {
            // Odd negative numbers leave a remainder of -1, which is still not 0: -3 gives false.
            return value % 2 == 0;
        }
    }
}
