using System;

namespace MelbeVex.Ui.Shell.Properties {
    /// <summary>
    /// Flags: values combine bitwise, so each member is a distinct power of two.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Default is 1 | 2 | 4 = 7; InstantiatedNoFixedConstructorSignature is not part of it.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags {
        /// <summary>
        /// Default marks only the entity itself, not its members.
        /// </summary>
        Default = Itself,
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,
        /// <summary>Entity marked with attribute and all its members considered used</summary>
        WithMembers = Itself | Members
    }
}
