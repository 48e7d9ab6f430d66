/*
 * Lists the value kinds a setting can hold; SimpleSettingFactory switches on these members to
 * choose the concrete setting class, and each named member has a case there.
 */
namespace ConfiguratorXmlData
{
    /// <summary>
    /// Тип значения для свойства.
    /// </summary>
    public enum SettingValueType
    {
        Uint8Type,
        Uint16Type,
        Uint32Type,
        Uint64Type,
        Sint8Type,
        Sint16Type,
        Sint32Type,
        Sint64Type,
        FloatType,
        BoolType,
        StringType,
        EnumType,
        DateTimeType,
        Uint96Type,
        Uint16ArrayType,
        Uint8ArrayType,
        IpType,            // IP-адрес
        Bit8MaskType,
        Bit16MaskType,
        UnixTimestamp
    }
}
