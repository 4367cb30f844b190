using System;
using System.Management;

namespace EvriNia.L
{
    /// <summary>
    /// Reads machine facts through WMI.
    /// </summary>
    public class WmiHandler
    {
        /// <summary>
        /// This PC's id: the UUID of its computer system product, or an empty string when WMI
        /// has none.
        /// </summary>
        public static string GetPcId()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct"))
            {
                foreach (ManagementObject product in searcher.Get())
                {
                    return (string)product["UUID"];
                }
            }
            return String.Empty;
        }
    }
}
