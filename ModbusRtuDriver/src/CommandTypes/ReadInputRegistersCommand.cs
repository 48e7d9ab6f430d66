using System;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 4. The reply is slave id, function code, byte count, two bytes per register, then
    /// the CRC.
    /// </summary>
    public class ReadInputRegistersCommand : ModbusRtuReadCommand
    {
        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public ReadInputRegistersCommand() : base()
        {
            _type = ModbusCommandType.ReadInputRegisters;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        /// <param name="quantityOfRegisters">Кол-во входных регистров</param>
        public ReadInputRegistersCommand(byte slaveId, ushort startingAddress, ushort quantityOfRegisters) : base(slaveId, startingAddress, quantityOfRegisters)
        {
            _type = ModbusCommandType.ReadInputRegisters;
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

        

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public override bool ValidateAnswer(byte[] answer)
        {
            return answer != null && answer.Length == BytesAmountInAnswer && answer[0] == SlaveId && answer[1] == FunctionCode && CheckCrc(answer.ToList());
        }

        /// <summary>
        /// Количество байтов, которые должны быть в ответе на запрос
        /// </summary>
        public override int BytesAmountInAnswer
        {
            // Three registers give 3 + 6 + 2 = 11 bytes.
            get { return 3 + 2 * QuantityOfRegisters + 2; }
        }

        public override object GetValue(byte[] answer, int index)
        {
            try
            {
                // An index past Quantity returns null. A negative index or a short reply throws
                // inside the try and also returns null.
                if (index < QuantityOfRegisters)
                {
                    // выбираем два байта из ответа
                    int leftByte = 3 + index * 2;
                    int rightByte = leftByte + 1;
                    byte[] twoBytesFromAnswer;
                    // Registers arrive high byte first, while BitConverter uses host order, so the
                    // pair is swapped on little-endian hosts. Bytes 12 34 give 0x1234 on either
                    // kind of host.
                    if (BitConverter.IsLittleEndian)
                    {
                        twoBytesFromAnswer = new[] { answer[rightByte], answer[leftByte] };
                    }
                    else
                    {
                        twoBytesFromAnswer = new[] { answer[leftByte], answer[rightByte] };
                    }

                    // формируем ushort из двух байтов
                    return BitConverter.ToUInt16(twoBytesFromAnswer, 0);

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
