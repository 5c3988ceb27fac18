using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Dds = Renlarex.Dds;
using Renlarex.Dds.Core.Policy;

namespace Renlarex.Utility {
    /*****************************************************************************************//**
        * @brief Contains the options for initializing a Network Capture object.
        *
        * To initialize a Network Capture object, you can pass a file name and an instance of
        * NetworkCaptureParams to @ref NetworkCapture.Enable "NetworkCapture.Enable()". The
        * NetworkCaptureParams class contains all the properties available to control how the
        * Network Capture behaves when interacting with Capture Files.
        *
        * For backwards compatibility, a default constructor is provided to set all the properties
        * that are set by DDS_Utility_NetworkCaptureParams_INITIALIZER.
        *********************************************************************************************/
    public class NetworkCaptureParams : IEquatable<NetworkCaptureParams>
    {
        /*******************************************************//**
         * @brief Content type flags that should be stored in the capture file.
         *
         * Specifies the content that should be stored in the capture file.
         *********************************************************/
        //vvvvvv----- WARNING: Enum fields are hand-coded -----vvvvvv
        [Flags]
        public enum ContentKind
        {
            /// Unknown content.
            None = 0,
            /// Plaintext content.
            Default = 0,
            /// User plaintext content.
            User = 1,
            /** 
             * @brief The network traffic that is encrypted using the Secure DataWriter/DataReader
             * and encoded by RTPS */
            Encrypted = 2,
            /// All of the above.
            All = 3,
        }


        /// <summary>
        /// Default and All are both 3, meaning Out | In. In ContentKind, None and Default are both
        /// 0, and All is User | Encrypted.
        /// </summary>
        [Flags]
        public enum TrafficKind
        {
            /// None.
            None = 0,
            /// Outgoing.
            Out = 1,
            /// Incoming.
            In = 2,
            /// Outgoing and Incoming.
            Default = 3,
            /// All.
            All = 3,
        }
        //^^^^^^----- WARNING: Enum fields are hand-coded -----^^^^^^


        /// List of the names of the transports to be dumped.
        public IList<string> Transports { get; set; }
        /// Controls the type of DDS content to be dumped.
        public ContentKind DroppedContent { get; set; }
        /// Controls the direction of network traffic to be dumped.
        public TrafficKind Traffic { get; set; }
        /// Controls whether encrypted samples should be decrypted.
        public bool ParseEncryptedContent { get; set; }
        /// Environment for checkpoint thread.
        public ThreadSettings CheckpointThreadSettings { get; set; }
        /// Size of queue used to hold capture frames to write to file.
        public int FrameQueueSize { get; set; }


        /**
         * @brief Constructs a new instance of NetworkCaptureParams.
         */
        public NetworkCaptureParams()
        {
            Dds.NativeInterface.Generated.NDDS_Utility_NetworkCaptureParams_t native;
            NDDS_Utility_NetworkCaptureParams_t.initialize(out native);

            try
            {
                Transports = CStringSeq.FromNative(ref native.transports).ToList();
                // The native ints are cast without checks, so values outside the declared flags
                // are kept as they are.
                DroppedContent = (ContentKind)native.dropped_content;
                Traffic = (TrafficKind)native.traffic;
                ParseEncryptedContent = GlobalHelpers.FromNative(native.parse_encrypted_content);
                CheckpointThreadSettings = new ThreadSettings(ref native.checkpoint_thread_settings);
                FrameQueueSize = native.frame_queue_size;
            }
            finally
            {
                // Finalize runs even if a copy above throws, so the native sequence and thread
                // settings set up by initialize are always released. Transports has already been
                // copied into a new managed list by ToList.
                NDDS_Utility_NetworkCaptureParams_t.finalize(ref native);
            }
        }


        /// <summary>
        /// Transports and CheckpointThreadSettings must be set before this is called. A null
        /// CheckpointThreadSettings throws here.
        /// </summary>
        internal void ToNative(ref Dds.NativeInterface.Generated.NDDS_Utility_NetworkCaptureParams_t native)
        {
            CStringSeq.ToNative(this.Transports, ref native.transports);
            native.dropped_content = (int)this.DroppedContent;
            native.traffic = (int)this.Traffic;
            native.parse_encrypted_content = GlobalHelpers.ToNative(this.ParseEncryptedContent);
            this.CheckpointThreadSettings.ToNative(ref native.checkpoint_thread_settings);
            native.frame_queue_size = this.FrameQueueSize;
        }


        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Only the number of transports is hashed, not their names. This stays consistent with
            // Equals, because equal sequences have equal counts, but lists of the same length
            // always share this part of the hash.
            hashCode.Add(Transports.Count);
            hashCode.Add(DroppedContent);
            hashCode.Add(Traffic);
            hashCode.Add(ParseEncryptedContent);
            hashCode.Add(CheckpointThreadSettings);
            hashCode.Add(FrameQueueSize);
            return hashCode.ToHashCode();
        }


        public override bool Equals(object other)
        {
            // The as cast yields null for any other type, so the result is false.
            return Equals(other as NetworkCaptureParams);
        }


        public bool Equals(NetworkCaptureParams other)
        {
            // No == operator is defined on this class, so this is a reference check against null.
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual compares in order with the default string comparer, so ["a","b"] and
            // ["b","a"] are not equal, and names differing only in case are not equal. A null
            // Transports on either side throws.
            return
                Transports.SequenceEqual(other.Transports) &&
                DroppedContent == other.DroppedContent &&
                Traffic == other.Traffic &&
                ParseEncryptedContent == other.ParseEncryptedContent &&
                CheckpointThreadSettings.Equals(other.CheckpointThreadSettings) &&
                FrameQueueSize == other.FrameQueueSize;
        }
    }
}
