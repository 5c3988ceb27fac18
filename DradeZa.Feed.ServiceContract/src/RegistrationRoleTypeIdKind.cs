namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Values are explicit, from 1 to 5.
    /// </summary>
    public enum RegistrationRoleTypeIdKind
    {
        /// <summary>
        /// Undefined RegistrationRoleTypeIdKind
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// DISCIPLINE_FUNCTION RegistrationRoleTypeIdKind
        /// </summary>
        DISCIPLINE_FUNCTION = 1,

        /// <summary>
        /// POSITION RegistrationRoleTypeIdKind
        /// </summary>
        POSITION = 2,

        /// <summary>
        /// ROLE RegistrationRoleTypeIdKind
        /// </summary>
        ROLE = 3,

        /// <summary>
        /// POSITIONGROUP RegistrationRoleTypeIdKind
        /// </summary>
        POSITIONGROUP = 4,

        /// <summary>
        /// OFFICIAL RegistrationRoleTypeIdKind
        /// </summary>
        OFFICIAL = 5
    }
}
