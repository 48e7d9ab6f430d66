using System.Collections.Generic;
using System.Windows.Forms;
using ConfiguratorXmlData;
using SettingsValuesExchange;

namespace ConfiguratorXml
{
    /// <summary>
    /// Picks the value-entry dialog that matches a setting's type.
    /// </summary>
    public static class FormForValueSetFactory
    {
        /// <summary>
        /// Returns null for any type not listed, so callers must check before showing the dialog.
        /// </summary>
        public static Form GetFormForSettingValueSet(Setting setting)
        {
            switch (setting.Type)
            {
                case SettingValueType.Int8:
                case SettingValueType.UInt8:
                case SettingValueType.Int16:
                case SettingValueType.UInt16:
                case SettingValueType.Int32:
                case SettingValueType.UInt32:
                case SettingValueType.Int64:
                case SettingValueType.UInt64:
                    return new FrmSetIntegerValue(setting, false);
                case SettingValueType.Bool:
                    return new FrmSetBoolValue(setting, false);
                case SettingValueType.Float:
                    return new FrmSetFloatValue(setting, false);
                case SettingValueType.String:
                    return new FrmSetStringValue(setting);
                case SettingValueType.DateTime:
                case SettingValueType.DateTimeSec:
                    return new FrmSetDateTimeValue(setting);
                case SettingValueType.Enum:
                    return new FrmSetEnumValue(setting);
                case SettingValueType.Uint96:
                    return new FrmSetUint96Value(setting);
                case SettingValueType.Uint16Array:
                    return new FrmSetUint16ArrayValue(setting);
                case SettingValueType.Uint8Array:
                    return new FrmSetUint8ArrayValue(setting);
                case SettingValueType.IpAdress:
                    return new FrmSetIpValue(setting);
                case SettingValueType.UInt8Mask:
                    return new FrmSetBit8MaskValue(setting);
                case SettingValueType.UInt16Mask:
                    return new FrmSetBit16MaskValue(setting);
            }
            return null;
        }

        /// <summary>
        /// The type is taken from the first item only, so every setting in the list is expected to
        /// share it. An empty list gives null.
        /// </summary>
        public static Form GetFormForSettingValueSet(List<Setting> lstSetting)
        {
            if (lstSetting.Count == 0) return null;
            switch (lstSetting[0].Type)
            {
                case SettingValueType.Int8:
                case SettingValueType.UInt8:
                case SettingValueType.Int16:
                case SettingValueType.UInt16:
                case SettingValueType.Int32:
                case SettingValueType.UInt32:
                case SettingValueType.Int64:
                case SettingValueType.UInt64:
                    return new FrmSetIntegerValue(lstSetting);
                case SettingValueType.Bool:
                    return new FrmSetBoolValue(lstSetting);
                case SettingValueType.Float:
                    return new FrmSetFloatValue(lstSetting);
                case SettingValueType.String:
                    return new FrmSetStringValue(lstSetting);
                case SettingValueType.DateTime:
                case SettingValueType.DateTimeSec:
                    return new FrmSetDateTimeValue(lstSetting);
                case SettingValueType.Enum:
                    // This form takes a single setting, so only the last item in the list is
                    // edited. The same holds for Uint96, Uint16Array and both mask types.
                    return new FrmSetEnumValue(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.Uint96:
                    return new FrmSetUint96Value(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.Uint16Array:
                    return new FrmSetUint16ArrayValue(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.IpAdress:
                    return new FrmSetIpValue(lstSetting);
                case SettingValueType.UInt8Mask:
                    return new FrmSetBit8MaskValue(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.UInt16Mask:
                    return new FrmSetBit16MaskValue(lstSetting[lstSetting.Count - 1]);
            }
            // Uint8Array has no multi-setting case, so a list of them gets null.
            return null;
        }
    }
}
