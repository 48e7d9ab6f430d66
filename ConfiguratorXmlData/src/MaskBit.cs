namespace ConfiguratorXmlData
{
    /// <summary>
    /// Бит маски настройки Bit8MaskSetting или Bit16MaskSetting
    /// </summary>
    public class MaskBit
    {
        /// <summary>
        /// Создает бит маски
        /// </summary>
        /// <param name="index">Номер бита, считая от младшего</param>
        public MaskBit(int index)
        {
            Index = index;
        }

        /// <summary>
        /// Номер бита, считая от младшего
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Используется ли бит; текущие значения получают только используемые биты
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Описание бита
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Текущее значение бита; null — значение еще не получено
        /// </summary>
        public bool? CurrentValue { get; set; }

        /// <summary>
        /// Значение бита по умолчанию
        /// </summary>
        public bool DefaultValue { get; set; }

        /// <summary>
        /// Создать копию бита без текущего значения
        /// </summary>
        public MaskBit Copy()
        {
            return new MaskBit(Index)
            {
                Enabled = Enabled,
                Description = Description,
                DefaultValue = DefaultValue,
            };
        }
    }
}
