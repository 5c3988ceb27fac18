using Castle.MicroKernel.Registration;
using MelbeVex.Infrastructure.Common.Permissions;

// Test host: the backend program as MelbeVex.Backend.AutoStart composes it, with an
// IPermissionManagement of the tests' own registered before the modules. It grants what its command
// line names:
//   --grant-mode=<UserMode> --grant=<PermissionForFeature>[,<PermissionForFeature>...]
// and passes the other arguments on to the program.
var mode = UserMode.NotAllowed;
var features = new HashSet<PermissionForFeature>();
var rest = new List<string>();
foreach (var arg in args)
{
    if (arg.StartsWith("--grant-mode="))
        mode = Enum.Parse<UserMode>(arg["--grant-mode=".Length..]);
    else if (arg.StartsWith("--grant="))
        features.UnionWith(arg["--grant=".Length..].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<PermissionForFeature>));
    else
        rest.Add(arg);
}

MelbeVex.Backend.AutoStart.Program.Run(rest.ToArray(), container =>
    container.Register(Component.For<IPermissionManagement>().Instance(new TestGrant(mode, features))));

internal sealed class TestGrant(UserMode mode, ISet<PermissionForFeature> features) : IPermissionManagement
{
    public UserMode GetUserMode() => mode;

    public IDictionary<PermissionForFeature, bool> GetUserPermissions() =>
        Enum.GetValues<PermissionForFeature>().ToDictionary(feature => feature, IsFeaturePurchased);

    public bool IsFeaturePurchased(PermissionForFeature permissionForFeature) => features.Contains(permissionForFeature);

    public DateTime? GetExpirationDate() => null;
}
