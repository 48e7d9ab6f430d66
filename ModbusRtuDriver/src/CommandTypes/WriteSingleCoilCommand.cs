using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 5, which writes one coil.
    /// </summary>
    public class WriteSingleCoilCommand : ModbusRtuWriteCommand
    {
        /*
         * Приватные поля
         */

        /// <summary>
        /// Значение флага
        /// </summary>
        private bool _coilValue;

        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public WriteSingleCoilCommand() : base()
        {
            _type = ModbusCommandType.WriteSingleCoil;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        public WriteSingleCoilCommand(byte slaveId, ushort startingAddress) : base(slaveId, startingAddress)
        {
            _type = ModbusCommandType.WriteSingleCoil;
        }

        
        /// <summary>
        /// Кол-во флагов для записи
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
            // With no AddValue call there is no coil state to send, so building throws.
            if (Quantity == 0) throw new Exception("Команда записи одного флага не может быть построена, поскольку не было добавлено ни одного значения.");

            var commandBody = new List<byte>();

            commandBody.Add(StartingAddress.GetHiByte());  // левый байт адреса первого регистра
            commandBody.Add(StartingAddress.GetLoByte());  // правый байт адреса первого регистра
            // Modbus encodes on as FF 00 and off as 00 00. The low byte is always 0.
            commandBody.Add(_coilValue.GetCoilHi());
            commandBody.Add(0);

            return commandBody;
        }

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public override bool ValidateAnswer(byte[] answer)
        {
            // The reply must be an exact echo of the request, CRC included. The frame is rebuilt,
            // so this throws if no value was added.
            return answer != null && answer.SequenceEqual(GetMessageBytes());
        }

        /// <summary>
        /// Количество байтов, которые должны быть в ответе на запрос
        /// </summary>
        public override int BytesAmountInAnswer
        {
            // Same length as the request: id, function, two address bytes, two value bytes and two
            // CRC bytes.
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
                // Each call replaces the previous state. Null converts to false, and unparsable
                // input throws.
                _coilValue = Convert.ToBoolean(val);
                Quantity = 1;
            }
            catch (Exception)
            {
                throw new Exception("Ошибка при добавлении значения в команду записи одного флага.");
            }
        }
    }
}
