/*
 * Holds a data writer's protocol settings in settable properties so they can be changed and turned
 * back into a DataWriterProtocol. The public constructor copies the values from an existing
 * policy. Callers then set what they need, and Build passes the builder itself to the
 * DataWriterProtocol constructor.
 */
namespace Renlarex.Dds.Core.Policy
{
using System;

public sealed class DataWriterProtocolBuilder
{
    // --- Constructor: ---------------------------------------------

    public DataWriterProtocolBuilder(DataWriterProtocol data)
    {
        // Reading data here means a null argument throws NullReferenceException before any value
        // is copied; no other check is made.
        this.VirtualGuid = data.VirtualGuid;
        this.RtpsObjectId = data.RtpsObjectId;
        this.PushOnWrite = data.PushOnWrite;
        this.DisablePositiveAcks = data.DisablePositiveAcks;
        this.DisableInlineKeyhash = data.DisableInlineKeyhash;
        this.SerializeKeyWithDispose = data.SerializeKeyWithDispose;
        this.PropagateAppAckWithNoResponse = data.PropagateAppAckWithNoResponse;
        // The nested reliable-writer settings are wrapped in their own builder instead of being
        // kept as the policy value, so they are edited through RtpsReliableWriter and handed on
        // with this builder when Build runs.
        this.RtpsReliableWriter = new RtpsReliableWriterProtocolBuilder(data.RtpsReliableWriter);
        this.InitialVirtualSequenceNumber = data.InitialVirtualSequenceNumber;
    }

    /// <summary>
    /// Only code inside the assembly can use this constructor. It sets nothing, so every property
    /// starts at its type's default value.
    /// </summary>
    internal DataWriterProtocolBuilder()
    {
    }

    // --- VirtualGuid: ---------------------------------------------

    public Core.Guid VirtualGuid
    {
        get;

        set;
    }

    // --- RtpsObjectId: --------------------------------------------

    public uint RtpsObjectId
    {
        get;

        set;
    }

    // --- PushOnWrite: ---------------------------------------------

    public bool PushOnWrite
    {
        get;

        set;
    }

    // --- DisablePositiveAcks: -------------------------------------

    public bool DisablePositiveAcks
    {
        get;

        set;
    }

    // --- DisableInlineKeyhash: ------------------------------------

    public bool DisableInlineKeyhash
    {
        get;

        set;
    }

    // --- SerializeKeyWithDispose: ---------------------------------

    public bool SerializeKeyWithDispose
    {
        get;

        set;
    }

    // --- PropagateAppAckWithNoResponse: ---------------------------

    public bool PropagateAppAckWithNoResponse
    {
        get;

        set;
    }

    // --- RtpsReliableWriter: --------------------------------------

    public RtpsReliableWriterProtocolBuilder RtpsReliableWriter
    {
        get;

        set;
    }

    // --- InitialVirtualSequenceNumber: ----------------------------

    public long InitialVirtualSequenceNumber
    {
        get;

        set;
    }

    // --- Build: ---------------------------------------------------

    public DataWriterProtocol Build()
    {
        // Each call creates a new DataWriterProtocol from this builder. Nothing in this class
        // stops Build being called more than once.
        return new DataWriterProtocol(this);
    }
}

}
