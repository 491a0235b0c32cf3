/*
 * Checks whether text is a dotted IPv4 address: exactly four dot-separated parts, each parsing as
 * a byte.
 */
using System.Linq;

namespace Cyriren.Legacy.IP
{
    public static class IpValidator
    {
        public static bool IsIpV4(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                return false;
            }

            var section = ip.Split('.');

            if (section.Length == 4)
            {
                return section.All(r=> byte.TryParse(r, out byte n));
            }
            
            return false;
        }
    }
}
