// Stand-in for the RyHardWare library (the maker's hardware information helpers).
using System.Linq;
using System.Net.NetworkInformation;

namespace RyHardWare
{
    public static class Network
    {
        /// <summary>
        /// This machine's MAC addresses, sorted and joined with ",".
        /// </summary>
        public static string GetMacs()
        {
            try
            {
                return string.Join(",", NetworkInterface.GetAllNetworkInterfaces()
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .Where(m => m.Length > 0 && m.Trim('0').Length > 0)
                    .Distinct()
                    .OrderBy(m => m));
            }
            catch
            {
                return "";
            }
        }
    }
}
