/*
 * DefaultQosProvider binds the shared QoS provider logic to the participant factory's native
 * provider. ReloadProfiles refreshes the base state first and then the factory's native profiles.
 * Lock returns a disposable guard that holds the factory lock.
 */
namespace Renlarex.Dds.NativeInterface.Core
{
using System.Threading;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

internal sealed class DefaultQosProvider : NativeQosProvider {
    internal DefaultQosProvider() : base(DomainParticipantFactory.Instance.Native.QosProvider) {
    }

    internal override void ReloadProfiles()
    {
        base.ReloadProfiles();
        DomainParticipantFactory.Instance.Native.ReloadProfiles();
    }

    private protected override ILock Lock()
    {
        return new ParticipantFactoryLock();
    }

    /// <summary>
    /// The constructor takes the factory lock and Dispose releases it, so a using block scopes the
    /// lock.
    /// </summary>
    private class ParticipantFactoryLock : ILock
    {
        internal ParticipantFactoryLock()
        {
            DomainParticipantFactory.Instance.Native.Lock();
        }

        public void Dispose()
        {
            DomainParticipantFactory.Instance.Native.Unlock();
        }
    }
}
} // End namespace
