namespace Renlarex.Dds.Core
{
    using System;

    /// <summary>
    /// Holds the native lock of one entity from construction until Dispose, so it is meant for a
    /// using block around code that needs the entity locked.
    /// </summary>
    public sealed class EntityLock : System.IDisposable
    {
        /// <summary>
        /// The native lock is taken here in the constructor, so the lock is already held once the
        /// object exists.
        /// </summary>
        internal EntityLock(Entity entity) {
            this.entity = entity;
            entity.NativeEntity.Lock();
        }

        public void Dispose() {
            // Clearing the field after unlocking makes a second Dispose a no-op, so the native
            // lock is never released twice.
            if (entity != null) {
                entity.NativeEntity.Unlock();
                entity = null;
            }
        }

        /// <summary>
        /// The object which will be unlocked when this object
        /// is disposed.
        /// </summary>
        private Entity entity;
    }
}
