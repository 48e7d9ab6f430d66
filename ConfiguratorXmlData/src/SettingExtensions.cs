using ConfiguratorXmlData.SettingTypes;

namespace ConfiguratorXmlData
{
  public static class SettingExtensions
  {
    public static string GetString(this SettingValueType type)
    {
      string res = string.Empty;

      if (type == SettingValueType.DateTimeType)
      {
        return "t_time";
      }
      else
        if (type == SettingValueType.UnixTimestamp)
        {
          return "unix_ts";
        }
        else
        {
          // Enum names end in "Type", and those 4 letters are cut: Uint16Type gives "Uint16".
          // UnixTimestamp lacks that suffix, so it has its own branch.
          res = type.ToString();
          return res.Substring(0, res.Length - 4);
        }
    }

    // Метод вычисляет, сколько регистров требуется для хранения строковой настройки
    // Если кол-во байт строки четное, то пополам делим
    // Если нечетное, то добавляем один байт и делим пополам
    public static ushort GetRegistersQuantity(this StringSetting setting)
    {
      return GetRegistersQuantiy(setting.MaxLength);
    }

    private static ushort GetRegistersQuantiy(int bytesQuantity)
    {
      // 5 bytes need 3 registers, 4 bytes need 2.
      return (ushort)(bytesQuantity % 2 == 0 ? bytesQuantity / 2 : (bytesQuantity + 1) / 2);
    }
  }
}
