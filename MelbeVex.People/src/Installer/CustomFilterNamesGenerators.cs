/*
 * Stops Windsor from resolving INamesGenerator with the CoachNamesGenerator implementation, while
 * other services are left to default handler selection.
 */
namespace MelbeVex.People.Installer
{
    using System;
    using System.Linq;
    using AdditionalNames;
    using Castle.MicroKernel;
    using Infrastructure.Common.NamesGenerators;

    /// <summary>
    /// Filter Handlers for specific services
    /// </summary>
    public class CustomFilterNamesGenerators : IHandlersFilter
    {

        public bool HasOpinionAbout(Type service)
        {
            return service == typeof(INamesGenerator);
        }

        public IHandler[] SelectHandlers(Type service, IHandler[] handlers)
        {
            // The match is on the exact, case-sensitive class name, so every other implementation
            // stays resolvable.
            return handlers.Where(handler => !handler.ComponentModel.Implementation.Name.Equals("CoachNamesGenerator")).ToArray();
        }
    }
}
