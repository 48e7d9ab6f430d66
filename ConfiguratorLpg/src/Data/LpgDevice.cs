using System.Collections.Generic;

namespace ConfiguratorLpg.Data
{
    /// <summary>
    /// Исполнение устройства LPG: тип и адреса его настроек в памяти устройства.
    /// </summary>
    public class LpgDevice
    {
        /// <summary>
        /// Тип устройства, который оно сообщает при распознавании.
        /// </summary>
        public uint Type { get; set; }

        /// <summary>
        /// Адрес точки доступа к сети (APN).
        /// </summary>
        public ushort ApnModbusAddress { get; set; }

        /// <summary>
        /// Адрес пользователя.
        /// </summary>
        public ushort UserModbusAddress { get; set; }

        /// <summary>
        /// Адрес пароля.
        /// </summary>
        public ushort PasswordModbusAddress { get; set; }

        /// <summary>
        /// Наборы настроек SMS.
        /// </summary>
        public List<LpgSmsSetting> LstSmsSettings { get; set; }

        /// <summary>
        /// Настройки сеансов связи.
        /// </summary>
        public List<LpgSessionSetting> LstSessionsSettings { get; set; }
    }
}
