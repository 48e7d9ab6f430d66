using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 2. The reply packs inputs eight per byte after a three-byte header, followed by the
    /// CRC.
    /// </summary>
    public class ReadDiscreteInputsCommand : ModbusRtuReadCommand
    {
        /*
         * Конструкторы
         */

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public ReadDiscreteInputsCommand() : base()
        {
            _type = ModbusCommandType.ReadDiscreteInputs;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        /// <param name="quantityOfInputs">Кол-во дискретных входов для чтения</param>
        public ReadDiscreteInputsCommand(byte slaveId, ushort startingAddress, ushort quantityOfInputs)
            : base(slaveId, startingAddress, quantityOfInputs)
        {
            _type = ModbusCommandType.ReadDiscreteInputs;
        }

        /*
         * Свойства
         */ 

        /// <summary>
        /// Кол-во дискретных входов для чтения
        /// </summary>
        public ushort QuantityOfInputs
        {
            get { return Quantity; }
            set { Quantity = value; }
        }
        

        /*
         * Перегрузки методов
         */

        protected override List<byte> BuildBodyMessageBytes()
        {
            var commandBody = new List<byte>();

            // Address and quantity go high byte first. Address 0x0000 with 10 inputs gives 00 00
            // 00 0A.
            commandBody.Add(StartingAddress.GetHiByte());  // левый байт адреса первого регистра
            commandBody.Add(StartingAddress.GetLoByte());  // правый байт адреса первого регистра
            commandBody.Add(Quantity.GetHiByte());  // количество регистров для чтения левого байта
            commandBody.Add(Quantity.GetLoByte());  // количество регистров для чтения правого байта

            return commandBody;
        }

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public override bool ValidateAnswer(byte[] answer)
        {
            // The length must match exactly, so a reply for a different input count is rejected
            // before any bit is read.
            return answer != null && answer.Length == BytesAmountInAnswer && answer[0] == SlaveId && answer[1] == FunctionCode && CheckCrc(answer.ToList());
        }

        /// <summary>
        /// Количество байтов, которые должны быть в ответе на запрос
        /// </summary>
        public override int BytesAmountInAnswer
        {
            get
            {
                // Rounds up to whole bytes. Ten inputs need 2 data bytes, so the reply is 7 bytes;
                // 16 inputs also need 2.
                int bytesAmount = QuantityOfInputs % 8 == 0 ? QuantityOfInputs / 8 : QuantityOfInputs / 8 + 1;
                return 3 + bytesAmount + 2;
            }
        }

        public override object GetValue(byte[] answer, int index)
        {
            try
            {
                // An index past the count returns null. A negative index or a short reply throws
                // inside the try and also returns null.
                if (index < QuantityOfInputs)
                {
                    // выискиваем бит и байт, где он таится
                    int byteInAnswer = index / 8;  // номер байта, в котором хранится первый интересующий бит (с нуля)
                    // Equal to index % 8. Index 10 sits in data byte 1, bit 2. Bit 0 is the least
                    // significant, so each byte holds its first input in the lowest bit.
                    int bitInBytes = index - 8 * byteInAnswer;  // номер бита в байте (с нуля)

                    // выискиваем байт в ответе, в котором хранится бит
                    byte actualByte = answer[3 + byteInAnswer];

                    // возвращаем интересующий бит
                    return actualByte.GetBit(bitInBytes);
                }
                else return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
