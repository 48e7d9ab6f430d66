/*
 * Converts a configuration setting into a new object of another value type, chosen through
 * ConvertTo. Each converter builds the target class from the source's id, Modbus address, name,
 * description and access level. It then copies the group, device, update interval and manual-write
 * flag, so the result keeps the source's identity. Numeric targets also try to carry over the
 * display format and the default value, and on a failed conversion they log the error and fall
 * back to zero, false or an empty string. The source is only read, so callers must use the
 * returned object in its place.
 */
using System;
using System.Numerics;

using ConfiguratorXmlData.SettingTypes;

namespace ConfiguratorXmlData
{
  public static class SettingTypesConverter
  {
    /// <summary>
    /// Sets the display format on whereSetting, the newly built target, from fromSetting, the
    /// source. Only the target type decides whether Bin is replaced. For example, a Bin source
    /// becomes Dec on a Uint96 target but stays Bin on a Uint16 target.
    /// </summary>
    public static void CopyValueDisplayFormat(this IntSetting whereSetting, IntSetting fromSetting)
    {
      // The array and 96-bit targets are the only ones here that refuse Bin. Any other format
      // passes through unchanged.
      if (whereSetting.Type == SettingValueType.Uint16ArrayType || whereSetting.Type == SettingValueType.Uint8ArrayType ||
           whereSetting.Type == SettingValueType.Uint96Type)
      {
        if (fromSetting.ValueDisplayFormat == ValueDisplayFormat.Bin)
        {
          whereSetting.ValueDisplayFormat = ValueDisplayFormat.Dec;
        }
        else
        {
          whereSetting.ValueDisplayFormat = fromSetting.ValueDisplayFormat;
        }
      }
      else
      {
        whereSetting.ValueDisplayFormat = fromSetting.ValueDisplayFormat;
      }
    }

    /// <summary>
    /// Every numeric converter below follows the same three steps: build, copy the display format,
    /// then convert the default. Only the target class and the Convert call differ between them.
    /// </summary>
    public static Setting ConvertToUint8Setting(this Setting setting)
    {
      Uint8Setting s = new Uint8Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };

      // The format is copied only when the source's runtime class derives directly from
      // IntSetting. A source that is not an IntSetting, or that derives through another class,
      // leaves the new setting's format as its constructor set it.
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // Convert.ToByte throws OverflowException outside 0..255, so a source default of 300 or -1
        // ends in the catch. A null default gives 0, and a fractional double such as 2.5 is
        // rounded to even, giving 2.
        s.DefaultValue = Convert.ToByte(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint8Setting");
        // On failure the error and the source type go to the log, and the conversion still
        // succeeds with a zero default instead of throwing to the caller.
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToUint16Setting(this Setting setting)
    {
      Uint16Setting s = new Uint16Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // The accepted range is 0..65535. For example, a Sint16 default of -5 overflows here, is
        // logged, and becomes 0.
        s.DefaultValue = Convert.ToUInt16(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint16Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToUint32Setting(this Setting setting)
    {
      Uint32Setting s = new Uint32Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // Negative defaults throw OverflowException here, so any negative signed value becomes 0
        // after logging.
        s.DefaultValue = Convert.ToUInt32(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint32Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToUint64Setting(this Setting setting)
    {
      Uint64Setting s = new Uint64Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // A negative default overflows even though the range 0..2^64-1 covers every non-negative
        // Int64.
        s.DefaultValue = Convert.ToUInt64(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint64Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToSint8Setting(this Setting setting)
    {
      Sint8Setting s = new Sint8Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // The accepted range is -128..127, so a Uint8 default of 200 overflows and becomes 0.
        s.DefaultValue = Convert.ToSByte(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Sint8Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToSint16Setting(this Setting setting)
    {
      Sint16Setting s = new Sint16Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                          setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // The accepted range is -32768..32767. For example, a Uint16 default of 40000 fails here
        // and becomes 0.
        s.DefaultValue = Convert.ToInt16(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Sint16Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToSint32Setting(this Setting setting)
    {
      Sint32Setting s = new Sint32Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // A Uint32 default above 2147483647, such as 3000000000, overflows and becomes 0. This
        // converter and the others here do not wrap values around to fit the range.
        s.DefaultValue = Convert.ToInt32(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Sint32Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    public static Setting ConvertToSint64Setting(this Setting setting)
    {
      Sint64Setting s = new Sint64Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        // The range covers every Sint32 and Uint32 value, but a Uint64 default above 2^63-1 still
        // overflows.
        s.DefaultValue = Convert.ToInt64(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Sint64Setting");
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// Unlike the integer targets, no display format is carried over here, so the new float setting
    /// keeps its constructor's format.
    /// </summary>
    public static Setting ConvertToFloatSetting(this Setting setting)
    {
      FloatSetting s = new FloatSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      
      try
      {
        // Integer defaults convert without error but may lose precision past 24 bits of mantissa.
        // For example, 16777217 becomes 16777216.
        s.DefaultValue = Convert.ToSingle(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в FloatSetting");
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// As with the float target, no display format is copied.
    /// </summary>
    public static Setting ConvertToBoolSetting(this Setting setting)
    {
      BoolSetting s = new BoolSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
     
      try
      {
        // Numeric defaults map to true when nonzero, and strings must read True or False. For
        // example, the string "1" throws FormatException and gives false.
        s.DefaultValue = Convert.ToBoolean(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в BoolSetting");
        s.DefaultValue = false;
      }

      return s;
    }

    /// <summary>
    /// No default value is copied. The only data carried from the source beyond the shared fields
    /// is the time-only flag, and only when converting from a Unix timestamp.
    /// </summary>
    public static Setting ConvertToDateTimeSetting(this Setting setting)
    {
      DateTimeSetting s = new DateTimeSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      
      if(setting.Type == SettingValueType.UnixTimestamp)
      {
        // This depends on a setting whose Type is UnixTimestamp actually being a
        // UnixTimestampSetting. Otherwise the as-cast yields null and this line throws.
        s.UseTimeOnly = (setting as UnixTimestampSetting).UseTimeOnly;
      }

      return s;
    }

    /// <summary>
    /// This mirrors ConvertToDateTimeSetting in the other direction, carrying only the time-only
    /// flag from a DateTimeSetting source.
    /// </summary>
    public static Setting ConvertToUnixTimestampSetting(this Setting setting)
    {
      UnixTimestampSetting s = new UnixTimestampSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };

      if (setting.Type == SettingValueType.DateTimeType)
      {
        // The same requirement applies as in the reverse case: a DateTimeType source must be a
        // DateTimeSetting.
        s.UseTimeOnly = (setting as DateTimeSetting).UseTimeOnly;
      }

      return s;
    }

    /// <summary>
    /// Any default is turned into its text form, so a number 42 becomes "42", and a null default
    /// gives an empty string.
    /// </summary>
    public static Setting ConvertToStringSetting(this Setting setting)
    {
      StringSetting s = new StringSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      try
      {
        s.DefaultValue = Convert.ToString(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в StringSetting");
        s.DefaultValue = "";
      }

      // Whatever the default's length, the limit is set to 32, which GetRegistersQuantity turns
      // into 16 registers. A default longer than 32 characters is not trimmed here.
      s.MaxLength = 32; // По умолчанию

      return s;
    }

    /// <summary>
    /// The source default becomes the enum's one known value, so the new enum always lists its own
    /// default.
    /// </summary>
    public static Setting ConvertToEnumSetting(this Setting setting)
    {
      EnumSetting s = new EnumSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      // Same rule as CopyValueDisplayFormat: Bin becomes Dec, and other formats are copied.
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        if ((setting as IntSetting).ValueDisplayFormat == ValueDisplayFormat.Bin)
        {
          s.ValueDisplayFormat = ValueDisplayFormat.Dec;
        }
        else
        {
          s.ValueDisplayFormat = (setting as IntSetting).ValueDisplayFormat;
        }
      }

      try
      {
        // The default is converted first, so the lists and the default receive the same int. For
        // example, a default of 5 appends 5 to the possible values and "5" to the descriptions.
        int val = Convert.ToInt32(setting.DefaultValue);
        s.LstOfPossibleValues.Add(val);
        s.LstOfValuesDescriptions.Add(val.ToString());
        s.DefaultValue = val;
      }
      catch (Exception e)
      {
        // On failure, 0 and "0" are appended instead, which keeps the two lists the same length
        // and the default among the possible values.
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в EnumSetting");
        s.LstOfPossibleValues.Add(0);
        s.LstOfValuesDescriptions.Add(0.ToString());
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// The default goes through text rather than Convert, so a Uint64 default up to
    /// 18446744073709551615 parses without overflow.
    /// </summary>
    public static Setting ConvertToUint96(this Setting setting)
    {
      Uint96Setting s = new Uint96Setting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      // BigInteger.Parse accepts a leading minus sign, so a default such as -3 does not reach the
      // catch here.
      try
      {
        // The default is read from the source's default value text. Only integer text parses, so
        // "1.5" or a null default value ends in the catch and gives 0.
        s.DefaultValue = BigInteger.Parse(setting.DefaultValue.ToString());
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint96");
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// This converts the default like ConvertToUint16Setting, with the same 0..65535 range, but the
    /// target's format rules turn Bin into Dec.
    /// </summary>
    public static Setting ConvertToUint16Array(this Setting setting)
    {
      Uint16ArraySetting s = new Uint16ArraySetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        s.DefaultValue = Convert.ToUInt16(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint16Array");
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// This converts the default like ConvertToUint8Setting, with the range 0..255, and the
    /// Bin-to-Dec rule for array targets applies.
    /// </summary>
    public static Setting ConvertToUint8Array(this Setting setting)
    {
      Uint8ArraySetting s = new Uint8ArraySetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };
      if (setting.GetType().BaseType == typeof(IntSetting))
      {
        s.CopyValueDisplayFormat(setting as IntSetting);
      }

      try
      {
        s.DefaultValue = Convert.ToByte(setting.DefaultValue);
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Uint8Array");
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// The source default is ignored, so every converted IP setting starts at 0.
    /// </summary>
    public static Setting ConvertToIp(this Setting setting)
    {
      IpAddressSetting s = new IpAddressSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };

      try
      {
        s.DefaultValue = 0;
      }
      catch (Exception e)
      {
        EventLog.Logs.WriteErrorIntoLog(e, "Значение по умолчанию - ошибка конвертации из " + setting.Type + " в Ip");
        s.DefaultValue = 0;
      }

      return s;
    }

    /// <summary>
    /// Only the shared identity, group, device, interval and manual-write fields are carried over.
    /// The default and display format come from the Bit8MaskSetting constructor.
    /// </summary>
    public static Setting ConvertToBit8Mask(this Setting setting)
    {
      Bit8MaskSetting s = new Bit8MaskSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };

      return s;
    }

    /// <summary>
    /// Like the 8-bit mask, this keeps no default or format from the source.
    /// </summary>
    public static Setting ConvertToBit16Mask(this Setting setting)
    {
      Bit16MaskSetting s = new Bit16MaskSetting(setting.Id, setting.ModbusAddress, setting.Name,
                                            setting.Description, setting.AccessLevel) { GroupId = setting.GroupId, DeviceId = setting.DeviceId, UpdateInterval = setting.UpdateInterval, WriteManuallyOnly = setting.WriteManuallyOnly };

      return s;
    }

    /// <summary>
    /// This dispatches to one converter per target type and returns a new object for every listed
    /// type except the source's own.
    /// </summary>
    public static Setting ConvertTo(this Setting setting, SettingValueType type)
    {
      // When the types match, the same instance is returned and not a copy, so changes to the
      // result also change the source.
      if (setting.Type == type)
        return setting;

      switch (type)
      {
        case SettingValueType.Uint8Type:
          return setting.ConvertToUint8Setting();

        case SettingValueType.Uint16Type:
          return setting.ConvertToUint16Setting();

        case SettingValueType.Uint32Type:
          return setting.ConvertToUint32Setting();

        case SettingValueType.Uint64Type:
          return setting.ConvertToUint64Setting();

        case SettingValueType.Sint8Type:
          return setting.ConvertToSint8Setting();

        case SettingValueType.Sint16Type:
          return setting.ConvertToSint16Setting();

        case SettingValueType.Sint32Type:
          return setting.ConvertToSint32Setting();

        case SettingValueType.Sint64Type:
          return setting.ConvertToSint64Setting();

        case SettingValueType.FloatType:
          return setting.ConvertToFloatSetting();

        case SettingValueType.BoolType:
          return setting.ConvertToBoolSetting();

        case SettingValueType.EnumType:
          return setting.ConvertToEnumSetting();

        case SettingValueType.StringType:
          return setting.ConvertToStringSetting();

        case SettingValueType.DateTimeType:
          return setting.ConvertToDateTimeSetting();

        case SettingValueType.UnixTimestamp:
          return setting.ConvertToUnixTimestampSetting();

        case SettingValueType.Uint96Type:
          return setting.ConvertToUint96();

        case SettingValueType.Uint16ArrayType:
          return setting.ConvertToUint16Array();

        case SettingValueType.Uint8ArrayType:
          return setting.ConvertToUint8Array();

        case SettingValueType.IpType:
          return setting.ConvertToIp();

        case SettingValueType.Bit8MaskType:
          return setting.ConvertToBit8Mask();

        case SettingValueType.Bit16MaskType:
          return setting.ConvertToBit16Mask();
      }

      // A type with no case here also returns the source unchanged, so callers cannot tell it
      // apart from a same-type call by comparing references.
      return setting;
    }

  }
}
