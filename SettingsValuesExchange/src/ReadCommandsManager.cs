/*
 * Builds Modbus RTU read requests for configuration settings and turns the device's replies back
 * into typed setting values. GetCommand picks the Modbus function and register count from the
 * setting's value type. The caller sends that command, then passes the reply bytes and the same
 * command to GetSettingValueFromDeviceAnswer or to one of the two array-slice methods. Each of
 * these rejects empty or mismatching replies, reads registers through command.GetValue and writes
 * the result into the setting with SetCurrentValue. The single-value parsers also stamp
 * LastTimeUpdate. Exceptions raised inside their try blocks are logged and returned as a failed
 * AnswerParsingResult.
 */
using ConfiguratorXmlData;
using EventLog;
using ModbusRtuDriver;
using ModbusRtuDriver.CommandTypes;
using System;
using System.Text;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Типы настроек и кол-ва регистров модбаса, которые он занимает
    /// </summary>
    public class ReadCommandsManager
    {
        /// <summary>
        /// Получение команды чтения настройки
        /// </summary>
        public ModbusRtuReadCommand GetCommand(Setting setting, byte slaveId)
        {
            // Register counts follow the value width. One 16-bit register holds 8- and 16-bit
            // integers, enums and both bit masks. Two hold 32-bit integers, float, IP and the two
            // time types, four hold 64-bit values and six hold the 96-bit type. For example, a
            // Uint32 at address 100 asks for two registers starting at 100. A type with no case
            // falls to default and yields null, so callers must check before sending.
            switch (setting.Type)
            {
                // An 8-bit value still occupies a whole register; its parser later keeps only the
                // low byte.
                case SettingValueType.Uint8Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                case SettingValueType.Uint16Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                case SettingValueType.Sint8Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                case SettingValueType.Sint16Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                // Enums are requested like Uint8 and parsed by the same routine, so only the
                // register's low byte becomes the value.
                case SettingValueType.EnumType:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                case SettingValueType.Uint32Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 2);
                case SettingValueType.Uint64Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 4);
                // Six 16-bit registers give the 96 bits this type needs (6 × 16 = 96).
                case SettingValueType.Uint96Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 6);
                case SettingValueType.Sint32Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 2);
                case SettingValueType.Sint64Type:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 4);
                case SettingValueType.FloatType:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 2);
                // Bool is the only type read as a coil instead of an input register, and its
                // parser unboxes GetValue's result straight to bool.
                case SettingValueType.BoolType:
                    return new ReadCoilsCommand(slaveId, setting.ModbusAddress, 1);
                // The register count comes from the setting itself; the as-cast requires a
                // StringType setting to be a StringSetting, otherwise the call on null throws.
                case SettingValueType.StringType:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, (setting as StringSetting).GetRegistersQuantity());
                case SettingValueType.IpType:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 2);
                case SettingValueType.DateTimeType:
                    // 32 packed bits, as WriteCommandsManager writes them: two registers.
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 2);
                case SettingValueType.Uint16ArrayType:
                    // One register per array element, matching the per-register loops in the
                    // 16-bit array parsers; Length is narrowed to ushort for the quantity
                    // argument.
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, (ushort)(setting as Uint16ArraySetting).Length);
                case SettingValueType.Bit8MaskType:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                case SettingValueType.Bit16MaskType:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 1);
                // Two registers, the same width the UnixTimestamp parser combines into a UInt32.
                case SettingValueType.UnixTimestamp:
                    return new ReadInputRegistersCommand(slaveId, setting.ModbusAddress, 2);
                // Callers receive null here and have nothing to send.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills valuesQuantity consecutive elements of a 16-bit array setting, starting at element
        /// startIndexInArray, from one reply. The reply's registers are numbered from zero wherever
        /// the slice starts, so a caller reading an array in chunks passes each chunk's offset.
        /// Unlike the single-value parsers, it leaves LastTimeUpdate unchanged.
        /// </summary>
        public AnswerParsingResult GetSettingArray16ValuePartFromDeviceAnswer(ref Uint16ArraySetting setting, byte[] answer, ModbusRtuReadCommand command, int startIndexInArray, int valuesQuantity)
        {
            // A missing or zero-length reply fails before the command is consulted and leaves the
            // setting unchanged.
            if (answer == null || answer.Length == 0) return new AnswerParsingResult("Ответ пуст", false);

            // A reply that the command does not accept is not parsed at all, so no element is
            // touched.
            if (!command.ValidateAnswer(answer)) return new AnswerParsingResult("Ответ не соответствует команде", false);

            // Exceptions from reading registers or storing elements are turned into a failed
            // result by the catch below.
            try
            {
                var valuesString = new StringBuilder();

                // i counts registers in the reply and curIndex counts array elements. With
                // startIndexInArray 10 and valuesQuantity 3, registers 0, 1 and 2 go to elements
                // 10, 11 and 12.
                for (int i = 0, curIndex = startIndexInArray; i < valuesQuantity; i++, curIndex++)
                {
                    // The object from GetValue is cast to ushort, so the command must yield a
                    // 16-bit register value for each index.
                    ushort answ = (ushort)command.GetValue(answer, i);
                    ushort value;

                    // Splitting the register into bytes and rebuilding it with BitConverter in
                    // host byte order gives back the same number on either kind of host.
                    // Little-endian takes low byte first and big-endian high byte first, so 0x1234
                    // stays 4660.
                    if (!BitConverter.IsLittleEndian)
                    {
                        value = BitConverter.ToUInt16(
                        new byte[] { answ.GetHiByte(), answ.GetLoByte() }, 0);
                    }
                    else
                    {
                        value = BitConverter.ToUInt16(
                        new byte[] { answ.GetLoByte(), answ.GetHiByte() }, 0);
                    }


                    // Elements are stored one by one with no rollback, so if a later step throws,
                    // the earlier elements keep their new values while the result reports failure.
                    setting.SetCurrentValue(curIndex, value);

                    // Values are gathered space-separated for the message, e.g. 10, 20, 30 become
                    // "10 20 30 " with a trailing space.
                    valuesString.Append(value.ToString());
                    valuesString.Append(" ");
                }

                // The success flag is true only after every requested element has been stored.
                return new AnswerParsingResult("Чтение успешно: " + valuesString.ToString(), true);
            }
            catch (Exception e)
            {
                // The raw reply is decoded with the platform default encoding only to make the log
                // line readable.
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Fills a slice of an 8-bit array setting where each register packs two elements: the even
        /// index in the low byte and the odd index in the high byte. LastTimeUpdate is not touched
        /// here either.
        /// </summary>
        public AnswerParsingResult GetSettingArray8ValuePartFromDeviceAnswer(ref Uint8ArraySetting setting, byte[] answer, ModbusRtuReadCommand command, int startIndexInArray, int valuesQuantity)
        {
            if (answer == null || answer.Length == 0) return new AnswerParsingResult("Ответ пуст", false);

            // Validation happens before anything is parsed, so a rejected reply changes no
            // element.
            if (!command.ValidateAnswer(answer)) return new AnswerParsingResult("Ответ не соответствует команде", false);

            try
            {
                var valuesString = new StringBuilder();

                // The reply is taken to begin at the register that contains element
                // startIndexInArray, so register positions are computed relative to it.
                int startRegister = startIndexInArray / 2;

                for (int i = startIndexInArray; i < startIndexInArray + valuesQuantity; i++)
                {
                    // Example: startIndexInArray 5 and valuesQuantity 3 give startRegister 2.
                    // Element 5 takes the high byte of reply register 0, element 6 the low byte of
                    // register 1, and element 7 the high byte of register 1.
                    int curRegisterIndex = (i / 2) - startRegister;
                    ushort answ = (ushort)command.GetValue(answer, curRegisterIndex);
                    // An even element index reads the low byte and an odd one the high byte; no
                    // byte-order branch is needed for single bytes.
                    byte value = (i % 2 == 0) ? answ.GetLoByte() : answ.GetHiByte();

                    // As in the 16-bit version, elements stored before an exception keep their new
                    // values.
                    setting.SetCurrentValue(i, value);

                    valuesString.Append(value.ToString());
                    valuesString.Append(" ");
                }

                // valuesString is appended directly, which uses its ToString, giving the same
                // trailing-space list as the 16-bit version.
                return new AnswerParsingResult("Чтение успешно: " + valuesString, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Парсинг значения с устройства
        /// </summary>
        public AnswerParsingResult GetSettingValueFromDeviceAnswer(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            // This is the single-value entry point: empty and mismatching replies are rejected
            // first, then the value type selects a private parser. Uint16ArrayType, which
            // GetCommand can read, has no case below and ends in the default failure, so arrays
            // are parsed by the slice methods above.
            if (answer == null || answer.Length == 0) return new AnswerParsingResult("Ответ пуст", false);

            if (!command.ValidateAnswer(answer)) return new AnswerParsingResult("Ответ не соответствует команде", false);

            try
            {
                // Every parser called here catches and logs its own exceptions and returns a
                // failed result itself, so the catch below handles only failures outside those
                // parsers.
                switch (setting.Type)
                {
                    case SettingValueType.FloatType:
                        return GetSettingValueFromDeviceAnswer_FloatType(ref setting, answer, command);
                    case SettingValueType.Uint8Type:
                        return GetSettingValueFromDeviceAnswer_Uint8Type(ref setting, answer, command);
                    // EnumType reuses the Uint8 parser, so an enum value is limited to the
                    // register's low byte (0 to 255).
                    case SettingValueType.EnumType:
                        return GetSettingValueFromDeviceAnswer_Uint8Type(ref setting, answer, command);
                    case SettingValueType.Uint16Type:
                        return GetSettingValueFromDeviceAnswer_Uint16Type(ref setting, answer, command);
                    case SettingValueType.Uint32Type:
                        return GetSettingValueFromDeviceAnswer_Uint32Type(ref setting, answer, command);
                    case SettingValueType.Uint64Type:
                        return GetSettingValueFromDeviceAnswer_Uint64Type(ref setting, answer, command);
                    case SettingValueType.Sint8Type:
                        return GetSettingValueFromDeviceAnswer_Sint8Type(ref setting, answer, command);
                    case SettingValueType.Sint16Type:
                        return GetSettingValueFromDeviceAnswer_Sint16Type(ref setting, answer, command);
                    case SettingValueType.Sint32Type:
                        return GetSettingValueFromDeviceAnswer_Sint32Type(ref setting, answer, command);
                    case SettingValueType.Sint64Type:
                        return GetSettingValueFromDeviceAnswer_Sint64Type(ref setting, answer, command);
                    case SettingValueType.BoolType:
                        return GetSettingValueFromDeviceAnswer_BoolType(ref setting, answer, command);
                    case SettingValueType.DateTimeType:
                        return GetSettingValueFromDeviceAnswer_DateTimeType(ref setting, answer, command);
                    case SettingValueType.UnixTimestamp:
                        return GetSettingValueFromDeviceAnswer_UnixTimestamp(ref setting, answer, command);
                    case SettingValueType.StringType:
                        return GetSettingValueFromDeviceAnswer_StringType(ref setting, answer, command);
                    case SettingValueType.Uint96Type:
                        return GetSettingValueFromDeviceAnswer_Uint96Type(ref setting, answer, command);
                    case SettingValueType.IpType:
                        return GetSettingValueFromDeviceAnswer_IpType(ref setting, answer, command);
                    case SettingValueType.Bit8MaskType:
                        return GetSettingValueFromDeviceAnswer_Bit8MaskType(ref setting, answer, command);
                    case SettingValueType.Bit16MaskType:
                        return GetSettingValueFromDeviceAnswer_Bit16MaskType(ref setting, answer, command);
                    // Types without a parser return a failed result instead of throwing, and the
                    // setting is left unchanged.
                    default:
                        return new AnswerParsingResult("Тип данных не распознан", false);
                }
            }
            catch (Exception e)
            {
                // Unlike the parsers' own log entries, this message does not include the raw
                // reply.
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}");
                return new AnswerParsingResult("Ошибка парсинга значения настройки", false);
            }
        }

        /// <summary>
        /// Uint8
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint8Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            // Only the low byte is kept: register 0x12AB stores 0xAB (171), and the high byte is
            // ignored.
            try
            {
                ushort answ = (ushort)command.GetValue(answer, 0);

                setting.SetCurrentValue(answ.GetLoByte());
                // The update time is set only after SetCurrentValue returns, so a failed parse
                // leaves the previous timestamp.
                setting.LastTimeUpdate = DateTime.Now;
                // The message uses the setting's own string form of the value just stored.
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Sint8
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Sint8Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // Only the first register of the reply is used.
                ushort answ = (ushort)command.GetValue(answer, 0);

                // The low byte is reinterpreted as two's complement: 0xFF becomes -1 and 0x80
                // becomes -128, with the high byte ignored.
                setting.SetCurrentValue((sbyte)answ.GetLoByte());
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Uint16
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint16Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ = (ushort)command.GetValue(answer, 0);

                // The same byte split and rebuild as in the array parser returns the register's
                // own value on either host byte order.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToUInt16(
                    new byte[] { answ.GetHiByte(), answ.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToUInt16(
                    new byte[] { answ.GetLoByte(), answ.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Sint16
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Sint16Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ = (ushort)command.GetValue(answer, 0);

                // The bytes are rebuilt as a signed 16-bit value, so register 0xFFFE yields -2 and
                // 0x7FFF yields 32767.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToInt16(
                    new byte[] { answ.GetHiByte(), answ.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToInt16(
                    new byte[] { answ.GetLoByte(), answ.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Uint32
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint32Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // The 32-bit value is formed from two consecutive registers.
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);

                // On a little-endian host the byte array is low1, high1, low2, high2, which makes
                // the first register the low word. For example, registers 0x0001 and 0x0002 give
                // 0x00020001 (131073). The big-endian branch lists each register's high byte
                // first.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToUInt32(
                    new byte[] { answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToUInt32(
                    new byte[] { answ1.GetLoByte(), answ1.GetHiByte(), answ2.GetLoByte(), answ2.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Sint32
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Sint32Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);

                // This uses the Uint32 layout read as signed, so registers 0xFFFF and 0xFFFF give
                // -1 on a little-endian host.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToInt32(
                    new byte[] { answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToInt32(
                    new byte[] { answ1.GetLoByte(), answ1.GetHiByte(), answ2.GetLoByte(), answ2.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Uint64
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint64Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // The 64-bit value is formed from four consecutive registers.
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);
                ushort answ3 = (ushort)command.GetValue(answer, 2);
                ushort answ4 = (ushort)command.GetValue(answer, 3);

                // On a little-endian host the first register is the least significant word.
                // Registers 1, 0, 0, 0 give 1, and 0, 0, 0, 1 give 2^48.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToUInt64(
                    new byte[] { answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte(), answ3.GetHiByte(), answ3.GetLoByte(), answ4.GetHiByte(), answ4.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToUInt64(
                    new byte[] { answ1.GetLoByte(), answ1.GetHiByte(), answ2.GetLoByte(), answ2.GetHiByte(), answ3.GetLoByte(), answ3.GetHiByte(), answ4.GetLoByte(), answ4.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Sint64
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Sint64Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);
                ushort answ3 = (ushort)command.GetValue(answer, 2);
                ushort answ4 = (ushort)command.GetValue(answer, 3);

                // This is the signed form of the Uint64 layout. On a little-endian host the sign
                // comes from the high byte of the fourth register, the last byte in the array.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToInt64(
                    new byte[] { answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte(), answ3.GetHiByte(), answ3.GetLoByte(), answ4.GetHiByte(), answ4.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToInt64(
                    new byte[] { answ1.GetLoByte(), answ1.GetHiByte(), answ2.GetLoByte(), answ2.GetHiByte(), answ3.GetLoByte(), answ3.GetHiByte(), answ4.GetLoByte(), answ4.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Float
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_FloatType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);

                // The 32 bits are reinterpreted as an IEEE 754 single, with the first register as
                // the low word on a little-endian host. For example, registers 0x0000 and 0x3F80
                // form 0x3F800000, which is 1.0.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToSingle(
                    new byte[] { answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToSingle(
                    new byte[] { answ1.GetLoByte(), answ1.GetHiByte(), answ2.GetLoByte(), answ2.GetHiByte() }, 0));
                }
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Bool
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_BoolType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // This matches the coil read that GetCommand builds for BoolType. A GetValue
                // result that is not a boxed bool makes the cast throw, which becomes a failed
                // result.
                setting.SetCurrentValue((bool)command.GetValue(answer, 0));
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// DateTime
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_DateTimeType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);

                // The four bytes are passed high byte before low byte for each register, with no
                // host byte-order branch. How they are interpreted is therefore decided by the
                // date-time type's constructor, not by BitConverter.
                setting.SetCurrentValue(new TorrelorNexusDateTime(
                answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte()));
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// UnixTimestamp
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_UnixTimestamp(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort answ1 = (ushort)command.GetValue(answer, 0);
                ushort answ2 = (ushort)command.GetValue(answer, 1);

                // This is built exactly like Uint32. On a little-endian host the first register is
                // the low word of the stored UInt32.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToUInt32(
                    new byte[] { answ1.GetHiByte(), answ1.GetLoByte(), answ2.GetHiByte(), answ2.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToUInt32(
                    new byte[] { answ1.GetLoByte(), answ1.GetHiByte(), answ2.GetLoByte(), answ2.GetHiByte() }, 0));
                }

                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// String
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_StringType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // The register count comes from the setting, the same quantity GetCommand
                // requested for it.
                int quantity = (setting as StringSetting).GetRegistersQuantity();
                var stringValue = new StringBuilder();

                for (int j = 0; j < quantity; j++)
                {
                    // Each register carries two characters, low byte first and then high byte.
                    ushort answer1 = (ushort)command.GetValue(answer, j);
                    byte symbol1 = answer1.GetLoByte();
                    byte symbol2 = answer1.GetHiByte();

                    // A zero byte ends the string and any later bytes are discarded. For example,
                    // a register with low byte 0x41 and high byte 0x00 adds one character and
                    // stops the loop. Each byte becomes the char with the same code, so only codes
                    // 0 to 255 appear.
                    if (symbol1 != 0x00) stringValue.Append((char)symbol1);
                    else break;
                    if (symbol2 != 0x00) stringValue.Append((char)symbol2);
                    else break;
                }

                // If the first byte is zero, the stored value is the empty string, and this is
                // still reported as a successful read.
                setting.SetCurrentValue(stringValue.ToString());
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Uint96
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint96Type(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // Six consecutive registers hold the 96-bit number.
                ushort register1 = (ushort)command.GetValue(answer, 0);
                ushort register2 = (ushort)command.GetValue(answer, 1);
                ushort register3 = (ushort)command.GetValue(answer, 2);
                ushort register4 = (ushort)command.GetValue(answer, 3);
                ushort register5 = (ushort)command.GetValue(answer, 4);
                ushort register6 = (ushort)command.GetValue(answer, 5);

                StringBuilder stringValue = new StringBuilder();

                // Bytes are joined as bit strings from register 1 high byte through register 6 low
                // byte. Within each register the high byte comes first, the reverse of the string
                // parser.
                stringValue.Append(register1.GetHiByte().ConvertByteIntoBitString());
                stringValue.Append(register1.GetLoByte().ConvertByteIntoBitString());
                stringValue.Append(register2.GetHiByte().ConvertByteIntoBitString());
                stringValue.Append(register2.GetLoByte().ConvertByteIntoBitString());
                stringValue.Append(register3.GetHiByte().ConvertByteIntoBitString());
                stringValue.Append(register3.GetLoByte().ConvertByteIntoBitString());
                stringValue.Append(register4.GetHiByte().ConvertByteIntoBitString());
                stringValue.Append(register4.GetLoByte().ConvertByteIntoBitString());
                stringValue.Append(register5.GetHiByte().ConvertByteIntoBitString());
                stringValue.Append(register5.GetLoByte().ConvertByteIntoBitString());
                stringValue.Append(register6.GetHiByte().ConvertByteIntoBitString());
                stringValue.Append(register6.GetLoByte().ConvertByteIntoBitString());

                // The stored value is whatever ConvertBitStringIntoBigInteger makes of the joined
                // string.
                setting.SetCurrentValue(stringValue.ToString().ConvertBitStringIntoBigInteger());
                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Uint16Array
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint16Array(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // Parses a whole 16-bit array from one reply that starts at element 0. The as-cast
                // requires a Uint16ArraySetting, otherwise the loop condition throws and a failed
                // result is returned.
                var setting16 = setting as Uint16ArraySetting;

                // Elements 0 to Length-1 come from registers 0 to Length-1, each rebuilt in host
                // byte order as in the other 16-bit parsers.
                for (int i = 0; i < setting16.Length; i++)
                {
                    ushort answ1 = (ushort)command.GetValue(answer, i);
                    ushort val1;

                    if (!BitConverter.IsLittleEndian)
                    {
                        val1 = BitConverter.ToUInt16(
                        new byte[] { answ1.GetHiByte(), answ1.GetLoByte() }, 0);
                    }
                    else
                    {
                        val1 = BitConverter.ToUInt16(
                        new byte[] { answ1.GetLoByte(), answ1.GetHiByte() }, 0);
                    }

                    setting16.SetCurrentValue(i, val1);
                }

                // Unlike the slice methods, this stamps LastTimeUpdate, and only after every
                // element is filled.
                setting16.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Uint8Array
        /// </summary>
        /// <returns>
        /// true - успешно
        /// </returns>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Uint8Array(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                // The as-cast requires a Uint8ArraySetting; any other setting makes the loop throw
                // into the catch below.
                var setting8 = (setting as Uint8ArraySetting);

                for (int i = 0; i < setting8.Length; i++)
                {
                    // Two elements share a register. Element 0 is register 0's low byte, element 1
                    // its high byte, and element 2 register 1's low byte. An odd Length leaves the
                    // last register's high byte unused.
                    int registerIndex = i / 2;
                    ushort data = (ushort)command.GetValue(answer, registerIndex);
                    byte value = (i % 2 == 0) ? data.GetLoByte() : data.GetHiByte();

                    setting8.SetCurrentValue(i, value);
                }

                setting8.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Stores an IP address as a UInt32 built from two registers with the same byte layout as
        /// Uint32. On a little-endian host the first register is the low word.
        /// </summary>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_IpType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort data1 = (ushort)command.GetValue(answer, 0);
                ushort data2 = (ushort)command.GetValue(answer, 1);

                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToUInt32(
                        new byte[] { data1.GetHiByte(), data1.GetLoByte(), data2.GetHiByte(), data2.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToUInt32(
                    new byte[] { data1.GetLoByte(), data1.GetHiByte(), data2.GetLoByte(), data2.GetHiByte() }, 0));
                }

                setting.LastTimeUpdate = DateTime.Now;
                return new AnswerParsingResult("Чтение успешно: " + setting.StringCurrentValue, true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Stores the register's low byte as an 8-bit mask, then rebuilds the mask's per-bit view
        /// from it.
        /// </summary>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Bit8MaskType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort data = (ushort)command.GetValue(answer, 0);

                // The value must be stored before the following RecalculateBitsOfCurrentValue
                // call, which refreshes the bits from the new CurrentValue. The as-cast there
                // requires a Bit8MaskSetting.
                setting.SetCurrentValue(data.GetLoByte());

                (setting as Bit8MaskSetting).RecalculateBitsOfCurrentValue();

                setting.LastTimeUpdate = DateTime.Now;

                // The message shows binary padded to 8 digits with an 0b prefix, so 5 becomes
                // 0b00000101.
                return new AnswerParsingResult("Чтение успешно: " + Convert.ToString((byte)setting.CurrentValue, 2).PadLeft(8, '0').Insert(0, "0b"), true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }

        /// <summary>
        /// Stores the whole register as a 16-bit mask, then refreshes the mask's bits.
        /// </summary>
        private AnswerParsingResult GetSettingValueFromDeviceAnswer_Bit16MaskType(ref Setting setting, byte[] answer, ModbusRtuReadCommand command)
        {
            try
            {
                ushort data = (ushort)command.GetValue(answer, 0);

                // The register's own value is rebuilt as in the Uint16 parser. It must be stored
                // before the bits are recalculated, and the cast there requires a
                // Bit16MaskSetting.
                if (!BitConverter.IsLittleEndian)
                {
                    setting.SetCurrentValue(BitConverter.ToUInt16(
                    new byte[] { data.GetHiByte(), data.GetLoByte() }, 0));
                }
                else
                {
                    setting.SetCurrentValue(BitConverter.ToUInt16(
                    new byte[] { data.GetLoByte(), data.GetHiByte() }, 0));
                }

                (setting as Bit16MaskSetting).RecalculateBitsOfCurrentValue();

                setting.LastTimeUpdate = DateTime.Now;

                // The message shows 16 binary digits, so 0x0101 becomes 0b0000000100000001.
                return new AnswerParsingResult("Чтение успешно: " + Convert.ToString((ushort)setting.CurrentValue, 2).PadLeft(16, '0').Insert(0, "0b"), true);
            }
            catch (Exception e)
            {
                e.WriteErrorIntoLog($"Ошибка парсинга значения настройки типа {setting.Type}. Полученный ответ: {Encoding.Default.GetString(answer)}");
                return new AnswerParsingResult("Ошибка парсинга", false);
            }
        }
    }
}
