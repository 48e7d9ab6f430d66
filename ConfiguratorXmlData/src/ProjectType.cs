namespace ConfiguratorXmlData
{
    public enum ProjectType
    {
        /// <summary>
        /// Project holds one device type or several devices.
        /// </summary>
        SingleDevice,    // Тип проекта - один тип устройства
        MultipleDevices  // Тип проекта - несколько устройств
    }
}
