/*
 * Attribute placed on enum members to give the order GetOrder returns.
 */
using System;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

[AttributeUsage(AttributeTargets.Field)]
public class EnumOrderAttribute : Attribute {
    public int Order { get; set; }
}
