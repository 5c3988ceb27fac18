/*
 * Two enums for navigation placement and user mode, both numbered implicitly from 0.
 */
namespace ServiceContracts.Settings
{
    public enum NavigationPosition
    {
        SideBar,
        Menu,
        MenuInFullscreen
    }
    public enum UserModeDto
    {
        /// <summary>
        /// NotAllowed is 0, so an unset user mode reads as not allowed.
        /// </summary>
        NotAllowed,
        Federation,
        Olympic,
        AdministratorMode,
        CompetitionMode,
        ISU,
        NSK,
        Tech,
        BasicMode,
        OdfUser,
        Confidential,
    }
}
