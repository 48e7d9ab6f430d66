/*
 * Turns a value kind plus the identity fields shared by every setting (id, Modbus address, name,
 * description, access level) into a new instance of the matching setting class. The whole mapping
 * lives in one switch, so adding a SettingValueType member needs a matching case here or the
 * factory returns null for it.
 */
using ConfiguratorXmlData.SettingTypes;

namespace ConfiguratorXmlData
{
    public static class SimpleSettingFactory
    {
        /// <summary>
        /// The value type is not forwarded to the constructors, because each subclass names its own
        /// type when calling its base. Uint64Setting, for example, passes Uint64Type. Default
        /// value, limits, group and device ids stay as the constructors leave them, so the caller
        /// must fill them in afterwards.
        /// </summary>
        public static Setting BuildSetting(int id, ushort modbusAddress, string name, string description,
            SettingAccessLevel accessLevel, SettingValueType valueType)
        {
            switch (valueType)
            {
                case SettingValueType.Sint8Type: return new Sint8Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Sint16Type: return new Sint16Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Sint32Type: return new Sint32Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Sint64Type: return new Sint64Setting(id, modbusAddress, name, description, accessLevel);

                case SettingValueType.Uint8Type: return new Uint8Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Uint16Type: return new Uint16Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Uint32Type: return new Uint32Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Uint64Type: return new Uint64Setting(id, modbusAddress, name, description, accessLevel);

                case SettingValueType.BoolType: return new BoolSetting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.StringType: return new StringSetting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.EnumType: return new EnumSetting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.FloatType: return new FloatSetting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.DateTimeType: return new DateTimeSetting(id, modbusAddress, name, description, accessLevel);
                // UnixTimestamp is a separate case from DateTimeType and maps to its own class.
                // Its member name also lacks the "Type" suffix the others use.
                case SettingValueType.UnixTimestamp: return new UnixTimestampSetting(id, modbusAddress, name, description, accessLevel);

                case SettingValueType.Uint96Type: return new Uint96Setting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Uint16ArrayType: return new Uint16ArraySetting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Uint8ArrayType: return new Uint8ArraySetting(id, modbusAddress, name, description, accessLevel);

                // IpType maps to IpAddressSetting, whose class name does not follow the enum
                // member name.
                case SettingValueType.IpType: return new IpAddressSetting(id, modbusAddress, name, description, accessLevel);

                case SettingValueType.Bit8MaskType: return new Bit8MaskSetting(id, modbusAddress, name, description, accessLevel);
                case SettingValueType.Bit16MaskType: return new Bit16MaskSetting(id, modbusAddress, name, description, accessLevel);

                // Every named member has a case above, so this branch is reached only by an
                // integer cast to SettingValueType that matches no member. Callers must handle the
                // null result.
                default: return null;
            }
        }
    }
}
