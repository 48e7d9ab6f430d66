namespace SettingsValuesExchange
{
    /// <summary>
    /// Вид числа, вводимого в текстовое поле (фильтр TextBoxInputCheck.CheckInput)
    /// </summary>
    public enum InputValueType
    {
        UnsignedInt,
        Int,
        Float,
        HexValue
    }
}
