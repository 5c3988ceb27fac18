namespace DDSMonitoring
{
    using System;

    using Renlarex.Types;

    #region DataWriterShmemRefTransferModeSettings

    /// <summary>
    /// Settings that configure the writer for shared memory transfer mode.
    /// </summary>
    public class DataWriterShmemRefTransferModeSettings : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<DataWriterShmemRefTransferModeSettings>
    {
        /// <summary>
        /// Controls whether the DataWriter toggles a bit in the shared memory segment
        /// to mark a data buffer as being written.
        /// </summary>
        public bool enable_data_consistency_check { get; set; } = default(bool);

        /// <summary>
        /// Whether to initialize the data loaned to the DataWriter.
        /// </summary>
        public bool initialize_data { get; set; } = default(bool);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataWriterShmemRefTransferModeSettings()
        {
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public DataWriterShmemRefTransferModeSettings(
        bool enable_data_consistency_check,
        bool initialize_data)
        {
            // Both flags are plain bools, so every constructor path yields an independent
            // instance.
            this.enable_data_consistency_check = enable_data_consistency_check;
            this.initialize_data = initialize_data;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DataWriterShmemRefTransferModeSettings(DataWriterShmemRefTransferModeSettings other)
        {
            // A null source leaves both flags false, the same state the default constructor gives.
            if (other == null)
            {
                return;
            }
            this.enable_data_consistency_check = other.enable_data_consistency_check;
            this.initialize_data = other.initialize_data;
        }

        public object Clone() => new DataWriterShmemRefTransferModeSettings(this);

        /// <summary>
        /// Hashes exactly the two flags that Equals compares; a new field must be added to both.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            hash.Add(this.enable_data_consistency_check);
            hash.Add(this.initialize_data);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Two instances are equal only when both flags match; null is never equal.
        /// </summary>
        public bool Equals(DataWriterShmemRefTransferModeSettings other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return this.enable_data_consistency_check.Equals(other.enable_data_consistency_check)
            && this.initialize_data.Equals(other.initialize_data)
            ;
        }

        /// <summary>
        /// Objects of any other type become null through the as cast and compare unequal.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as DataWriterShmemRefTransferModeSettings);

        public override string ToString() => DataWriterShmemRefTransferModeSettingsSupport.Instance.ToString(this);
    }
    #endregion // DataWriterShmemRefTransferModeSettings
}
