using MelbeVex.ExpertLegacy.Interfaces;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Expert;
using Prism.Events;

namespace MelbeVex.ExpertLegacy;

/// <summary>
/// The output side towards the judging system: while active, every echo that the judges' and
/// technical panel's inputs publish is written to the judging system through the TCP client.
/// </summary>
public class ExpertOutput : IExpertOutPut
{
    private readonly IEventAggregator _eventAggregator;
    private IExpertTcpClient _client;
    private SubscriptionToken _echoToken;

    public ExpertOutput(IEventAggregator eventAggregator)
    {
        _eventAggregator = eventAggregator;
    }

    public void Activate(IExpertTcpClient client)
    {
        _client = client;
        _echoToken ??= _eventAggregator.GetEvent<ExpertEchoEvent>().Subscribe(OnEcho, ThreadOption.BackgroundThread);
    }

    public void Deactivate()
    {
        if (_echoToken != null)
        {
            _eventAggregator.GetEvent<ExpertEchoEvent>().Unsubscribe(_echoToken);
            _echoToken = null;
        }

        _client = null;
    }

    private void OnEcho(string message)
    {
        _client?.WriteToExpert(message);
    }
}
