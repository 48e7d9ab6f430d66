using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 16. Values are sent in the order they were added, each as two bytes with the high
    /// byte first.
    /// </summary>
    public class WriteMultipleRegistersCommand : ModbusRtuWriteCommand
    {
        /*
         * Приватные поля
         */

        /// <summary>
        /// Список регистров для записи
        /// </summary>
        private List<ushort> _registerValues;

        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public WriteMultipleRegistersCommand() : base()
        {
            _type = ModbusCommandType.WriteMultipleRegisters;
            _registerValues = new List<ushort>();
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        public WriteMultipleRegistersCommand(byte slaveId, ushort startingAddress) : base(slaveId, startingAddress)
        {
            _type = ModbusCommandType.WriteMultipleRegisters;
            _registerValues = new List<ushort>();
        }

        
        /// <summary>
        /// Кол-во регистров для записи
        /// </summary>
        public ushort QuantityOfRegisters
        {
            get { return Quantity; }
        }

        /*
         * Перегрузки методов
         */

        protected override List<byte> BuildBodyMessageBytes()
        {
            // With no values the frame would carry no data, so building is refused.
            if (Quantity == 0) throw new Exception("Команда записи нескольких флагов не может быть построена, поскольку не было добавлено ни одного значения.");

            var commandBody = new List<byte>();

            commandBody.Add(StartingAddress.GetHiByte());  // левый байт адреса первого регистра
            commandBody.Add(StartingAddress.GetLoByte());  // правый байт адреса первого регистра
            commandBody.Add(QuantityOfRegisters.GetHiByte());  // количество регистров для записи левого байта
            commandBody.Add(QuantityOfRegisters.GetLoByte());  // количество регистров для записи правого байта
            // Two bytes per register: three registers give a byte count of 6.
            commandBody.Add((byte)(QuantityOfRegisters * 2));  // Byte count

            for (int i = 0; i < _registerValues.Count; i++)
            {
                commandBody.Add(_registerValues[i].GetHiByte());
                commandBody.Add(_registerValues[i].GetLoByte());
            }

            return commandBody;
        }

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public override bool ValidateAnswer(byte[] answer)
        {
            // The device answers with slave id, function code, start address and quantity. Here
            // only the length, the first two bytes and the CRC are compared.
            return answer != null && answer.Length == BytesAmountInAnswer && answer[0] == SlaveId && answer[1] == FunctionCode && CheckCrc(answer.ToList());
        }

        /// <summary>
        /// Количество байтов, которые должны быть в ответе на запрос
        /// </summary>
        public override int BytesAmountInAnswer
        {
            // Slave id, function code, two address bytes, two quantity bytes and two CRC bytes.
            get { return 8; }
        }

        /// <summary>
        /// Добавить значение в команду записи
        /// </summary>
        /// <param name="val">Значение</param>
        public override void AddValue(object val)
        {
            try
            {
                // Conversion runs before anything is stored, so a failed value leaves the list and
                // Quantity unchanged. Null converts to 0. Negative values, or values above 65535,
                // throw and are rethrown as a generic exception.
                ushort regVal = Convert.ToUInt16(val);
                _registerValues.Add(regVal);
                Quantity++;
            }
            catch (Exception)
            {
                throw new Exception("Ошибка при добавлении значения в команду записи нескольких флагов.");
            }
        }
    }
}
