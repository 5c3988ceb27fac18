/*
 * Holds the native-side layout of a BasePerformance sample and copies values between it and the
 * managed object. ToNative writes each managed field into its native wrapper using the same bound
 * as the plugin's dynamic type, and FromNative reads the fields back. Both methods stop after the
 * key fields when keysOnly is set. Initialize prepares only the required members, and Destroy
 * frees the optional members first and releases the required strings only on a full destroy.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    using Renlarex.Dds.NativeInterface.TypePlugin;

    public struct BasePerformanceUnmanaged : INativeTopicType<BasePerformance>
    {
        /// <summary>
        /// There is one field for each plugin member, in id order 0 to 21. Optional strings share
        /// the NativeString type and differ only in the Optional calls made on them.
        /// </summary>
        private NativeString Type;
        private NativeString Subtype;
        private NativeString Current;
        private NativeString Diff;
        private NativeString Min;
        private NativeString Max;
        private NativeString Average;
        private NativeString Position;
        private NativeString Group;
        private NativeString Duration;
        private NativeString Distance;
        private NativeString Gap;
        private NativeString Speed;
        private NativeString Acceleration;
        /// <summary>
        /// Optional nested structs use the managed-optional wrapper, while the optional ints Rank
        /// and Quality use the unmanaged-optional one.
        /// </summary>
        private NativeManagedOptional Location;
        private NativeUnmanagedOptional Rank;
        private NativeString Status;
        private int DisplayOrder;
        private NativeString ReferenceParticipantId;
        private NativeUnmanagedOptional Quality;
        private NativeManagedOptional Timestamp;
        private NativeSeq Details;

        /// <summary>
        /// Only the three required strings (bound 20), DisplayOrder (reset to 0) and Details (0 and
        /// bound int.MaxValue) are set up here; the optional wrappers stay at their struct
        /// defaults.
        /// </summary>
        public void Initialize(bool allocatePointers = true,
        bool allocateMemory = true)
        {
            Type.Initialize(20,
            allocateMemory);

            Subtype.Initialize(20,
            allocateMemory);

            Current.Initialize(20,
            allocateMemory);

            DisplayOrder = 0;
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void FromNative(BasePerformance sample, bool keysOnly = false)
        {
            sample.Type = Type.FromNative();

            sample.Subtype = Subtype.FromNative();

            sample.DisplayOrder = DisplayOrder;
            // Type, Subtype and DisplayOrder are the plugin's key members, so a keys-only read
            // stops here and leaves every other sample field as it was.
            if (keysOnly)
            {
                return;
            }

            sample.Current = Current.FromNative();

            sample.Diff = Diff.FromNativeOptional();

            sample.Min = Min.FromNativeOptional();

            sample.Max = Max.FromNativeOptional();

            sample.Average = Average.FromNativeOptional();

            sample.Position = Position.FromNativeOptional();

            sample.Group = Group.FromNativeOptional();

            sample.Duration = Duration.FromNativeOptional();

            sample.Distance = Distance.FromNativeOptional();

            sample.Gap = Gap.FromNativeOptional();

            sample.Speed = Speed.FromNativeOptional();

            sample.Acceleration = Acceleration.FromNativeOptional();

            {
                BaseLocation out_Location;
                Location.FromNative<BaseLocation, BaseLocationUnmanaged>(out out_Location);
                sample.Location = out_Location;
            }

            sample.Rank = Rank.FromNative<int>();

            sample.Status = Status.FromNativeOptional();

            sample.ReferenceParticipantId = ReferenceParticipantId.FromNativeOptional();

            sample.Quality = Quality.FromNative<int>();

            {
                BaseDateTime out_Timestamp;
                Timestamp.FromNative<BaseDateTime, BaseDateTimeUnmanaged>(out out_Timestamp);
                sample.Timestamp = out_Timestamp;
            }

            // The sample's existing Details collection is passed in rather than a new one being
            // assigned.
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void ToNative(BasePerformance sample, bool keysOnly = false)
        {
            // Each required string is checked just before it is written, so a null Subtype throws
            // after Type has already been written.
            if (sample.Type == null)
            {
                throw new System.ArgumentNullException("Type", "Non-optional string Type cannot be null.");
            }

            Type.ToNative(sample.Type, 20);

            if (sample.Subtype == null)
            {
                throw new System.ArgumentNullException("Subtype", "Non-optional string Subtype cannot be null.");
            }

            Subtype.ToNative(sample.Subtype, 20);

            // DisplayOrder is a plain int key with no null case, so it is copied directly, before
            // the keysOnly return.
            DisplayOrder = sample.DisplayOrder;
            if (keysOnly)
            {
                return;
            }

            if (sample.Current == null)
            {
                throw new System.ArgumentNullException("Current", "Non-optional string Current cannot be null.");
            }

            Current.ToNative(sample.Current, 20);

            // Optional strings skip the null check and go to the Optional call together with their
            // bound, which is 20 for most of them.
            Diff.ToNativeOptional(sample.Diff, 20);

            Min.ToNativeOptional(sample.Min, 20);

            Max.ToNativeOptional(sample.Max, 20);

            Average.ToNativeOptional(sample.Average, 20);

            Position.ToNativeOptional(sample.Position, 20);

            Group.ToNativeOptional(sample.Group, 20);

            Duration.ToNativeOptional(sample.Duration, 10);

            Distance.ToNativeOptional(sample.Distance, 20);

            Gap.ToNativeOptional(sample.Gap, 20);

            Speed.ToNativeOptional(sample.Speed, 20);

            Acceleration.ToNativeOptional(sample.Acceleration, 20);

            Location.ToNative<BaseLocation, BaseLocationUnmanaged>(sample.Location);

            Rank.ToNative<int>(sample.Rank);

            Status.ToNativeOptional(sample.Status, 20);

            ReferenceParticipantId.ToNativeOptional(sample.ReferenceParticipantId, 40);

            Quality.ToNative<int>(sample.Quality);

            Timestamp.ToNative<BaseDateTime, BaseDateTimeUnmanaged>(sample.Timestamp);

            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        /// <summary>
        /// With optionalsOnly true, only the optional members and the flag-aware Details, Location
        /// and Timestamp calls run. With false, Type, Subtype and Current are freed as well, and
        /// DisplayOrder has nothing to release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            Diff.Destroy();

            Min.Destroy();

            Max.Destroy();

            Average.Destroy();

            Position.Destroy();

            Group.Destroy();

            Duration.Destroy();

            Distance.Destroy();

            Gap.Destroy();

            Speed.Destroy();

            Acceleration.Destroy();

            Location.Destroy<BaseLocation, BaseLocationUnmanaged>(optionalsOnly);

            Rank.Destroy(optionalsOnly);

            Status.Destroy();

            ReferenceParticipantId.Destroy();

            Quality.Destroy(optionalsOnly);

            Timestamp.Destroy<BaseDateTime, BaseDateTimeUnmanaged>(optionalsOnly);

            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }

            Type.Destroy();

            Subtype.Destroy();

            Current.Destroy();
        }
    }
}
