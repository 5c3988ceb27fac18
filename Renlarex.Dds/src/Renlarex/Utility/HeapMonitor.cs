using System;
using System.IO;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Utility
{
    /// <summary>
    /// Monitors DDS heap usage.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Calling <see cref="Enable"/> turns on heap monitoring. At any point after you have enabled heap
    /// monitoring, you can call <see cref="TakeSnapshot()"/> to capture the current DDS heap usage.
    /// </para>
    /// <para>
    /// You can take multiple snapshots and later compare them to see if heap usage has changed. A call to
    /// <see cref="Pause"/> will pause all heap memory allocation data collection, and a <see cref="Resume"/>
    /// will resume data collection that has been paused.
    /// </para>
    /// <para>
    /// Note that the heap memory allocation data contained in the snapshot only includes heap memory
    /// allocated by DDS, and not heap memory allocated by the user application.
    /// </para>
    /// </remarks>
    public sealed class HeapMonitor : IDisposable
    {
        /// <summary>
        /// A single process-wide instance. It is null before Enable and after Dispose, and no
        /// locking is done.
        /// </summary>
        private static HeapMonitor instance;

        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        /// <exception cref="System.Exception">If <see cref="Enable"/> has not been called</exception>
        public static HeapMonitor Instance => instance ?? throw new Exception("Accessing HeapMonitor instance before Enable()");

        /// <summary>
        /// Enables heap monitoring.
        /// </summary>
        /// <returns>The instance of this class</returns>
        public static HeapMonitor Enable()
        {
            // Repeated Enable calls return the existing instance without enabling monitoring a
            // second time.
            if (instance == null)
            {
                // The instance is assigned before the native enable. If that enable throws, the
                // instance still remains set.
                instance = new HeapMonitor();
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_enable_heap_monitoring());
            }

            return instance;
        }

        /// <summary>
        /// Disables heap monitoring.
        /// </summary>
        public void Dispose()
        {
            // The native disable result is ignored, and the instance is cleared so that a later
            // Enable starts over.
            GlobalFunctions.NDDS_Utility_disable_heap_monitoring();
            instance = null;
        }

        /// <summary>
        /// Takes a snapshot of the heap state captured by the heap monitor.
        /// </summary>
        /// <remarks>
        /// The resulting file will be created under a temporary directory. This snapshot will not
        /// show the data nor values of each allocation point.
        /// </remarks>
        public Snapshot TakeSnapshot()
        {
            // GetTempFileName creates a new empty file every call. Snapshot files are never
            // deleted here.
            return TakeSnapshot(Path.GetTempFileName(), false);
        }

        /// <summary>
        /// Takes a snapshot of the heap state captured by the heap monitor.
        /// </summary>
        public Snapshot TakeSnapshot(string filename, bool printDetails)
        {
            using (CString str = (CString)filename)
            {
                // The return code of this native call is not checked. A failed write only shows up
                // later, when Snapshot parses the file.
                GlobalFunctions.NDDS_Utility_take_heap_snapshot((IntPtr)str, printDetails.ToNative());
            }

            return new Snapshot(filename);
        }

        /// <summary>
        /// Causes all heap memory allocation data collection to be paused.
        /// </summary>
        public void Pause()
        {
            ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_pause_heap_monitoring());
        }

        /// <summary>
        /// Causes all paused heap memory allocation data collection to be resumed.
        /// </summary>
        public void Resume()
        {
            ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_resume_heap_monitoring());
        }

        /// <summary>
        /// Private, so Enable is the only way to get an instance.
        /// </summary>
        private HeapMonitor()
        {
        }

        /// <summary>
        /// Represents a snapshot of the DDS heap usage.
        /// </summary>
        public class Snapshot : IComparable<Snapshot>, IEquatable<Snapshot>
        {
            internal Snapshot(string fileName)
            {
                // The file is read once here, and only the usage figure is kept.
                CurrentHeapUsage = Parse(fileName);
            }

            /// <summary>
            /// Gets the current heap usage.
            /// </summary>
            public ulong CurrentHeapUsage { get; }

            /// <summary>
            /// Expects the fourth line to look like "label:number". For example, "current:1024"
            /// gives 1024. A shorter file or a non-numeric value throws.
            /// </summary>
            private static ulong Parse(string fileName)
            {
                string line = string.Empty;
                using (var sr = new StreamReader(fileName))
                {
                    // Read up to the fourth line
                    for (var i = 1; i <= 4; ++i)
                    {
                        line = sr.ReadLine();
                    }

                    string[] split = line.Split(':');
                    // ulong.Parse accepts surrounding whitespace, but text after a second colon is
                    // dropped by split[1].
                    return ulong.Parse(split[1]);
                }
            }

            /// <summary>
            /// Compares this instance to a <see cref="Snapshot"/>.
            /// </summary>
            /// <param name="snapshot">A snapshot to compare to this instance</param>
            public int CompareTo(Snapshot snapshot)
            {
                // Snapshots are ordered only by current heap usage. A null argument throws
                // NullReferenceException.
                return CurrentHeapUsage.CompareTo(snapshot.CurrentHeapUsage);
            }

            /// <summary>
            /// Indicates whether this instance and a specified object are equal.
            /// </summary>
            /// <param name="snapshot">The object to compare to this instance</param>
            /// <returns>true if this object returns the same value as this instance when the Compare method is called</returns>
            public bool Equals(Snapshot snapshot)
            {
                // Equality follows CompareTo, so two snapshots from different files are equal when
                // their usage matches.
                return (CompareTo(snapshot) == 0);
            }

            /// <summary>
            /// Returns the string version of a snapshot.
            /// </summary>
            public override string ToString()
            {
                return CurrentHeapUsage.ToString();
            }

            /// <summary>
            /// Returns the hash code of this object.
            /// </summary>
            public override int GetHashCode()
            {
                // The cast keeps only the low 32 bits, but equal usage still gives an equal hash.
                return (int)CurrentHeapUsage;
            }
        }
    }
}
