using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Extensions;
using ServiceContracts.Print;

namespace MelbeVex.Print.Installer
{
    /// <summary>
    /// Resolves the section creators of a report. A report is created with its PrintTable and the
    /// object it is built for (competition event, category, segment, competitor); for every section
    /// interface the creator whose OrisCode attribute lists the PrintTable, else the first of the
    /// table's section codes for that object (PrintTableExt.GetSectionCodes), is built with those
    /// arguments. Without such a creator, a creator without OrisCode attribute whose constructor
    /// takes the given arguments is the default. With neither, the section stays unset (null).
    /// </summary>
    public class OrisSelector : ISubDependencyResolver
    {
        /// <summary>
        /// The values a report is created for.
        /// </summary>
        private static readonly Type[] SubjectTypes =
        {
            typeof(PrintTable), typeof(CompetitionEvent), typeof(Category), typeof(Segment), typeof(Competitor)
        };

        private readonly IKernel _kernel;

        public OrisSelector(IKernel kernel)
        {
            _kernel = kernel;
        }

        public bool CanResolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
        {
            if (dependency.TargetType == null || !dependency.TargetType.IsInterface) return false;
            if (GetArguments(context).OfType<PrintTable>().Any() == false) return false;
            // Only services whose creators take report arguments are chosen here; every other
            // service resolves the usual way.
            return GetImplementations(dependency.TargetType).Any(TakesReportArguments);
        }

        public object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
        {
            var arguments = GetArguments(context).ToList();
            PrintTable printTable = arguments.OfType<PrintTable>().First();
            var implementations = GetImplementations(dependency.TargetType)
                .Where(TakesReportArguments)
                .Where(type => CanConstructFrom(type, arguments))
                .ToList();
            // The requested table first, then the codes its sections are made with for the
            // report's subject (PrintTableExt.GetSectionCodes).
            PrintTable chosenCode = printTable.GetSectionCodes(arguments)
                .Prepend(printTable)
                .FirstOrDefault(code => implementations.Any(type => GetOrisCodes(type).Contains(code)), printTable);
            Type chosen = implementations.FirstOrDefault(type => GetOrisCodes(type).Contains(chosenCode))
                          ?? implementations.FirstOrDefault(type => type.GetCustomAttribute<OrisCodeAttribute>() == null);
            if (chosen == null) return null;

            // The arguments go by name as given to the report factory, and by type for
            // constructors that name them otherwise; a creator chosen by a section code gets that
            // code as its table.
            var resolveArguments = new Arguments();
            foreach (KeyValuePair<object, object> argument in context.AdditionalArguments)
            {
                resolveArguments.Add(argument.Key, argument.Value is PrintTable ? chosenCode : argument.Value);
            }
            foreach (Type subjectType in SubjectTypes)
            {
                object value = subjectType == typeof(PrintTable) ? chosenCode : arguments.FirstOrDefault(subjectType.IsInstanceOfType);
                if (value != null && !resolveArguments.Contains(subjectType)) resolveArguments.Add(subjectType, value);
            }
            return _kernel.Resolve(chosen, resolveArguments);
        }

        private static IEnumerable<object> GetArguments(CreationContext context)
        {
            if (context?.AdditionalArguments == null) return Enumerable.Empty<object>();
            return context.AdditionalArguments.Select(argument => argument.Value).Where(value => value != null);
        }

        private IEnumerable<Type> GetImplementations(Type service)
        {
            return _kernel.GetHandlers(service)
                .Select(handler => handler.ComponentModel.Implementation)
                .Where(type => type != null && !type.IsAbstract)
                .Distinct();
        }

        private static IEnumerable<PrintTable> GetOrisCodes(Type type)
        {
            return type.GetCustomAttribute<OrisCodeAttribute>()?.PrintTables ?? Enumerable.Empty<PrintTable>();
        }

        /// <summary>
        /// Section creators carry OrisCode attributes or are built for a report's values.
        /// </summary>
        private static bool TakesReportArguments(Type type)
        {
            return type.GetCustomAttribute<OrisCodeAttribute>() != null
                   || type.GetConstructors().Any(constructor => constructor.GetParameters().Length > 0
                       && constructor.GetParameters().All(parameter => SubjectTypes.Contains(parameter.ParameterType)));
        }

        /// <summary>
        /// A creator fits when one of its constructors takes nothing but values among the
        /// report's arguments.
        /// </summary>
        private static bool CanConstructFrom(Type type, IList<object> arguments)
        {
            return type.GetConstructors().Any(constructor => constructor.GetParameters()
                .All(parameter => arguments.Any(argument => parameter.ParameterType.IsInstanceOfType(argument))));
        }
    }
}
