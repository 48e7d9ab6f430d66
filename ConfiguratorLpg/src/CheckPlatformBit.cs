using System;

namespace ConfiguratorLpg
{
    /// <summary>
    /// Разрядность операционной системы.
    /// </summary>
    public static class CheckPlatformBit
    {
        /// <summary>
        /// True на 64-разрядной операционной системе.
        /// </summary>
        public static bool is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
