using System.Linq;
using System.Net.NetworkInformation;

namespace Core.Security
{
    public static class Info
    {
        /// <summary>
        /// Endereços físicos (MAC) das placas de rede desta máquina, em hexadecimal maiúsculo sem separadores.
        /// </summary>
        public static string[] GetEnderecosFisicos()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Select(n => n.GetPhysicalAddress().ToString())
                .Where(a => a != "" && a.Any(c => c != '0'))
                .ToArray();
        }
    }
}
