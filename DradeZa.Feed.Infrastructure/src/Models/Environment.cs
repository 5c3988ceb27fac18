/*
 * Lists the deployment environments a participant can be configured for, each with Description
 * attribute text. PROD is its own member after Custom, so it has a different value from Production
 * and is not equal to it.
 */
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Environment = DradeZa.Feed.Infrastructure.Models.Environment;

namespace DradeZa.Feed.Infrastructure.Models;

public enum Environment
{
    /// <summary>
    /// Undefined is the first member with value zero, so default(Environment) and any unset field
    /// read as Undefined.
    /// </summary>
    [Description("Not specified: Invalid in any case.")]
    Undefined,
    [Description("Production: Should be used while running or preparing a competition.")]
    Production,
    [Description("Test: Should be used while testing for a competition.")]
    Test,
    [Description("QualityAssurence: Should be used while running integrated test such as UAT.")]
    QualityAssurance,
    [Description("Development: Should be used while developing.")]
    Development,
    [Description("Custom: Should be used in cases if special isolation agains the other environments.")]
    Custom,
    /// <summary>
    /// Short name of the production environment, as staging codes write it.
    /// </summary>
    [Description("Production: Short name of the production environment.")]
    PROD
}
