/*
 * Lists the unicast addresses of every network interface whose status is Up, as strings split by
 * address family. GetIpAddresses is lazy, and each public method filters it and materialises the
 * result with ToList. Each call therefore enumerates the interfaces again and returns a snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DradeZa.Feed.Infrastructure.Interfaces;

// ReSharper disable once CheckNamespace
namespace DradeZa.Feed.Services.Internal.NIC_Filter
{
    public class NIC_Reader : INIC_Reader
    {
        #region Methods

        private IEnumerable<IPAddress> GetIpAddresses()
        {
            return NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(x => x.OperationalStatus == OperationalStatus.Up)
                .SelectMany(x => x.GetIPProperties().UnicastAddresses)
                .Select(x => x.Address);
        }
        #endregion

        #region Publics

        /// <summary>
        /// InterNetwork selects IPv4 addresses; the results are the string forms that
        /// NIC_FilterService matches by prefix.
        /// </summary>
        public IEnumerable<string> GetAvailableIpV4Addresses()
        {
            return GetIpAddresses()
                .Where(x => x.AddressFamily == AddressFamily.InterNetwork)
                .Select(x => x.ToString())
                .ToList();
        }

        /// <summary>
        /// IPAddress.ToString appends a "%" scope suffix to IPv6 addresses that carry a non-zero
        /// scope id, such as link-local ones.
        /// </summary>
        public IEnumerable<string> GetAvailableIpV6Addresses()
        {
            return GetIpAddresses()
                .Where(x => x.AddressFamily == AddressFamily.InterNetworkV6)
                .Select(x => x.ToString())
                .ToList();
        }

        #endregion
    }
}
