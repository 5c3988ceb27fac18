namespace Renlarex.Dds.NativeInterface.Core
{

using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

/// <summary>
/// Wraps an RENLAREX Connext StatusCondition.
/// </summary>
///
/// <remarks>This class holds a reference to the native condition. Do not use this condition
/// after deleting its associated entity.
/// </remarks>
internal sealed class NativeStatusCondition : NativeCondition
{
    /// <summary>
    /// Uses the status condition the entity already owns, so it must not be used after that entity
    /// is deleted.
    /// </summary>
    public NativeStatusCondition(NativeEntity entity, object managedCondition)
    {
        Handle = ReturnCode.CheckResult(DDS_Entity.get_statuscondition(entity.EntityHandle));
        // A normal handle keeps the managed condition alive for as long as the native side refers
        // to it.
        SetManagedCondition(Handle, managedCondition, System.Runtime.InteropServices.GCHandleType.Normal);
        // Finalization of the handle wrapper is suppressed, and Dispose is empty, so this class
        // never frees the native condition.
        GC.SuppressFinalize(Handle);
    }

    internal DDS_StatusCondition Handle { get; private set; }
    internal override IntPtr ConditionHandle
    {
        get { return ReturnCode.CheckResult(Handle.Ptr); }
    }

    public IntPtr Entity
    {
        get
        {
            return ReturnCode.CheckResult(DDS_StatusCondition.get_entity(Handle));
        }
    }

    /// <summary>
    /// A bit mask of the statuses that trigger this condition; a failing set throws through
    /// CheckResult.
    /// </summary>
    public UInt32 EnabledStatuses
    {
        get
        {
            return DDS_StatusCondition.get_enabled_statuses(Handle);
        }
        set
        {
            ReturnCode.CheckResult(DDS_StatusCondition.set_enabled_statuses(Handle, value));
        }
    }

    internal override void Dispose(bool freeManagedResources)
    {

    }
}
} // End namespace
