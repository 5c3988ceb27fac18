/*
 * Contracts for team records and team membership. Requests name a team through Identifier, and
 * responses return TeamDto, or TeamDetailsDto for members. DeleteTeamResponse and
 * SaveTeamMembersResponse inherit their requests, so they echo the submitted team and data. The
 * delete response adds the team's participations.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Teams;

public class DeleteTeamRequest
{
    /// <summary>
    /// A public field rather than a property, and it is inherited by DeleteTeamResponse.
    /// </summary>
    public Identifier Id = null!;
}

public class DeleteTeamResponse : DeleteTeamRequest
{
    public IList<string> Participations { get; set; } = null!;
}

public class GetTeamByIdRequest
{
    public Identifier Team { get; set; } = null!;
}

public class GetTeamByIdResponse
{
    public TeamDto Team { get; set; } = null!;
}

public class GetTeamListResponse
{
    public IList<TeamDto> Teams { get; set; } = null!;
}

public class GetTeamMembersRequest
{
    public Identifier Team { get; set; } = null!;
}

public class GetTeamMembersResponse
{
    public TeamDetailsDto Team { get; set; } = null!;
}

public class SaveTeamMembersRequest
{
    public IList<TeamMemberDto> Members { get; set; } = null!;

    public Identifier Team { get; set; } = null!;
}

/// <summary>
/// Adds no members, so it returns the same Members list and Team identifier shape as the request.
/// </summary>
public class SaveTeamMembersResponse : SaveTeamMembersRequest
{
}

public class SaveTeamRequest : Request
{
    public TeamDto Team { get; set; } = null!;
}

public class SaveTeamResponse
{
    public TeamDto Team { get; set; } = null!;
}
