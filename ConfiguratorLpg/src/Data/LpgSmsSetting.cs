namespace ConfiguratorLpg.Data
{
    /// <summary>
    /// Набор настроек SMS: номер телефона и разрешения на отправку SMS.
    /// </summary>
    public class LpgSmsSetting
    {
        /// <summary>
        /// Идентификатор набора (номер строки на вкладке SMS).
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Адрес номера телефона.
        /// </summary>
        public ushort PhoneNumberModbusAddress { get; set; }

        /// <summary>
        /// Адрес флага передачи SMS при выходе на связь.
        /// </summary>
        public ushort OnlineSmsModbusAddress { get; set; }

        /// <summary>
        /// Адрес флага передачи аварийной SMS.
        /// </summary>
        public ushort AlarmSmsModbusAddress { get; set; }
    }
}
