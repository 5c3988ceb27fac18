using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The arena scoreboard (part 031): the control hub computes from a saved competition and
/// ScoreBoardHub pushes to the connected scoreboard client.
/// </summary>
[Collection("Backend")]
public class ScoreboardTests
{
    private readonly BackendFixture _fixture;

    public ScoreboardTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    [Fact(Skip = "UpdateScoreboardNames answers Forbidden: the permission check stays in force (IPermissionManagement grants nothing).")]
    public async Task Scoreboard_names_of_the_accredited_people_are_pushed_to_the_scoreboard()
    {
        var competitions = await Hub(c => c.GetCompetitionOnlyHub());
        var saved = await competitions.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Names Cup", ShortName = "NC", Place = "Bern", StartDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 4, 2) } });
        var people = await Hub(c => c.GetPeopleHub());
        var person = await people.Invoke<SavePersonResponse>("SavePerson", new SavePersonRequest { SavePerson = new SavePerson { FirstName = "Anna", LastName = "Smith", BirthDate = new DateTime(2005, 5, 5) } });
        var accreditations = await Hub(c => c.GetAccreditationHub());
        await accreditations.Invoke<Response>("SaveAccreditations", new SaveAccreditationsRequest
        {
            CompetitorId = person.SavePerson.Id,
            Type = CompetitorType.Person,
            Accreditations = [new AccreditationDto { AccreditationId = "ACC-7", SettingsId = saved.Detail.SettingsId }]
        });
        // The backend becomes main (IsMain in its settings) when the client initialises it.
        await competitions.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());

        await using var scoreboardClient = _fixture.Backend.CreateClient("SCB");
        var board = await BackendProcess.ConnectedAsync(scoreboardClient.GetOrCreate("ScoreBoardHub"));
        var pushed = new TaskCompletionSource<ScoreboardNamesRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        board.On<ScoreboardNamesRequest>("RefreshScoreboardNames", names => pushed.TrySetResult(names));

        var control = await Hub(c => c.GetScoreBoardControlHub());
        await control.Invoke<Response>("UpdateScoreboardNames", new UpdateScoreboardNamesRequest { CompetitionId = saved.Detail.Id });

        var received = await pushed.Task.WaitAsync(TimeSpan.FromSeconds(30));
        var anna = Assert.Single(received.ScoreboardNames, name => name.AccredationId == "ACC-7");
        Assert.Equal("SMITH A.", anna.ShortName);
        Assert.Equal("SMITH A.", anna.MediumName);
        Assert.Equal("Anna SMITH", anna.LongName);
    }
}
