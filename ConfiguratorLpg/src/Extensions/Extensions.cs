/*
 * Turns a TorrelorNexusDateTime into a DateTime that keeps only its hours, minutes and seconds on
 * a fixed calendar day.
 */
using System;
using ConfiguratorXmlData;

namespace ConfiguratorLpg.Extensions
{
    public static class Extensions
    {
        public static DateTime ConvertToTime(this TorrelorNexusDateTime torrelorNexusDateTime)
        {
            return new DateTime(2010, 1, 1, torrelorNexusDateTime.Hours, torrelorNexusDateTime.Minutes,
                torrelorNexusDateTime.Seconds);
        }
    }
}
