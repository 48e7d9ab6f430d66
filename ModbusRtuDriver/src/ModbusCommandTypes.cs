namespace ModbusRtuDriver
{
    /// <summary>
    /// Возможные способы кодирования значений в байты.
    /// </summary>
    public enum EncodingType
    {
        /// <summary>
        /// Каждый байт записывается как символ ASCII.
        /// </summary>
        Dec,

        /// <summary>
        /// Шестнадцатиричные значения. Одно значение будет занимать два места, даже если значение одноразрядное.
        /// </summary>
        Hex,

        /// <summary>
        /// Каждый байт записывается как символ ASCII.
        /// </summary>
        Ascii,

        /// <summary>
        /// Шестнадцатиричные значения с символами-разделителями между байтами.
        /// </summary>
        WithSimbsBetween
    }

    /// <summary>
    /// Возможные типы команд Modbus RTU
    /// </summary>
    public enum ModbusCommandType : byte
    {
        /// <summary>
        /// Read Coil Status (FC=01).
        /// </summary>
        ReadCoils = 0x01,

        /// <summary>
        /// Read Input Status (FC=02).
        /// </summary>
        ReadDiscreteInputs = 0x02,

        /// <summary>
        /// Read Holding Registers (FC=03).
        /// </summary>
        ReadHoldingRegisters = 0x03,

        /// <summary>
        /// Read Input Registers (FC=04).
        /// </summary>
        ReadInputRegisters = 0x04,

        /// <summary>
        /// Write Coil (FC=05).
        /// </summary>
        WriteSingleCoil = 0x05,

        /// <summary>
        /// Write Holding Register (FC=06).
        /// </summary>
        WriteSingleRegister = 0x06,

        /// <summary>
        /// Write Multiple Coils (FC=15).
        /// </summary>
        WriteMultipleCoils = 0x0F,

        /// <summary>
        /// Write Multiple Holding Registers (FC=16).
        /// </summary>
        WriteMultipleRegisters = 0x10
    }
}
