namespace ServiceContracts
{
    /// <summary>
    /// Base of every hub request. It carries no fields of its own, so a plain Request stands for a
    /// call without arguments.
    /// </summary>
    public class Request
    {
    }
}
