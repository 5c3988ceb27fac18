/*
 * Editable form of AllocationSettings: the public constructor copies the initial, maximum and
 * incremental counts, setters change them freely, and Build turns the builder into new settings.
 */
using System;
using ArgumentException = System.ArgumentException;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;
using IDisposable = System.IDisposable;

#pragma warning disable 1591

namespace Renlarex.Dds.Core.Policy {
    public sealed class AllocationSettingsBuilder {
        public AllocationSettingsBuilder(AllocationSettings data) {
            InitialCount = data.InitialCount;
            MaxCount = data.MaxCount;
            IncrementalCount = data.IncrementalCount;
        }

        /// <summary>
        /// Internal construction starts all three counts at zero.
        /// </summary>
        internal AllocationSettingsBuilder() { }

        public int InitialCount { get; set; }
        public int MaxCount { get; set; }
        public int IncrementalCount { get; set; }

        public AllocationSettings Build() => new AllocationSettings(this);
    }
}
