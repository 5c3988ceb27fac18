/*
 * Names under which the bootstrapper registers its three exception policies.
 */
namespace MelbeVex.Ui.Infrastructure.ExceptionHandling
{
  public class PolicyNames
  {
    public const string UiPolicy = "UI Policy";
    public const string UnhandledException = "Unhandled Policy";
    public const string ServicePolicy = "Service Policy";
  }
}
