namespace ConfiguratorXmlData
{
    /// <summary>
    /// Формат представления числового значения свойства (десятичный, шестнадцатеричный, двоичный)
    /// </summary>
    public enum ValueDisplayFormat
    {
        /// <summary>
        /// Dec is the default zero value when none is set.
        /// </summary>
        Dec, Hex, Bin
    }
}
