using System;
using System.Text;


namespace ConfiguratorXmlData
{
    public static class UlongToBinaryStringConverter
    {
        /// <summary>
        /// Always returns exactly 64 characters, most significant bit first, including leading
        /// zeros.
        /// </summary>
        public static string Convert(ulong val)
        {
            var bitsAmount = 8 * sizeof(ulong);    // количество бит в значении

            var converter = new StringBuilder(bitsAmount);

            for (int i = 0; i < bitsAmount; i++)    // вставить каждый бит значения в начало строки
            {
                // Inserting at the front reverses the extraction order, so the lowest bit ends up
                // last.
                converter.Insert(0, val & 1UL);     // получить значение первого бита и добавить его в начало строки
                val >>= 1;          // отбросить первый бит вправо
            }

            return converter.ToString();
        }
    }
}
