namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// HIERARCHY is 1 and SESSION is 2.
    /// </summary>
    public enum Rel_TournamentNode_TournamentNodeTypeKind
    {
        /// <summary>
        /// Undefined Rel_TournamentNode_TournamentNodeType
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// HIERARCHY Rel_TournamentNode_TournamentNodeType
        /// </summary>
        HIERARCHY = 1,

        /// <summary>
        /// SESSION Rel_TournamentNode_TournamentNodeType
        /// </summary>
        SESSION =2
    }
}
