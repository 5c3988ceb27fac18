/*
 * Lets hubs be mapped from a runtime Type instead of a generic argument, by closing the
 * framework's generic MapHub overload over that type with reflection.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using System.Reflection;

namespace MelbeVex.Backend.AutoStart
{
    internal static class MapHubExtensions
    {
        /// <summary>
        /// Picks the generic overload taking just endpoints and pattern; Single throws when the
        /// type is first used if zero or several overloads match.
        /// </summary>
        private static readonly MethodInfo MapHubGenericMethod = typeof(HubEndpointRouteBuilderExtensions)
            .GetMethods(BindingFlags.Public | BindingFlags.Static)
            .Single(m =>
                m.Name == nameof(HubEndpointRouteBuilderExtensions.MapHub) &&
                m.IsGenericMethodDefinition &&
                m.GetParameters().Length == 2);

        public static void MapHub(
            this IEndpointRouteBuilder endpoints,
            Type hubType,
            string pattern)
        {
            // Throws if hubType does not satisfy the method's generic constraints.
            var method = MapHubGenericMethod.MakeGenericMethod(hubType);

            method.Invoke(
                obj: null,
                parameters: [endpoints, pattern]);
        }
    }
}
