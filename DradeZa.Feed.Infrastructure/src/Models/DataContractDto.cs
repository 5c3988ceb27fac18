using System;
using System.Reflection;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A loaded data contract assembly with its names and version.
/// </summary>
public class DataContractDto
{
    public Assembly DataContractAssembly { get; set; }

    public string FullName { get; set; }

    public string Name { get; set; }

    public Version ContractVersion { get; set; }
}
