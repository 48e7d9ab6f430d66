namespace ConfiguratorLpg.Data
{
    /// <summary>
    /// Настройка сеанса связи: флаг использования и время выхода на связь.
    /// </summary>
    public class LpgSessionSetting
    {
        /// <summary>
        /// Идентификатор сеанса (номер строки на вкладке сеансов связи).
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Адрес флага "Использовать выход на связь".
        /// </summary>
        public ushort UseSessionModbusAddress { get; set; }

        /// <summary>
        /// Адрес времени выхода на связь.
        /// </summary>
        public ushort TimeOfSessionModbusAddress { get; set; }
    }
}
