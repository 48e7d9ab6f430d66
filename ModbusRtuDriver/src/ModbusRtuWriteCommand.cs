namespace ModbusRtuDriver
{
    /// <summary>
    /// Base for all writes. Quantity counts the values added so far, and the body builders throw
    /// while it is zero.
    /// </summary>
    public abstract class ModbusRtuWriteCommand : ModbusRtuCommand
    {
        /*
         * Обязательные поля
         */ 

        /// <summary>
        /// Количество флагов или регистров, которые будут записываться в устройство
        /// </summary>
        private ushort _quantity;
        protected ushort Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ModbusRtuWriteCommand() : base()
        {
            // Starts at zero, meaning nothing to send yet. Reads start at one instead.
            Quantity = 0;
        }

        /// <summary>
        /// Additional constructor.
        /// </summary>
        /// <param name="slaveId">Адрес SlaveId.</param>
        /// <param name="startingAddress">Стартовый регистр.</param>
        protected ModbusRtuWriteCommand(byte slaveId, ushort startingAddress) : base(slaveId, startingAddress)
        {
            Quantity = 0;
        }

        /// <summary>
        /// Добавить значение в команду записи
        /// </summary>
        /// <param name="val">Значение</param>
        public abstract void AddValue(object val);
    }
}
