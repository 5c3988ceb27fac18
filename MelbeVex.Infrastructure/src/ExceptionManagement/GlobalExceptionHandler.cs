/*
 * Turns an unhandled ASP.NET Core request exception into a problem-details JSON response.
 * TryHandleAsync logs the exception, then derives three things from it independently: an error
 * code from the type table via ResolveErrorCode, an HTTP status from MapToStatusCode and a client
 * message from ReplaceMessage. ResolveErrorCode is public and static, so the SignalR hub filter
 * reports the same codes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Exception;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NHibernate;
using NHibernate.Exceptions;

namespace MelbeVex.Infrastructure.ExceptionManagement;

public class GlobalExceptionHandler : IExceptionHandler
{
    /// <summary>
    /// Keyed by exact runtime type, with lookups walking up the base-type chain, so the
    /// System.Exception entry acts as the catch-all. Codes are not in numeric order, so check which
    /// codes are already taken before adding one.
    /// </summary>
    private static readonly Dictionary<Type, string> _codes = new()
    {
        
        { typeof(System.Exception),                          "E0000" },
        { typeof(AddPersonToCoupleCategoryException),        "E0001" },
        { typeof(CompetitorResultAlreadyLocked),                "E0002" },
        { typeof(ObjectNotFoundException),                   "E0003" },
        { typeof(EntryWithdrawnCanNotBeSetException),        "E0004" },
        { typeof(ConstraintViolationException),              "E0005" },
        { typeof(EntryCanNotBeDeletedException),             "E0006" },
        { typeof(PrintPathException),                        "E0007" },
        { typeof(PrinterNotFoundException),                  "E0008" },
        { typeof(ListToolStarterWatcherException),           "E0009" },
        { typeof(SaveSegmentException),                      "E0010" },
        { typeof(EntryDoesNotMatchException),                "E0011" },
        { typeof(EntryParticipationDoesNotMatch),            "E0012" },
        { typeof(SaveCoupleMissingManOrWomanOrBothException),"E0013" },
        { typeof(SaveCoupleContainOnlyOneManAndOneWomanException), "E0014" },
        { typeof(SaveCoupleSamePersonInBothRolesException),  "E0024" },
        { typeof(StartListWithSameNumbers),                  "E0015" },
        { typeof(DtConfigNonTeamCompetitionException),       "E0016" },
        { typeof(DtConfigException),                         "E0017" },
        { typeof(PrintSystemVariableException),              "E0018" },
        { typeof(SegmentNotFoundException),                  "E0019" },
        { typeof(CompetitorResultNotFoundException),         "E0020" },
        { typeof(SaveCategoryException),                     "E0021" },
        { typeof(ListToolStarterException),                     "E0022" },
        { typeof(SkatingArchiveException),                     "E0023" },
    };

    /// <summary>
    /// Always returns true, so the exception counts as handled here and no later handler runs.
    /// </summary>
    public async ValueTask<bool> TryHandleAsync(
        HttpContext httpContext,
        System.Exception exception,
        CancellationToken token)
    {
        var logger = httpContext.RequestServices.GetRequiredService<ILogger<GlobalExceptionHandler>>();
        logger.LogError(exception, "Unhandled exception");

        var errorCode = ResolveErrorCode(exception);
        var statusCode = MapToStatusCode(exception);

        // Type is the status-code page base address with the numeric status appended, for example
        // 404 for a missing segment.
        var problem = new ProblemDetails
        {
            Title = "An error occurred.",
            Detail = ReplaceMessage(exception),
            Status = (int)statusCode,
            Type = "https://httpstatuses.com/" + (int)statusCode
        };

        // Clients read the application code from the errorCode extension member, for example E0019
        // for SegmentNotFoundException.
        problem.Extensions["errorCode"] = errorCode;

        httpContext.Response.StatusCode = problem.Status.Value;
        httpContext.Response.ContentType = "application/problem+json";

        await httpContext.Response.WriteAsJsonAsync(problem, token);
        return true;
    }

    /// <summary>
    /// Walks up from the runtime type. StartListWithSameNumbers matches E0015 directly, while an
    /// unmapped ArgumentException climbs through SystemException to Exception and gets E0000. Every
    /// exception type derives from System.Exception, so that table entry ends the loop before the
    /// fallback return.
    /// </summary>
    public static string ResolveErrorCode(System.Exception ex)
    {
        var type = ex.GetType();

        while (type != null)
        {
            if (_codes.TryGetValue(type, out var code))
                return code;

            type = type.BaseType;
        }

        return "E0000";
    }

    /// <summary>
    /// FormatException and its subclasses get a fixed message in place of their own text, and all
    /// other messages pass through unchanged.
    /// </summary>
    private static string ReplaceMessage(System.Exception ex)
    {
        if (ex is FormatException)
        {
            return  "Application error will be ignored and processing will continue.";
        }
        
        return ex.Message;
    }
    
    
    /// <summary>
    /// Uses type patterns, so subclasses of a listed type map the same way. Anything unlisted
    /// becomes 500, including mapped domain exceptions such as SaveSegmentException.
    /// </summary>
    private static HttpStatusCode MapToStatusCode(System.Exception ex)
    {
        return ex switch
        {
            ObjectNotFoundException => System.Net.HttpStatusCode.NotFound,
            SegmentNotFoundException => System.Net.HttpStatusCode.NotFound,
            CompetitorResultNotFoundException => System.Net.HttpStatusCode.NotFound,
            ConstraintViolationException => System.Net.HttpStatusCode.BadRequest,
            FormatException => System.Net.HttpStatusCode.BadRequest,
            _ => System.Net.HttpStatusCode.InternalServerError
        };
    }
}
