/*
 * Declares a marker attribute with no members, usable only on classes.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class RealTimeAttribute : Attribute
{
    public RealTimeAttribute()
    {
    }
}
