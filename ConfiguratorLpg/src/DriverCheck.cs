using System;
using Microsoft.Win32;

namespace ConfiguratorLpg
{
    /// <summary>
    /// Проверка установки драйвера USB-преобразователя устройства (Silicon Labs CP210x).
    /// </summary>
    public static class DriverCheck
    {
        /// <summary>
        /// Проверяет, установлен ли драйвер: есть ли в реестре служба silabser.
        /// </summary>
        /// <param name="errorMessage">Текст ошибки чтения реестра; пустой, если ошибки не было</param>
        /// <returns>Драйвер установлен или нет</returns>
        public static bool CheckLpgSysDriversExistance(out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\silabser"))
                {
                    return key != null;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
