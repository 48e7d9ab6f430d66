using System.Collections.Generic;

namespace ConfiguratorXmlData
{
    /// <summary>
    /// Класс проекта конфигуратора, может содержать
    /// несколько устройств
    /// </summary>
    public class ConfiguratorXmlProject
    {
        #region Поля
        /// <summary>
        /// Название проекта
        /// </summary>
        private string _name;
        /// <summary>
        /// Описание проекта
        /// </summary>
        private string _description;
        /// <summary>
        /// Лист устройств проекта
        /// </summary>
        private List<Device> _listDevices;
        /// <summary>
        /// Тип проекта
        /// </summary>
        private ProjectType _type;
        #endregion
        #region Свойства
        /// <summary>
        /// Название проекта
        /// </summary>
        public string Name { get => _name; set => _name = value; }

        /// <summary>
        /// Описание проекта
        /// </summary>
        public string Description { get => _description; set => _description = value; }
        /// <summary>
        /// Лист устройств проекта
        /// </summary>
        public List<Device> LstDevices { get => _listDevices; set => _listDevices = value; }
        /// <summary>
        /// Тип проекта
        /// </summary>
        public ProjectType Type { get => _type; set => _type = value; }
        #endregion
        #region Конструкторы
        #region ConfiguratorXmlProject
        /// <summary>
        /// Конструктор класса проекта XML
        /// конфигуратора
        /// </summary>
        /// <param name="name">Название проекта</param>
        /// <param name="description">Описание проекта</param>
        /// <param name="type">Тип проекта</param>
        public ConfiguratorXmlProject(string name, string description, ProjectType type)
        {
            Name = name;
            Description = description;
            // Every new project starts with an empty, non-null device list, so devices can be
            // added at once; the setter can still replace it with null or another list.
            LstDevices = new List<Device>();
            // Name, description and type are stored as given; nothing here checks for null or
            // empty values.
            Type = type;
        }
        #endregion
        #endregion
    }
}
