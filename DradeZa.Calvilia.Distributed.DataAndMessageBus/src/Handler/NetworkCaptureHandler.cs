/*
 * Reference-counts the DDS library's network capture so that several users can share it. The
 * library's Enable runs only on the first Enable call, and its Disable runs only when the count
 * returns to zero. Start and Stop begin and end a capture for one participant, under the same lock
 * as the counter. Instance lazily creates one shared object under that lock.
 */
using DradeZa.Calvilia.Base.Utility;
using Renlarex.Dds.Domain;
using Renlarex.Utility;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    internal class NetworkCaptureHandler
    {
        #region "Members"
        
        private static NetworkCaptureHandler _instance;
        private static readonly object _instantiationLock = new object();
        /// <summary>
        /// Number of Enable calls not yet matched by Disable; read and written only under
        /// _instantiationLock.
        /// </summary>
        private static int _enabledCount;
        #endregion

        #region Properties
        public static NetworkCaptureHandler Instance
        {
            get {
                lock (_instantiationLock)
                {
                    return _instance ?? (_instance = new NetworkCaptureHandler());
                }
            }
        }

        #endregion

        #region Methods

        public static void Enable()
        {
            lock (_instantiationLock)
            {
                if (_enabledCount == 0)
                {
                    NetworkCapture.Enable();   
                }
                ++_enabledCount;
            }
        }

        public static NetworkCapture Start(DomainParticipant participant, string fileName)
        {
            Guard.ArgumentNotNull(participant, nameof(participant));
            Guard.ArgumentNotNull(fileName, nameof(fileName));
            lock (_instantiationLock)
            {
                return NetworkCapture.Start(participant, fileName);   
            }
        }

        /// <summary>
        /// Stopping a capture disposes it, so the same NetworkCapture is not meant to be used again
        /// afterwards.
        /// </summary>
        public static void Stop(NetworkCapture networkCapture)
        {
            Guard.ArgumentNotNull(networkCapture, nameof(networkCapture));
            lock (_instantiationLock)
            {
                networkCapture.Dispose();   
            }
        }

        public static void Disable()
        {
            lock (_instantiationLock)
            {
                // Checking for a positive count first stops an extra Disable from pushing the
                // count below zero. For example, with two Enables and three Disables, capture is
                // turned off on the second Disable and the third does nothing.
                bool shouldDisable = _enabledCount > 0;
                if (shouldDisable)
                {
                    --_enabledCount;
                }

                if (shouldDisable && _enabledCount == 0)
                {
                    NetworkCapture.Disable();
                }
            }
        }
        
        #endregion
    }
}
