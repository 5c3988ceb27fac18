using System;
using System.Linq;
using System.Reflection;
using Castle.Core;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Installer;

/// <summary>
///     Descendant of the default IComponentSelector that gets the name via the main arguments given to the Create method
///     or, without such an argument, falls back to the default selection
/// </summary>
public class ComponentByNameSelectorOdf : DefaultTypedFactoryComponentSelector
{
    /// <summary>
    /// Passes each call argument to the container keyed by its declared parameter type; if two
    /// parameters share a type, only the first is kept.
    /// </summary>
    protected override Arguments GetArguments (MethodInfo method, object[] arguments)
    {
        if (arguments == null)
        {
            return null;
        }
        //add all arguments in signature to additional arguments dictionary
        ParameterInfo[] info = method.GetParameters();
        Arguments dicArguments = new();
        for (var i = 0; i < info.Length; i++)
        {
            // The length check lets the call carry fewer arguments than the method declares.
            if (!dicArguments.Contains(info[i].ParameterType) && arguments.Length > i)
            {
                dicArguments.Add(info[i].ParameterType, arguments[i]);
            }
        }

        return dicArguments;
    }

    protected override string GetComponentName (MethodInfo method, object[] arguments)
    {
        // Calls without arguments, or whose first argument is not an OdfMessageParameter, fall
        // back to default name-based selection.
        if (arguments.Length < 1)
        {
            return base.GetComponentName(method, arguments);
        }

        var migMessage = arguments[0] as OdfMessageParameter;
        if (migMessage == null)
        {
            return base.GetComponentName(method, arguments);
        }
        
        //Selection is based on the first incomming parameter
        string fullMessageType = $"{migMessage.MessageType}";
        // For example, DT_PARTIC_TEAMS with IsConfigTeam becomes "PARTICTEAMSTeam".
        string messageType = fullMessageType.Replace("DT_", string.Empty).Replace("_", string.Empty) + (migMessage.IsConfigTeam ? "Team" : string.Empty);

        string creatorType = method.Name.Replace("MessageCreator", string.Empty).Replace("Create", string.Empty);
        // For example, method CreateCategoryMessageCreator yields "Category", giving a component
        // named like "RANKINGMessageCategory"; registrations must follow this naming exactly.
        return $"{messageType}Message{creatorType}";
    }
}
