using System;
using System.Windows.Forms;

namespace ModbusRtuDriver
{
    /// <summary>
    /// CRC-16 as used by Modbus RTU: reflected polynomial 0xA001 and start value 0xFFFF, computed
    /// either from a table or bit by bit.
    /// </summary>
    public static class ModBusCRC
    {
        /// <summary>
        /// Коэффициент для таблицы CRC.
        /// </summary>
        private static UInt16 _polynom = 0xA001;  // в десятичном 40961.

        public static UInt16 Polynom
        {
            get { return _polynom; }
            set
            {
                // выставлем флаг isCRCTableInitialized в false, чтобы данные в таблице пересчитались при
                // следующем вызове метода GetTableCrc
                isCRCTableInitialized = false;
                _polynom = value;
            }
        }

        /// <summary>
        /// Кэширующая таблица подсчета значения CRC.
        /// </summary>
        private static UInt16[] CRCTable;

        /// <summary>
        /// Флаг, определяющий, нужно ли пересчитывать таблицу при подсчете CRC или она уже была
        /// рассчитана и ее можно использовать (в методе GetTableCrc данное поле проверяется при каждом
        /// вызове метода и, если надо, то пересчитывает таблицу заново).
        /// </summary>
        private static bool isCRCTableInitialized;

        /// <summary>
        ///  Начальное значение регистра
        /// </summary>
        private static UInt16 _initialValue = 0xFFFF;

        public static UInt16 InitialValue
        {
            get { return _initialValue; }
            // Changing this needs no table rebuild. GetTableCrc and GetCrc apply it at the start
            // of every call.
            set { _initialValue = value; }
        }

        static ModBusCRC()
        {
            isCRCTableInitialized = false;
        }

        /// <summary>
        /// Метод, инициализирующий таблицу для подсчета значения CRC
        /// </summary>
        private static void CRCTableInicialize()
        {
            // Each entry is the CRC contribution of one byte value, taken through eight
            // shift-and-XOR steps with the polynomial.
            CRCTable = new UInt16[256];

            UInt16 value;
            UInt16 tmp;
            for (UInt16 i = 0; i < 256; ++i)
            {
                value = 0;
                tmp = i;

                for (byte j = 0; j < 8; ++j)
                {
                    // value starts at zero for every entry, so this follows the low bit of the
                    // byte being processed.
                    if (((value ^ tmp) & 0x0001) == 1)
                    {
                        value = (UInt16)((value >> 1) ^ _polynom);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    tmp >>= 1;
                }
                CRCTable[i] = value;
            }
            
            isCRCTableInitialized = true;
        }

        /// <summary>
        /// Рассчитать CRC по таблице.
        /// </summary>
        /// <param name="message">Сообщение, по которому подсчитать</param>
        public static ushort GetTableCrc(byte[] message)
        {
            // The table is built on first use and again after the polynomial changes.
            if (!isCRCTableInitialized)
            {
                CRCTableInicialize();
                isCRCTableInitialized = true;
            }

            // An empty message returns this start value unchanged.
            UInt16 crc = InitialValue;

            for (var i = 0; i < message.Length; ++i)
            {
                // The low byte of the running CRC XOR the message byte selects the entry, while
                // the old high byte shifts down into the low byte.
                byte index = (byte)(message[i] ^ crc);
                crc >>= 8;
                crc ^= CRCTable[index];
            }
            return crc;
        }

        /// <summary>
        /// Рассчитать CRC напролом.
        /// </summary>
        /// <param name="message">Сообщение, по которому подсчитать</param>
        public static ushort GetCrc(byte[] message)
        {
            UInt16 crc = InitialValue;
            for (int i=0; i<message.Length; i++)
            {
                // Bit-by-bit form. With the same polynomial and start value it gives the same
                // result as GetTableCrc.
                crc ^= message[i];
                for (int j = 0; j < 8; ++j)
                {
                    crc = (crc & 1) != 0 ? (UInt16)((crc >> 1) ^ _polynom) : (UInt16)(crc >> 1);
                } 
            }
            return crc;
        }

        /// <summary>
        /// Рассчитать CRC по другому по таблице.
        /// </summary>
        /// <param name="message">Сообщение, по которому подсчитать</param>
        public static ushort GetTableCrc2(byte[] message)
        {
            if (!isCRCTableInitialized)
            {
                CRCTableInicialize();
                isCRCTableInitialized = true;
            }

            // Starts both halves at 0xFF and ignores InitialValue.
            byte crch = 0xff, crcl = 0xff;
            byte index;

            for (int i = 0; i < message.Length; i++)
            {
                index = (byte)(crcl ^ message[i]);
                crcl = (byte)(crch ^ (byte)CRCTable[index]);
                crch = (byte)(CRCTable[index] >> 8);
            }

            // BitConverter reads the first byte as the low one.
            var res = new byte[] { crcl, crch };

            return BitConverter.ToUInt16(res, 0);
        }

        /// <summary>
        /// Тестовая функция
        /// </summary>
        public static void test_GetTableCrc(byte[] message)
        {
            if (!isCRCTableInitialized)
            {
                CRCTableInicialize();
                isCRCTableInitialized = true;
            }

            UInt16 crc = InitialValue;

            for (var i = 0; i < message.Length; ++i)
            {
                byte index = (byte)(message[i] ^ crc);
                crc >>= 8;
                crc ^= CRCTable[index];
            }

            // MessageBox.Show is modal, so the calling thread waits until the dialog closes.
            // Nothing is returned.
            MessageBox.Show("0x" + crc.ToString("X"));
        }

        /// <summary>
        /// Проверка CRC в ответе
        /// </summary>
        public static bool CheckResponseCrc(byte[] response)
        {
            // Needs at least two bytes. CheckCrc passes only replies longer than two bytes.
            byte[] message = new byte[response.Length - 2];
            for (int i=0; i<response.Length-2;i++)
            {
                message[i] = response[i];
            }
            // The last two bytes are the CRC, low byte first, matching how GetMessageBytes appends
            // it.
            UInt16 crc = (UInt16)(response[response.Length - 2] | (response[response.Length - 1] << 8));

            if (GetTableCrc(message) == crc) return true;
            else return false;
        }
    }
}
