namespace DradeZa.Feed.Infrastructure.Configurations.Monitor;

using System;

/// <summary>
/// Used to provide an extended HashCode for classes where not every property should be taken into the hash code equation.
/// </summary>
public interface IExtendedHashCodeProvider
{
    /// <summary>
    /// Gets the extended hash code.
    /// </summary>
    /// <param name="includeInstanceIdentification">Whether instance specific details should be taken into the hash code equation(e.g. ProcesssId) or not.</param>
    /// <returns></returns>
    Guid GetExtendedHashCode(bool includeInstanceIdentification);
}
