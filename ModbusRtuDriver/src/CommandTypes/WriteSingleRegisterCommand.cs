using System;
using System.Collections.Generic;
using System.Linq;

namespace ModbusRtuDriver.CommandTypes
{
    /// <summary>
    /// Function 6, which writes one value. Quantity only marks that a value has been set.
    /// </summary>
    public class WriteSingleRegisterCommand : ModbusRtuWriteCommand
    {
        /*
         * Приватные поля
         */

        /// <summary>
        /// Значение регистра
        /// </summary>
        private ushort _regValue;

        /*
         * Конструкторы
         */ 

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public WriteSingleRegisterCommand() : base()
        {
            _type = ModbusCommandType.WriteSingleRegister;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        public WriteSingleRegisterCommand(byte slaveId, ushort startingAddress) : base(slaveId, startingAddress)
        {
            _type = ModbusCommandType.WriteSingleRegister;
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
            // Without AddValue there is no value to send, so building throws.
            if (Quantity == 0) throw new Exception("Команда записи одного регистра не может быть построена, поскольку не было добавлено ни одного значения.");

            var commandBody = new List<byte>();

            commandBody.Add(StartingAddress.GetHiByte());  // левый байт адреса первого регистра
            commandBody.Add(StartingAddress.GetLoByte());  // правый байт адреса первого регистра
            // The value goes high byte first, like the address.
            commandBody.Add(_regValue.GetHiByte());
            commandBody.Add(_regValue.GetLoByte());

            return commandBody;
        }

        /// <summary>
        /// Валидация ответа устройства
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <returns>Валиден ответ или нет</returns>
        public override bool ValidateAnswer(byte[] answer)
        {
            // The device echoes the request exactly, so the reply must match the whole frame byte
            // for byte, CRC included. The frame is rebuilt here, so this throws if no value was
            // added.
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
                // Each call replaces the previous value. Quantity stays 1 however many calls are
                // made.
                _regValue = Convert.ToUInt16(val);
                Quantity = 1;
            }
            catch (Exception)
            {
                throw new Exception("Ошибка при добавлении значения в команду записи одного регистра.");
            }
        }
    }
}
