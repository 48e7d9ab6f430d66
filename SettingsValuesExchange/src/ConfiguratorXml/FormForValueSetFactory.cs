/*
 * Picks the Windows Forms dialog used to edit a setting's value, choosing it by the setting's
 * value type. There are two entry points: one for a single setting and one for a list of settings.
 * All eight signed and unsigned integer widths share one integer form, and date-time and Unix
 * timestamp share one date-time form. Any type without a case gives null, so callers must check
 * the result before showing it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ConfiguratorXmlData;
using SettingsValuesExchange;

namespace ConfiguratorXml
{
    public static class FormForValueSetFactory
    {
        /// <summary>
        /// The integer, bool and float forms get a second argument of false here. The list overload
        /// calls a different constructor for those forms, one that takes the whole list.
        /// Uint8ArrayType has a case only in this overload.
        /// </summary>
        public static Form GetFormForSettingValueSet(Setting setting)
        {
            switch (setting.Type)
            {
                case SettingValueType.Sint8Type:
                case SettingValueType.Uint8Type:
                case SettingValueType.Sint16Type:
                case SettingValueType.Uint16Type:
                case SettingValueType.Sint32Type:
                case SettingValueType.Uint32Type:
                case SettingValueType.Sint64Type:
                case SettingValueType.Uint64Type:
                    return new FrmSetIntegerValue(setting, false);
                case SettingValueType.BoolType:
                    return new FrmSetBoolValue(setting, false);
                case SettingValueType.FloatType:
                    return new FrmSetFloatValue(setting, false);
                case SettingValueType.StringType:
                    return new FrmSetStringValue(setting);
                case SettingValueType.DateTimeType:
                case SettingValueType.UnixTimestamp:
                    return new FrmSetDateTimeValue(setting);
                case SettingValueType.EnumType:
                    return new FrmSetEnumValue(setting);
                case SettingValueType.Uint96Type:
                    return new FrmSetUint96Value(setting);
                case SettingValueType.Uint16ArrayType:
                    return new FrmSetUint16ArrayValue(setting);
                case SettingValueType.Uint8ArrayType:
                    return new FrmSetUint8ArrayValue(setting);
                case SettingValueType.IpType:
                    return new FrmSetIpValue(setting);
                case SettingValueType.Bit8MaskType:
                    return new FrmSetBit8MaskValue(setting);
                case SettingValueType.Bit16MaskType:
                    return new FrmSetBit16MaskValue(setting);
            }
            // Reached for any SettingValueType not matched above, for example a type added to the
            // enum later without a case here.
            return null;
        }

        /// <summary>
        /// The form is chosen only from the first element's type, and the other elements' types are
        /// not checked. A list of Uint8ArrayType settings has no case here, so it falls through to
        /// null.
        /// </summary>
        public static Form GetFormForSettingValueSet(List<Setting> lstSetting)
        {
            // This guard returns null for an empty list, which keeps the lstSetting[0] read below
            // from throwing ArgumentOutOfRangeException.
            if (lstSetting.Count == 0) return null;
            switch (lstSetting[0].Type)
            {
                case SettingValueType.Sint8Type:
                case SettingValueType.Uint8Type:
                case SettingValueType.Sint16Type:
                case SettingValueType.Uint16Type:
                case SettingValueType.Sint32Type:
                case SettingValueType.Uint32Type:
                case SettingValueType.Sint64Type:
                case SettingValueType.Uint64Type:
                    return new FrmSetIntegerValue(lstSetting);
                case SettingValueType.BoolType:
                    return new FrmSetBoolValue(lstSetting);
                case SettingValueType.FloatType:
                    return new FrmSetFloatValue(lstSetting);
                case SettingValueType.StringType:
                    return new FrmSetStringValue(lstSetting);
                case SettingValueType.DateTimeType:
                case SettingValueType.UnixTimestamp:
                    return new FrmSetDateTimeValue(lstSetting);
                case SettingValueType.EnumType:
                    // For enum, Uint96, Uint16Array and the two bit-mask types, only the last
                    // element is passed, so the form edits one setting. For example, a list of
                    // three enum settings opens a form for lstSetting[2] only.
                    return new FrmSetEnumValue(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.Uint96Type:
                    return new FrmSetUint96Value(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.Uint16ArrayType:
                    return new FrmSetUint16ArrayValue(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.IpType:
                    return new FrmSetIpValue(lstSetting);
                case SettingValueType.Bit8MaskType:
                    return new FrmSetBit8MaskValue(lstSetting[lstSetting.Count - 1]);
                case SettingValueType.Bit16MaskType:
                    return new FrmSetBit16MaskValue(lstSetting[lstSetting.Count - 1]);
            }
            return null;
        }
    }
}
