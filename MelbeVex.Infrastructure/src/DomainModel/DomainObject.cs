/*
 * Gives domain entities equality by identity: a transient object, whose Id equals the default of
 * T, equals only itself, while a persisted one equals any DomainObject<T> with the same Id.
 */
namespace MelbeVex.Infrastructure.DomainModel
{
    public abstract class DomainObject<T>
    {
        private int? _cachedHashcode;

        public virtual T Id { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is DomainObject<T> that)
            {
                return IsTransient() ? ReferenceEquals(this, that) : Id.Equals(that.Id);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // The hash is fixed on the first call, so an object hashed while transient keeps its
            // reference-based hash after it later gets an Id.
            if (_cachedHashcode == null)
            {
                _cachedHashcode = IsTransient() ? base.GetHashCode() : Id.GetHashCode();
            }

            return _cachedHashcode.Value;
        }

        public virtual bool IsTransient()
        {
            return Id.Equals(default(T));
        }
    }
}
