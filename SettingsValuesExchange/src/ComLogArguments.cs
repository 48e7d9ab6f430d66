using System.Text;

namespace SettingsValuesExchange
{
    /// <summary>
    /// представляет аргументы для логирования работы com-порта
    /// </summary>
    public class ComLogArguments
    {
        /// <summary>
        /// тип операции 
        /// </summary>
        public LogEntryType OperationType { get; set; }
        /// <summary>
        /// сообщение в кодировке Ascii
        /// </summary>
        public string AsciiBytes { get; set; }
        /// <summary>
        /// сообщение в кодировке Hex
        /// </summary>
        public string HexBytes { get; set; }
        /// <summary>
        /// доп. информация 
        /// </summary>
        public string Info { get; set; }
        /// <summary>
        /// true - в лог запись о ошибке
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Payload for progress code 1 in ReportProgressProcedure. The constructor takes ascii
        /// before hex, but AddMessageIntoComLog receives hex before ascii, so keep that mapping
        /// when passing the parts on.
        /// </summary>
        public ComLogArguments(LogEntryType comOperationType, string asciiBytes, string hexBytes, string info, bool isError = false)
        {
            OperationType = comOperationType;
            AsciiBytes = asciiBytes;
            HexBytes = hexBytes;
            Info = info;
            IsError = isError;
        }
    }
}
