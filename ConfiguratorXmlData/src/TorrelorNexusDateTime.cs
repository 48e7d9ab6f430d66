/*
 * Holds a date and time as six byte fields, each sized for a packed 32-bit layout. Seconds take 6
 * bits, minutes 6, hours 5, days 5, months 4 and years 6, the year counted from 2000. An instance
 * can be decoded from four raw bytes, built from a DateTime, or overwritten later through
 * FromDateTime. It renders as "dd.MM.yyyy HH:mm:ss" and can also give each field as a zero-padded
 * bit string of its packed width.
 */
using System;
using System.Linq;
using System.Text;

namespace ConfiguratorXmlData
{
    public class TorrelorNexusDateTime
    {
        public TorrelorNexusDateTime()
        {
        }

        /// <summary>
        /// Joins the bit strings of the four bytes in the order byte3, byte4, byte1, byte2, which
        /// swaps the two 16-bit halves. It then reverses the whole string and reads each field at a
        /// fixed offset. The widths 6+6+5+5+4+6 add up to 32, so the fields cover the whole string
        /// with no gaps or overlaps.
        /// </summary>
        public TorrelorNexusDateTime(byte byte1, byte byte2, byte byte3, byte byte4)
        {
            var bitString = Extensions.ConvertByteIntoBitString(byte3)
                + Extensions.ConvertByteIntoBitString(byte4)
                + Extensions.ConvertByteIntoBitString(byte1)
                + Extensions.ConvertByteIntoBitString(byte2);
            bitString = Extensions.Reverse(bitString);

            Seconds = Extensions.ConvertBitStringIntoByteInBackOrder(bitString, 0, 6);
            Minutes = Extensions.ConvertBitStringIntoByteInBackOrder(bitString, 6, 6);
            Hours = Extensions.ConvertBitStringIntoByteInBackOrder(bitString, 12, 5);
            Days = Extensions.ConvertBitStringIntoByteInBackOrder(bitString, 17, 5);
            Months = Extensions.ConvertBitStringIntoByteInBackOrder(bitString, 22, 4);
            Years = Extensions.ConvertBitStringIntoByteInBackOrder(bitString, 26, 6);
        }

        /// <summary>
        /// Years keeps only the offset from 2000, so 2024 is stored as 24. The 6-bit YearsBitString
        /// covers offsets 0 to 63.
        /// </summary>
        public TorrelorNexusDateTime(DateTime dateTime)
        {
            Seconds = (byte)dateTime.Second;
            Minutes = (byte)dateTime.Minute;
            Hours = (byte)dateTime.Hour;
            Days = (byte)dateTime.Day;
            Months = (byte)dateTime.Month;
            Years = (byte)(dateTime.Year - 2000);
        }

        public byte Seconds { get; set; }

        public byte Minutes { get; set; }

        public byte Hours { get; set; }

        public byte Days { get; set; }

        public byte Months { get; set; }

        public byte Years { get; set; }

        /// <summary>
        /// Pads each part to two digits; for example Hours 7, Minutes 5, Seconds 30 gives
        /// "07:05:30".
        /// </summary>
        public string TimeString
        {
            get
            {
                var builder = new StringBuilder();

                if (Hours < 10)
                    builder.Append("0" + Hours);
                else
                    builder.Append(Hours.ToString());

                builder.Append(":");

                if (Minutes < 10)
                    builder.Append("0" + Minutes);
                else
                    builder.Append(Minutes.ToString());

                builder.Append(":");

                if (Seconds < 10)
                    builder.Append("0" + Seconds);
                else
                    builder.Append(Seconds.ToString());

                return builder.ToString();
            }
        }

        public string DateTimeString
        {
            get
            {
                var builder = new StringBuilder();

                if (Days < 10)
                    builder.Append("0" + Days);
                else
                    builder.Append(Days.ToString());

                builder.Append(".");

                if (Months < 10)
                    builder.Append("0" + Months);
                else
                    builder.Append(Months.ToString());

                builder.Append(".");

                // Rebuilds the full year from the offset with a text prefix: Years 7 becomes
                // "2007" and Years 24 becomes "2024".
                if (Years < 10)
                    builder.Append("200" + Years);
                else
                    builder.Append("20" + Years);

                builder.Append(" ");
                builder.Append(TimeString);

                return builder.ToString();
            }
        }

        /// <summary>
        /// Uses the same mapping as the DateTime constructor, but overwrites the fields of an
        /// existing instance in place.
        /// </summary>
        public void FromDateTime(DateTime dateTime)
        {
            Seconds = (byte)dateTime.Second;
            Minutes = (byte)dateTime.Minute;
            Hours = (byte)dateTime.Hour;
            Days = (byte)dateTime.Day;
            Months = (byte)dateTime.Month;
            Years = (byte)(dateTime.Year - 2000);
        }

        /// <summary>
        /// Each bit-string property pads its field to the width used by the four-byte constructor,
        /// for example Seconds 5 gives "000101". Joined together, the six strings make 32
        /// characters.
        /// </summary>
        public string SecondsBitString
        {
            get { return Convert.ToString(Seconds, 2).PadLeft(6, '0'); }
        }

        public string MinutesBitString
        {
            get { return Convert.ToString(Minutes, 2).PadLeft(6, '0'); }
        }

        public string HoursBitString
        {
            get { return Convert.ToString(Hours, 2).PadLeft(5, '0'); }
        }

        public string DaysBitString
        {
            get { return Convert.ToString(Days, 2).PadLeft(5, '0'); }
        }

        public string MonthsBitString
        {
            get { return Convert.ToString(Months, 2).PadLeft(4, '0'); }
        }

        public string YearsBitString
        {
            get { return Convert.ToString(Years, 2).PadLeft(6, '0'); }
        }

        /// <summary>
        /// Перегружает метод базового класса для вывода на экран значения свойства
        /// </summary>
        public override string ToString()
        {
            // Gives the full date and time, for example "05.03.2024 14:07:09".
            return DateTimeString;
        }
    }
}
