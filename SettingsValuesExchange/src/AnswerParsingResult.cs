namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет результат разбора ответа устройства
    /// </summary>
    public class AnswerParsingResult
    {
        /// <summary>
        /// Outcome of parsing one device answer. Callers log ResultMessage and flag the log entry
        /// as an error when IsSuccessful is false.
        /// </summary>
        public AnswerParsingResult(string resultMessage, bool isSuccessful)
        {
            ResultMessage = resultMessage;
            IsSuccessful = isSuccessful;
        }

        /// <summary>
        /// результат разбора ответа устройства
        /// </summary>
        public string ResultMessage { get; set; }
        /// <summary>
        /// успешна ли была обработка ответа устройства
        /// </summary>
        public bool IsSuccessful { get; set; }
    }
}
