/*
 * Gathers mapping error messages as MappingException entries so that several errors can be
 * reported together. ThrowIfAny throws the collector itself once at least one message was added,
 * and does nothing while the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.DataImport.Infrastructure.Exceptions
{
    public class ExceptionCollector : Exception
    {
        private readonly IList<MappingException> _list;

        public ExceptionCollector()
        {
            _list = new List<MappingException>();
        }

        public void Add(string message)
        {
            _list.Add(new MappingException(message));
        }

        public IReadOnlyList<MappingException> Exceptions => (IReadOnlyList<MappingException>)_list;

        public void ThrowIfAny()
        {
            if (_list.Any())
            {
                // The caller catches an ExceptionCollector and reads every message through
                // Exceptions.
                throw this;
            }
        }
    }
}
