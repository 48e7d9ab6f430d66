using System.Collections.Generic;
using System.Xml;
using ConfiguratorLpg.Data;

namespace ConfiguratorLpg.FileReaders
{
    /// <summary>
    /// Чтение файла с описанием исполнений устройств.
    /// </summary>
    public static class XmlDeviceReader
    {
        /// <summary>
        /// Загружает исполнения устройств из файла.
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <returns>Список исполнений устройств</returns>
        public static List<LpgDevice> LoadLpgDevices(string path)
        {
            // A missing file, broken XML or a missing or non-numeric attribute throws; the caller
            // shows the message and closes the application.
            XmlDocument document = new XmlDocument();
            document.Load(path);

            List<LpgDevice> lstLpgDevices = new List<LpgDevice>();

            foreach (XmlElement deviceElement in document.DocumentElement.SelectNodes("LpgDevice"))
            {
                LpgDevice lpgDevice = new LpgDevice
                {
                    Type = uint.Parse(deviceElement.GetAttribute("Type")),
                    ApnModbusAddress = ushort.Parse(deviceElement.GetAttribute("ApnModbusAddress")),
                    UserModbusAddress = ushort.Parse(deviceElement.GetAttribute("UserModbusAddress")),
                    PasswordModbusAddress = ushort.Parse(deviceElement.GetAttribute("PasswordModbusAddress")),
                    LstSmsSettings = new List<LpgSmsSetting>(),
                    LstSessionsSettings = new List<LpgSessionSetting>()
                };

                foreach (XmlElement smsElement in deviceElement.SelectNodes("SmsSetting"))
                {
                    lpgDevice.LstSmsSettings.Add(new LpgSmsSetting
                    {
                        Id = int.Parse(smsElement.GetAttribute("Id")),
                        PhoneNumberModbusAddress = ushort.Parse(smsElement.GetAttribute("PhoneNumberModbusAddress")),
                        OnlineSmsModbusAddress = ushort.Parse(smsElement.GetAttribute("OnlineSmsModbusAddress")),
                        AlarmSmsModbusAddress = ushort.Parse(smsElement.GetAttribute("AlarmSmsModbusAddress"))
                    });
                }

                foreach (XmlElement sessionElement in deviceElement.SelectNodes("SessionSetting"))
                {
                    lpgDevice.LstSessionsSettings.Add(new LpgSessionSetting
                    {
                        Id = int.Parse(sessionElement.GetAttribute("Id")),
                        UseSessionModbusAddress = ushort.Parse(sessionElement.GetAttribute("UseSessionModbusAddress")),
                        TimeOfSessionModbusAddress = ushort.Parse(sessionElement.GetAttribute("TimeOfSessionModbusAddress"))
                    });
                }

                lstLpgDevices.Add(lpgDevice);
            }

            return lstLpgDevices;
        }
    }
}
