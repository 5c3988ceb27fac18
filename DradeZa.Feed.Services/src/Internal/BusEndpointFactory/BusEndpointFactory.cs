/*
 * Shares one BusNetworkManager among all callers that pass equal bus connection parameters and
 * counts how many hold it. Get maps the parameters to a Guid key, either reusing the key of an
 * equal registered set or adding a new one, and then creates the manager or increments its count.
 * Release looks up the key by object identity and decrements the count. At zero it disposes the
 * manager and removes the key from all three static dictionaries, which are guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Feed.Services.Internal.BusEndpointFactory
{
    internal static class BusEndpointFactory
    {
        private static readonly Dictionary<Guid, BusNetworkManager> _busNetworkManagers = new Dictionary<Guid, BusNetworkManager>();
        private static readonly Dictionary<Guid, BusConnectionParameters> _busConnectionParameters = new Dictionary<Guid, BusConnectionParameters>();
        private static readonly Dictionary<Guid, int> _referenceCounts = new Dictionary<Guid, int>();
        private static readonly object _lock = new object();

        /// <summary>
        /// Only the first element of BusPartitions is compared, so parameter sets that differ only
        /// in later partitions share a manager. First() throws when either set has no partitions.
        /// </summary>
        private static bool Equals(BusConnectionParameters a,
            BusConnectionParameters b)
        {
            return a.BusDomainId == b.BusDomainId && a.BusPartitions.First() == b.BusPartitions.First() &&
                   a.FailoverStratum == b.FailoverStratum && a.BusManagerRoleName == b.BusManagerRoleName &&
                   a.FailoverFailbackMode == b.FailoverFailbackMode;
        }

        /// <summary>
        /// Linear scan over registered parameters; an unmatched set is stored under a new key
        /// before any manager exists for it.
        /// </summary>
        private static Guid GetKey(BusConnectionParameters busConnectionParameters)
        {
            lock (_lock)
            {
                foreach (var kvp in _busConnectionParameters)
                {
                    if (Equals(kvp.Value, busConnectionParameters))
                    {
                        return kvp.Key;
                    }
                }

                var key = Guid.NewGuid();
                _busConnectionParameters.Add(key, busConnectionParameters);

                return key;
            }
        }

        private static Guid GetKey(BusNetworkManager busNetworkManager)
        {
            lock (_lock)
            {
                foreach (var kvp in _busNetworkManagers)
                {
                    if (ReferenceEquals(kvp.Value, busNetworkManager))
                    {
                        return kvp.Key;
                    }
                }

                // Guid.Empty means the manager was not handed out here or has already been fully
                // released; the public Release then does nothing.
                return Guid.Empty;
            }
        }

        private static BusNetworkManager GetBusNetworkManager(Guid key)
        {
            lock (_lock)
            {
                // The first request for a key creates the manager with count 1. For example, two
                // Get calls with equal parameters return the same instance with count 2; the first
                // Release drops it to 1, and the second disposes it.
                if (!_busNetworkManagers.ContainsKey(key))
                {
                    _busNetworkManagers.Add(key, new BusNetworkManager());
                    _referenceCounts.Add(key, 1);
                }
                else
                {
                    _referenceCounts[key]++;
                }

                return _busNetworkManagers[key];
            }
        }

        private static void Release(Guid key, BusNetworkManager busNetworkManager)
        {
            lock (_lock)
            {
                _referenceCounts[key]--;
                if (_referenceCounts[key] <= 0)
                {
                    // Disposal happens under the lock, and removing the parameters too means a
                    // later Get with the same settings gets a new key and a new manager.
                    _busNetworkManagers[key].Dispose();
                    _busNetworkManagers.Remove(key);
                    _referenceCounts.Remove(key);
                    _busConnectionParameters.Remove(key);
                }
            }
        }

        public static BusNetworkManager Get(BusConnectionParameters busConnectionParameters)
        {
            var key = GetKey(busConnectionParameters);
            return GetBusNetworkManager(key);
        }

        public static void Release(BusNetworkManager busNetworkManager)
        {
            var key = GetKey(busNetworkManager);
            if (key != Guid.Empty)
            {
                Release(key, busNetworkManager);
            }
        }

        /// <summary>
        /// Returns a copy keyed by manager instance, so later Get or Release calls do not change
        /// the returned dictionary.
        /// </summary>
        public static IDictionary<BusNetworkManager, int> GetEndpointUsage()
        {
            lock (_lock)
            {
                return _referenceCounts.ToDictionary(kvp => _busNetworkManagers[kvp.Key], kvp => kvp.Value);
            }
        }
    }
}
