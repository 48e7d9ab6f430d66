using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 15. Coils are packed eight per byte by GetBytesForModbusCommand, in the order they
    /// were added.
    /// </summary>
    public class WriteMultipleCoilCommand : ModbusRtuWriteCommand
    {
        /*
         * Приватные поля
         */

        /// <summary>
        /// Список флагов для записи
        /// </summary>
        private List<bool> _coilValues;

        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public WriteMultipleCoilCommand() : base()
        {
            _type = ModbusCommandType.WriteMultipleCoils;
            _coilValues = new List<bool>();
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave устройства, в которое записываются данные</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        public WriteMultipleCoilCommand(byte slaveId, ushort startingAddress) : base(slaveId, startingAddress)
        {
            _type = ModbusCommandType.WriteMultipleCoils;
            _coilValues = new List<bool>();
        }

        /*
         * Свойства
         */

        /// <summary>
        /// Кол-во флагов
        /// </summary>
        public ushort QuantityOfCoils
        {
            get { return Quantity; }
        }
        
        /*
         * Перегрузки методов
         */

        protected override List<byte> BuildBodyMessageBytes()
        {
            // A frame with no coils is refused.
            if (Quantity == 0) throw new Exception("Команда записи нескольких флагов не может быть построена, поскольку не было добавлено ни одного значения.");

            var commandBody = _coilValues.GetBytesForModbusCommand();  // тело команды

            var commandBodyList = new List<byte>();            

            commandBodyList.Add(StartingAddress.GetHiByte());  // левый байт адреса первого флага
            commandBodyList.Add(StartingAddress.GetLoByte());  // правый байт адреса первого флага
            commandBodyList.Add(QuantityOfCoils.GetHiByte());  // количество флагов для записи левого байта
            commandBodyList.Add(QuantityOfCoils.GetLoByte());  // количество флагов для записи правого байта
            // This uses the same (count + 7) / 8 as GetBytesForModbusCommand, so the byte count
            // always equals the number of data bytes that follow. For example, 10 coils give 2 and
            // 8 give 1.
            commandBodyList.Add((byte)((QuantityOfCoils + 7) / 8));  // Byte count
            commandBodyList.AddRange(commandBody);

            return commandBodyList;
        }

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public override bool ValidateAnswer(byte[] answer)
        {
            // Only the length, slave id, function code and CRC are checked. The echoed address and
            // quantity are not compared.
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
                // Convert.ToBoolean treats any non-zero number as true and accepts "True"/"False"
                // strings. Anything else throws before the list or Quantity change.
                bool coilVal = Convert.ToBoolean(val);
                _coilValues.Add(coilVal);
                Quantity++;
            }
            catch (Exception)
            {
                throw new Exception("Ошибка при добавлении значения в команду записи нескольких флагов.");
            }
        }
    }
}
