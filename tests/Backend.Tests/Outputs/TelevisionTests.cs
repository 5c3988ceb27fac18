using Microsoft.AspNetCore.SignalR;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using ServiceContracts.Television;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// Television graphics (part 035) are a licensed feature: without a licence the control hub
/// refuses the user interface.
/// </summary>
[Collection("Backend")]
public class TelevisionTests
{
    private readonly BackendFixture _fixture;

    public TelevisionTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Television_control_is_refused_without_the_television_licence()
    {
        var hub = await BackendProcess.ConnectedAsync(_fixture.Client.GetTelevisionControlHub());

        var refused = await Assert.ThrowsAnyAsync<Exception>(() => hub.Invoke<ServiceContracts.Response>("Clear", new ClearRequest { Clear = ClearType.All }));

        Assert.Contains("Forbidden", refused.Message);
    }
}
