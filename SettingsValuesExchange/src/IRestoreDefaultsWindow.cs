namespace SettingsValuesExchange
{
    /// <summary>
    /// Окно восстановления значений по умолчанию
    /// </summary>
    public interface IRestoreDefaultsWindow
    {
        /// <summary>
        /// Шаг прогресс-бара на каждую записанную настройку
        /// </summary>
        void ProgressBarPerformStep();
    }
}
