/*
 * Holds a BaseStart in native form: an int Order that acts as the key, optional strings, two
 * optional bools and three sequences whose elements convert through BaseActorUnmanaged,
 * BaseElementUnmanaged and BaseExtensionUnmanaged. ToNative and FromNative copy Order first and
 * stop there when keysOnly is set; otherwise every member goes through its optional or sequence
 * call. Initialize prepares only Order and the three sequences.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseStartUnmanaged : INativeTopicType<BaseStart> {
        private int Order;
        private NativeString Bib;
        private NativeString Position;
        private NativeString PositionGroup;
        private NativeString Row;
        private NativeString StartTime;
        private NativeString Color;
        private NativeString FactoredPercentage;
        private NativeString Class;
        private NativeString Role;
        private NativeString UniformNumber;
        /// <summary>
        /// The optional bools are kept in NativeUnmanagedOptional rather than a plain bool and are
        /// converted with the generic calls typed as bool.
        /// </summary>
        private NativeUnmanagedOptional IsStarting;
        private NativeUnmanagedOptional IsGoalKeeper;
        private NativeSeq RelatedParticipants;
        private NativeString Card;
        private NativeString Status;
        private NativeSeq PlannedElements;
        private NativeSeq Details;

        public void Destroy(bool optionalsOnly) {
            // Every string member is optional, so there is no required part to skip and no early
            // return. The strings are released whether or not optionalsOnly is set, and the flag
            // is only forwarded to the optional bools and the sequences.
            Bib.Destroy();
            Position.Destroy();
            PositionGroup.Destroy();
            Row.Destroy();
            StartTime.Destroy();
            Color.Destroy();
            FactoredPercentage.Destroy();
            Class.Destroy();
            Role.Destroy();
            UniformNumber.Destroy();
            IsStarting.Destroy(optionalsOnly);
            IsGoalKeeper.Destroy(optionalsOnly);
            RelatedParticipants.Destroy<BaseActor, BaseActorUnmanaged>(optionalsOnly);
            Card.Destroy();
            Status.Destroy();
            PlannedElements.Destroy<BaseElement, BaseElementUnmanaged>(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
        }

        public void FromNative(BaseStart sample, bool keysOnly = false) {
            sample.Order = this.Order;
            if (keysOnly) {
                return;
            }
            sample.Bib = Bib.FromNativeOptional();
            sample.Position = Position.FromNativeOptional();
            sample.PositionGroup = PositionGroup.FromNativeOptional();
            sample.Row = Row.FromNativeOptional();
            sample.StartTime = StartTime.FromNativeOptional();
            sample.Color = Color.FromNativeOptional();
            sample.FactoredPercentage = FactoredPercentage.FromNativeOptional();
            sample.Class = Class.FromNativeOptional();
            sample.Role = Role.FromNativeOptional();
            sample.UniformNumber = UniformNumber.FromNativeOptional();
            sample.IsStarting = IsStarting.FromNative<bool>();
            sample.IsGoalKeeper = IsGoalKeeper.FromNative<bool>();
            // Fills the sample's own RelatedParticipants collection, which is not reassigned here;
            // PlannedElements and Details work the same way with their element types.
            this.RelatedParticipants.FromNative<BaseActor, BaseActorUnmanaged>(sample.RelatedParticipants, false);
            sample.Card = Card.FromNativeOptional();
            sample.Status = Status.FromNativeOptional();
            this.PlannedElements.FromNative<BaseElement, BaseElementUnmanaged>(sample.PlannedElements, false);
            this.Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.Order = 0;
            // The upper argument for all three sequences is 2147483647, which is int.MaxValue. The
            // strings and optional bools are not initialized here.
            this.RelatedParticipants.Initialize<BaseActor, BaseActorUnmanaged>(0, 2147483647, allocateMemory);
            this.PlannedElements.Initialize<BaseElement, BaseElementUnmanaged>(0, 2147483647, allocateMemory);
            this.Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, 2147483647, allocateMemory);
        }

        public void ToNative(BaseStart sample, bool keysOnly = false) {
            this.Order = sample.Order;
            // Key-only conversion writes Order and nothing else, so no optional or sequence member
            // is read from the sample.
            if (keysOnly) {
                return;
            }
            // Nothing below is null-checked, since every string is optional. The bounds appear
            // only in these calls: 10 for Bib, Row, Color, FactoredPercentage, Class and Card, 40
            // for Position, PositionGroup and Role, 12 for StartTime, 20 for Status and 5 for
            // UniformNumber. Changing a member's bound means changing its number here.
            Bib.ToNativeOptional(sample.Bib, 10);
            Position.ToNativeOptional(sample.Position, 40);
            PositionGroup.ToNativeOptional(sample.PositionGroup, 40);
            Row.ToNativeOptional(sample.Row, 10);
            StartTime.ToNativeOptional(sample.StartTime, 12);
            Color.ToNativeOptional(sample.Color, 10);
            FactoredPercentage.ToNativeOptional(sample.FactoredPercentage, 10);
            Class.ToNativeOptional(sample.Class, 10);
            Role.ToNativeOptional(sample.Role, 40);
            UniformNumber.ToNativeOptional(sample.UniformNumber, 5);
            IsStarting.ToNative<bool>(sample.IsStarting);
            IsGoalKeeper.ToNative<bool>(sample.IsGoalKeeper);
            this.RelatedParticipants.ToNative<BaseActor, BaseActorUnmanaged>(sample.RelatedParticipants, false);
            Card.ToNativeOptional(sample.Card, 10);
            Status.ToNativeOptional(sample.Status, 20);
            this.PlannedElements.ToNative<BaseElement, BaseElementUnmanaged>(sample.PlannedElements, false);
            this.Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }
}
