using System.Collections.Generic;

namespace ConfiguratorXmlData
{
   
    /// <summary>
    /// Группа уставок
    /// </summary>
    public class Group
    {
        #region Поля
        private int _id;
        private string _name;
        private int _deviceId;
        private List<Setting> _lstSettings;
        #endregion
        #region Свойства
        /// <summary>
        /// Название группы
        /// </summary>
        public string Name { get => _name; set => _name = value; }

        /// <summary>
        /// Соответвие id группы адресу в устройстве
        /// </summary>
        public int Id {
            set
            {
                // Changing the id rewrites GroupId in every current setting; the settings'
                // DeviceId is left to Device.Id.
                this._id = value;
                if (LstSettings == null)
                    return;
                foreach (Setting s in LstSettings)
                {
                    s.GroupId = _id;
                }
            }
            get
            {
                return this._id;
            }
        }
        /// <summary>
        /// Id устройства в которм нахоится группа
        /// </summary>
        public int DeviceId { get => _deviceId; set => _deviceId = value; }
        /// <summary>
        /// Лист уставок
        /// </summary>
        public List<Setting> LstSettings { get => _lstSettings; set => _lstSettings = value; }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор базового класса
        /// </summary>
        /// <param name="id">id группы</param>
        /// <param name="name">Имя группы</param>
        public Group(int id,string name)
        {
            // Id is assigned before the settings list exists, so nothing is propagated here.
            Id = id;
            Name = name;
            // Stays -1 until Device.Id or a direct assignment sets it.
            DeviceId = -1;
            LstSettings = new List<Setting>();
        }
        #endregion
        #region Методы
        /// <summary>
        /// Удаление уставки из группы
        /// </summary>
        /// <param name="settingId">Id удаляемой уставки</param>
        public void DeleteSetting(int settingId)
        {
            // Only the first setting with a matching id is removed, and an unknown id leaves the
            // list unchanged. LstSettings must not be null.
            for (int i = 0; i < LstSettings.Count; i++)
            {
                if (LstSettings[i].Id == settingId)
                {
                    LstSettings.Remove(LstSettings[i]);
                    return;
                }
            }
        }
        /// <summary>
        /// Копирование группы
        /// </summary>
        /// <returns>Копия группы</returns>
        public Group Copy()
        {
            // The copy keeps the original Id, so two groups share it until the caller changes one.
            Group newGroup = new Group(Id, Name + "(копия)")
            {
                DeviceId = DeviceId
            };

            foreach (Setting setting in LstSettings)
            {
                newGroup.LstSettings.Add(setting.Copy());
            }

            return newGroup;
        }
        #endregion
    }
}
