using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 3. The reply has the same layout as for input registers: three header bytes, two
    /// bytes per register, then the CRC.
    /// </summary>
    public class ReadHoldingRegistersCommand : ModbusRtuReadCommand
    {
        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public ReadHoldingRegistersCommand() : base()
        {
            _type = ModbusCommandType.ReadHoldingRegisters;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        /// <param name="quantityOfRegisters">Кол-во регистров для чтения</param>
        public ReadHoldingRegistersCommand(byte slaveId, ushort startingAddress, ushort quantityOfRegisters)
            : base(slaveId, startingAddress, quantityOfRegisters)
        {
            _type = ModbusCommandType.ReadHoldingRegisters;
        }

        /*
         * Свойства
         */ 

        /// <summary>
        /// Кол-во регистров для чтения
        /// </summary>
        public ushort QuantityOfRegisters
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

            // Address and quantity go high byte first. Address 0x0100 with 3 registers gives 01 00
            // 00 03.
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
            // The length must match exactly, so a reply for a different quantity is rejected
            // before any value is read.
            return answer != null && answer.Length == BytesAmountInAnswer && answer[0] == SlaveId && answer[1] == FunctionCode && CheckCrc(answer.ToList());
        }

        /// <summary>
        /// Количество байтов, которые должны быть в ответе на запрос
        /// </summary>
        public override int BytesAmountInAnswer
        {
            // Ten registers give 3 + 20 + 2 = 25 bytes.
            get { return 3 + 2 * QuantityOfRegisters + 2; }
        }

        public override object GetValue(byte[] answer, int index)
        {
            try
            {
                // An index at or beyond Quantity returns null. A negative index or a short reply
                // throws inside the try and also returns null.
                if (index < QuantityOfRegisters)
                {
                    // Register data starts after the three header bytes, so index 1 starts at byte
                    // 5. Registers arrive high byte first: bytes 12 34 give 0x1234.
                    int leftByte = 3 + index * 2;
                    return (ushort)((answer[leftByte] << 8) | answer[leftByte + 1]);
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
