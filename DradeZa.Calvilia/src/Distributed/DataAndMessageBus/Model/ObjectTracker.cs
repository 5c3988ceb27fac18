/*
 * Holds one object of reference type T. RegisterUser returns it whatever user is passed in, and
 * UnregisterUser does nothing.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class ObjectTracker<T> where T : class
    {
        public T Object { get; private set; }

        public T RegisterUser(object user)
        {
            return Object;
        }

        public void UnregisterUser(object user)
        {
        }
        
    }
}
