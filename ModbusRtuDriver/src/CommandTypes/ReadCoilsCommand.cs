using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 1. The reply packs coils eight per byte after a three-byte header, followed by the
    /// CRC.
    /// </summary>
    public class ReadCoilsCommand : ModbusRtuReadCommand
    {
        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public ReadCoilsCommand() : base()
        {
            _type = ModbusCommandType.ReadCoils;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        /// <param name="quantityOfCoils">Кол-во флагов</param>
        public ReadCoilsCommand(byte slaveId, ushort startingAddress, ushort quantityOfCoils) : base(slaveId, startingAddress, quantityOfCoils)
        {
            _type = ModbusCommandType.ReadCoils;
        }

        /*
         * Свойства
         */ 

        /// <summary>
        /// Кол-во флагов для чтения
        /// </summary>
        public ushort QuantityOfCoils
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

            // Address and quantity go high byte first. Address 0x0013 with 20 coils gives 00 13 00
            // 14.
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
            // The length must match exactly, so a reply for a different coil count is rejected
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
                // Twenty coils need 3 data bytes, giving 3 + 3 + 2 = 8. Sixteen coils need exactly
                // 2, giving 7.
                return QuantityOfCoils % 8 == 0
                           ? 3 + QuantityOfCoils / 8 + 2
                           : 3 + QuantityOfCoils / 8 + 1 + 2;
            }
        }

        public override object GetValue(byte[] answer, int index)
        {
            try
            {
                // An index past the count returns null. A negative index or a short reply throws
                // inside the try and also returns null.
                if (index < QuantityOfCoils)
                {   
                    // выискиваем бит и байт, где он таится
                    int byteInAnswer = index / 8;  // номер байта, в котором хранится первый интересующий бит (с нуля)
                    // Equal to index % 8. Index 9 sits in data byte 1, bit 1, with bit 0 as the
                    // least significant.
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
