using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver
{
    /// <summary>
    /// Base of every request. A frame is slave id, function code, the body built by the subclass,
    /// then the CRC with its low byte first.
    /// </summary>
    public abstract class ModbusRtuCommand
    {
        /*
         * Обязательные поля
         */

        /// <summary>
        /// Тип команды
        /// </summary>
        protected ModbusCommandType _type;

        /// <summary>
        /// Адрес устройства
        /// </summary>
        private byte _slaveId;
        public byte SlaveId
        {
            get { return _slaveId; }
            set { _slaveId = value; }
        }

        /// <summary>
        /// Адрес первого регистра, с которого считываются или записываются данные
        /// </summary>
        private ushort _startingAddress;
        public ushort StartingAddress
        {
            get { return _startingAddress; }
            set { _startingAddress = value; }
        }

        /*
         * Свойства
         */

        /// <summary>
        /// Тип команды
        /// </summary>
        public ModbusCommandType Type
        {
            get { return _type; }
        }        

        /// <summary>
        /// Function code.
        /// </summary>
        public byte FunctionCode
        {
            // The enum values are the Modbus function codes, so this cast gives the byte that goes
            // on the wire.
            get { return (byte)_type; }
        }

        /// <summary>
        /// Массив байтов всей команды, включая CRC
        /// </summary>
        public byte[] GetMessageBytes()
        {
            var commandAllBytes = new List<byte>();  // массив байтов всей команды

            commandAllBytes.Add(SlaveId);  // адрес устройства
            commandAllBytes.Add(FunctionCode);  // код функции

            // тело команды для конкретного типа запроса
            commandAllBytes.AddRange(BuildBodyMessageBytes());

            // контрольная сумма
            var crc = ModBusCRC.GetTableCrc(commandAllBytes.ToArray());
            // Modbus RTU sends the CRC low byte first. CheckResponseCrc reads replies in the same
            // order.
            commandAllBytes.Add(crc.GetLoByte());
            commandAllBytes.Add(crc.GetHiByte());

            return commandAllBytes.ToArray();
        }

        /// <summary>
        /// Массив байтов всей команды, включая CRC, записанный в строку
        /// </summary>
        public string GetMessageString(EncodingType encoding = EncodingType.Hex, string separator = " ")
        {
            return GetMessageBytes().ConvertBytesIntoString(separator, encoding);
        }

        /// <summary>
        /// Метод, возвращающий массив байтов, представляющих тело запроса конкретного
        /// типа без SlaveId, FunctionCode и CRC. Он уникальный для каждого типа команды, поэтому его тело должно быть описано
        /// в конкретном классе.
        /// </summary>
        /// <returns>Байты тела запроса.</returns>
        protected abstract List<byte> BuildBodyMessageBytes();

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public abstract bool ValidateAnswer(byte[] answer);

        /// <summary>
        /// Количество байтов, которые должны быть в ответе на запрос
        /// </summary>
        public abstract int BytesAmountInAnswer
        {
            get;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ModbusRtuCommand()
        {
            // ReadCoils is only a placeholder type. Every concrete constructor assigns its own
            // type after this runs.
            SlaveId = 0;
            StartingAddress = 0;
            _type = ModbusCommandType.ReadCoils;
        }

        /// <summary>
        /// Additional constructor.
        /// </summary>
        /// <param name="slaveId">Адрес SlaveId.</param>
        /// <param name="startingAddress">Стартовый регистр.</param>
        protected ModbusRtuCommand(byte slaveId, ushort startingAddress) : this()
        {
            SlaveId = slaveId;
            StartingAddress = startingAddress;
        }

        protected bool CheckCrc(List<byte> answer)
        {
            // Null or two bytes or fewer leaves nothing in front of the CRC, and CheckResponseCrc
            // would fail building its array, so such input is rejected.
            if (!(answer == null || answer.Count <= 2))
            {
                return ModBusCRC.CheckResponseCrc(answer.ToArray());
            }
            return false;
        }
    }
}
