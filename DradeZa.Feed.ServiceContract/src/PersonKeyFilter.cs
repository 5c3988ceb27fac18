/*
 * Wraps the PersonId key of a Person. The filter and a Person convert into each other implicitly,
 * and only that key is copied.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class PersonKeyFilter: ITransportTypeFilter<Person>
    {
        [Key]
        [Bound(40)]
        public string PersonId { get; set; } = string.Empty;


        public PersonKeyFilter() { }

        public PersonKeyFilter(Person transport)
        {
            PersonId = transport.PersonId;
        }


        /// <summary>
        /// Returns a new Person rather than any earlier instance, so fields other than PersonId are
        /// not carried over.
        /// </summary>
        public Person ToTransport()
        {
            Person transport = new Person();
            transport.PersonId = PersonId;
            return transport;
        }

        public static implicit operator Person (PersonKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator PersonKeyFilter (Person transport)
        {
            return new PersonKeyFilter(transport);
        }

    }
}
