namespace DradeZa.Calvilia.Base.Logging.Interface
{
    /// <summary>
    /// Records the messages a component receives (input) and sends (output).
    /// </summary>
    public interface ILoggingSpyHandler : ILoggingHandler
    {
        void InputMessage(string message);

        void OutputMessage(string message);
    }
}
