using System;
using Microsoft.Win32;

namespace ConfiguratorLpg
{
    /// <summary>
    /// Поиск порта, к которому подключено устройство.
    /// </summary>
    public static class ComPortsCheck
    {
        /// <summary>
        /// Возвращает имя порта, созданного драйвером CP210x (значение \Device\Silabser… в HARDWARE\DEVICEMAP\SERIALCOMM).
        /// </summary>
        /// <param name="log">Текст ошибки чтения реестра; пустой, если ошибки не было</param>
        /// <returns>Имя порта или null, если порт не найден</returns>
        public static string GetComPortNameWithDevice(out string log)
        {
            log = string.Empty;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM"))
                {
                    if (key == null)
                        return null;

                    foreach (string valueName in key.GetValueNames())
                    {
                        if (valueName.StartsWith(@"\Device\Silabser", StringComparison.OrdinalIgnoreCase))
                            return key.GetValue(valueName) as string;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                log = ex.Message;
                return null;
            }
        }
    }
}
