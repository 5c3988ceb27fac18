namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the basic structure for normal services.
/// </summary>
internal interface I_InternalService : I_Service { }

/// <summary>
/// Represents the basic structure of a service.
/// </summary>
internal interface I_Service { }

/// <summary>
/// Provides the capabilities for extended services.
/// Extended services are not normally used by all participants. 
/// Therefore they can be requested from the IExtendedServiceFactory in case they are needed.
/// </summary>
public interface IExtendedService
{
}
