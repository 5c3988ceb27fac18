using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class InMemoryCacheEntry<TKey, TValue>
    {
        private TValue _value;

        public DateTime LastGet
        {
            get;
            internal set;
        }

        public DateTime LastSet
        {
            get;
            internal set;
        }

        public virtual TKey Key
        {
            get;
            private set;
        }

        public virtual TValue Value
        {
            get
            {
                LastGet = DateTime.UtcNow;
                return _value;
            }
            private set
            {
                LastSet = DateTime.UtcNow;
                LastGet = LastSet;
                _value = value;
            }
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="key">Key of the cached row</param>
        /// <param name="value">cached data</param>
        public InMemoryCacheEntry(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }
    }
}
