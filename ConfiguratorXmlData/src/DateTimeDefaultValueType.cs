namespace ConfiguratorXmlData
{
    /// <summary>
    /// Тип значения даты/времени по умолчанию для свойства типа Дата/время
    /// </summary>
    public enum DateTimeDefaultValueType
    {
        /// <summary>
        /// No default date/time is shown.
        /// </summary>
        Absent,     // Отсутствует
        Current,    // Отображать текущее системное значение даты/времени
        Selected    // Отображать значение даты/времени, выбранное пользователем
    }
}
