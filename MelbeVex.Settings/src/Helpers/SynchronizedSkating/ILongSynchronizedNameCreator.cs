namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

/// <summary>
/// A long-name creator for synchronized skating elements; LongSynchronizedNameSelector tries each
/// of them in turn.
/// </summary>
public interface ILongSynchronizedNameCreator : ILongNameCreator
{
}
