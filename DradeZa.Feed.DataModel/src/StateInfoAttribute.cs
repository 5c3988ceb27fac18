/*
 * Declares a member-less marker attribute that can be placed only on classes.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class StateInfoAttribute : Attribute
{
    public StateInfoAttribute()
    {
    }
}
