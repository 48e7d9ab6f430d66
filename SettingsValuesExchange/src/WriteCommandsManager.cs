using System;
using System.Numerics;
using ConfiguratorXmlData;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Команды записи настроек: двойник ReadCommandsManager, значение записывается так, как его
    /// разбирает ReadCommandsManager при чтении
    /// </summary>
    public class WriteCommandsManager
    {
        /// <summary>
        /// Получение команды записи значения настройки
        /// </summary>
        public ModbusRtuWriteCommand GetCommand(Setting setting, object value, byte slaveId)
        {
            // Values come boxed in mixed types (bool, string, byte … long, the default value), so
            // they are converted, never unboxed. Null cannot be written.
            if (value == null) throw new ArgumentNullException(nameof(value), "Нет значения для записи настройки " + setting.Name);

            switch (setting.Type)
            {
                case SettingValueType.BoolType:
                    var coilCommand = new WriteSingleCoilCommand(slaveId, setting.ModbusAddress);
                    coilCommand.AddValue(Convert.ToBoolean(value));
                    return coilCommand;
                // 8-bit values go into the low byte of one register, as the read takes them.
                case SettingValueType.Uint8Type:
                case SettingValueType.Sint8Type:
                case SettingValueType.EnumType:
                case SettingValueType.Bit8MaskType:
                    return GetSingleRegisterCommand(setting, (ushort)(GetBits(value) & 0xFF), slaveId);
                case SettingValueType.Uint16Type:
                case SettingValueType.Sint16Type:
                case SettingValueType.Bit16MaskType:
                    return GetSingleRegisterCommand(setting, (ushort)(GetBits(value) & 0xFFFF), slaveId);
                // Wider values go low word first, the order ReadCommandsManager parses them in.
                case SettingValueType.Uint32Type:
                case SettingValueType.Sint32Type:
                case SettingValueType.IpType:
                case SettingValueType.UnixTimestamp:
                    return GetMultipleRegistersCommand(setting, GetBits(value), 2, slaveId);
                case SettingValueType.FloatType:
                    uint floatBits = BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToSingle(value)), 0);
                    return GetMultipleRegistersCommand(setting, floatBits, 2, slaveId);
                case SettingValueType.Uint64Type:
                case SettingValueType.Sint64Type:
                    return GetMultipleRegistersCommand(setting, GetBits(value), 4, slaveId);
                case SettingValueType.DateTimeType:
                    return GetMultipleRegistersCommand(setting, GetPackedDateTime((TorrelorNexusDateTime)value), 2, slaveId);
                case SettingValueType.Uint96Type:
                    // The read takes register 0 as the most significant word.
                    var bigValue = value is BigInteger ? (BigInteger)value : new BigInteger(Convert.ToUInt64(value));
                    var uint96Command = new WriteMultipleRegistersCommand(slaveId, setting.ModbusAddress);
                    for (int k = 5; k >= 0; k--)
                        uint96Command.AddValue((ushort)((bigValue >> (16 * k)) & 0xFFFF));
                    return uint96Command;
                case SettingValueType.StringType:
                    // Character 2k goes into the low byte of register k, 2k+1 into its high byte,
                    // zero padded up to the registers the setting takes.
                    string text = Convert.ToString(value);
                    var stringCommand = new WriteMultipleRegistersCommand(slaveId, setting.ModbusAddress);
                    for (int k = 0; k < (setting as StringSetting).GetRegistersQuantity(); k++)
                    {
                        byte lo = 2 * k < text.Length ? (byte)text[2 * k] : (byte)0;
                        byte hi = 2 * k + 1 < text.Length ? (byte)text[2 * k + 1] : (byte)0;
                        stringCommand.AddValue(((ushort)0).SetLoByte(lo).SetHiByte(hi));
                    }
                    return stringCommand;
                default:
                    throw new NotSupportedException("Запись настройки типа " + setting.Type + " не поддерживается");
            }
        }

        /// <summary>
        /// Битовое представление целого значения: знаковые дают дополнительный код
        /// </summary>
        private static ulong GetBits(object value)
        {
            return value is sbyte || value is short || value is int || value is long
                ? (ulong)Convert.ToInt64(value)
                : Convert.ToUInt64(value);
        }

        /// <summary>
        /// Упакованные 32 бита даты и времени: секунды 6, минуты 6, часы 5, дни 5, месяцы 4, годы 6
        /// </summary>
        private static uint GetPackedDateTime(TorrelorNexusDateTime dateTime)
        {
            return (uint)(dateTime.Seconds | dateTime.Minutes << 6 | dateTime.Hours << 12 |
                          dateTime.Days << 17 | dateTime.Months << 22 | dateTime.Years << 26);
        }

        private static ModbusRtuWriteCommand GetSingleRegisterCommand(Setting setting, ushort register, byte slaveId)
        {
            var command = new WriteSingleRegisterCommand(slaveId, setting.ModbusAddress);
            command.AddValue(register);
            return command;
        }

        private static ModbusRtuWriteCommand GetMultipleRegistersCommand(Setting setting, ulong bits, int registersQuantity, byte slaveId)
        {
            var command = new WriteMultipleRegistersCommand(slaveId, setting.ModbusAddress);
            for (int k = 0; k < registersQuantity; k++)
                command.AddValue((ushort)(bits >> (16 * k) & 0xFFFF));
            return command;
        }
    }
}
