using System.Collections.Generic;

namespace ConfiguratorXmlData
{
    /// <summary>
    /// Класс устройства
    /// </summary>
    public class Device
    {
        #region Поля
        private int _id;
        private byte _slaveId;
        /// <summary>
        /// Название устройства
        /// </summary>
        private string _name;

        private ushort? _deviceType;
        /// <summary>
        /// Лист групп устройства
        /// </summary>
        private List<Group> _listGroups;
        /// <summary>
        /// Состояние конфигурации в устройстве
        /// </summary>
        private ConfigurationState _deviceConfigurationState;

        private ushort? _modbusAddressForRegistersProtectionFlag;

        private ushort _modbusAddressForSlaveId;
        #endregion
        #region Свойства
        /// <summary>
        /// Устанавливаем адрес устройства
        /// </summary>
        public byte SlaveId
        {
            set
            {
                // A byte can only reach 255 here; that value is ignored without error and the
                // previous address stays, so accepted addresses are 0 to 254.
                if (value >= 255)
                    return;
                _slaveId = value;
            }
            get { return _slaveId; }
        }
        /// <summary>
        /// Свойство для хранения id устройства
        /// Соответствует адресу регистра, с которым оно
        /// собранно на модуле
        /// </summary>
        public int Id
        {
            set
            {
                // The new id is pushed down to every group currently in the list and to every
                // setting of each group. Groups added later keep their own DeviceId until Id is
                // set again.
                _id = value;
                if (LstGroups == null)
                    return;
                foreach (Group s in LstGroups)
                {
                    s.DeviceId = _id;
                    // A group with a null settings list still gets the new id; only its settings
                    // are skipped.
                    if (s.LstSettings == null)
                        continue;
                    foreach (Setting ss in s.LstSettings)
                    {
                        ss.DeviceId = _id;
                    }
                }
            }
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Название устройства
        /// </summary>
        public string Name { get=>_name; set=>_name=value; }
        /// <summary>
        /// Свойство для хранения типа устройства
        /// </summary>
        public ushort? DeviceType
        {
            get => _deviceType;
            set => _deviceType = value;
        }
        /// <summary>
        /// Лист групп устройства
        /// </summary>
        public List<Group> LstGroups { get=>_listGroups; set=>_listGroups=value; }
        /// <summary>
        /// Состояние конфигурации в устройстве
        /// </summary>
        public ConfigurationState DeviceConfigurationState { get=>_deviceConfigurationState; set=>_deviceConfigurationState=value; }
        /// <summary>
        /// Свойство для хранения адреса модбас регистра
        /// защиты от записи
        /// </summary>
        public ushort? ModbusAddressForRegistersProtectionFlag { get=>_modbusAddressForRegistersProtectionFlag; set=>_modbusAddressForRegistersProtectionFlag=value; }
        /// <summary>
        /// Свойство для хранения модбас адреса для установки
        /// SlaveId
        /// </summary>
        public ushort ModbusAddressForSlaveId { get=>_modbusAddressForSlaveId; set=>_modbusAddressForSlaveId=value; }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор устройства
        /// </summary>
        /// <param name="id">Id устройства</param>
        /// <param name="name">Название устройства</param>
        public Device(int id,string name)
        {
            // Id is set before LstGroups is created, so the setter finds a null list and only the
            // field is stored.
            Id = id;
            Name = name;
            LstGroups = new List<Group>();
            SlaveId = 0;
            DeviceConfigurationState = ConfigurationState.Unknown;
            // DeviceType starts at 0 rather than null.
            DeviceType = 0;
        }
        #endregion
    }
}
