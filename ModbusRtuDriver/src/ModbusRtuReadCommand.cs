using System.Collections.Generic;

namespace ModbusRtuDriver
{
    /// <summary>
    /// Base for the four read functions. The request body is the start address and the quantity,
    /// both high byte first.
    /// </summary>
    public abstract class ModbusRtuReadCommand : ModbusRtuCommand
    {

        /*
         * Обязательные поля
         */

        /// <summary>
        /// Кол-во регистров/флагов для чтения
        /// </summary>
        private ushort _quantity;
        protected ushort Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        protected ModbusRtuReadCommand() : base()
        {
            // With no arguments a read asks for a single item.
            Quantity = 1;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="slaveId">ID slave устройства, с которого считываются данные</param>
        /// <param name="startingAddress">Адрес первого регистра</param>
        /// <param name="quantity">Кол-во регистров/флагов для чтения</param>
        protected ModbusRtuReadCommand(byte slaveId, ushort startingAddress, ushort quantity) : base(slaveId, startingAddress)
        {
            // Quantity is not range-checked. Subclasses also derive the expected reply length from
            // it, so it must match what the device returns.
            Quantity = quantity;
        }

        /// <summary>
        /// Метод, возвращающий массив байтов, представляющих тело запроса конкретного
        /// типа без SlaveId, FunctionCode и CRC. Он уникальный для каждого типа команды, поэтому его тело должно быть описано
        /// в конкретном классе.
        /// </summary>
        /// <returns>Байты тела запроса.</returns>
        protected override List<byte> BuildBodyMessageBytes()
        {
            // Read Input Registers sends this body unchanged. Example: address 0x0010 with 2 items
            // gives 00 10 00 02.
            var commandBody = new List<byte>();

            commandBody.Add(StartingAddress.GetHiByte());  // левый байт адреса первого регистра
            commandBody.Add(StartingAddress.GetLoByte());  // правый байт адреса первого регистра
            commandBody.Add(Quantity.GetHiByte());  // количество регистров для чтения левого байта
            commandBody.Add(Quantity.GetLoByte());  // количество регистров для чтения правого байта

            return commandBody;
        }

        /// <summary>
        /// Возвращать значение из ответа на команду по индексу
        /// </summary>
        /// <param name="answer">Ответ устройства</param>
        /// <param name="index">Индекс (с нуля) регистра/флага в команде</param>
        /// <returns>Объект, который может быть как ushort, так и bool, в зависимости от типа команды</returns>
        public abstract object GetValue(byte[] answer, int index);

        
    }
}
