/*
 * Adapts a WebHeaderCollection to IHttpHeaders. Headers are read, written and removed by name, and
 * enumeration yields header names, not their values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;

namespace DradeZa.HttpOvtp
{
    internal class WebHeadersWrapper : IHttpHeaders, IEnumerable<string>
    {
        private readonly NameValueCollection _headers;

        public WebHeadersWrapper(WebHeaderCollection headers)
        {
            // WebHeaderCollection derives from NameValueCollection, so the same instance is stored
            // here and every change made through this wrapper reaches it directly.
            _headers = headers;
        }

        public string this[string headerName]
        {
            get => _headers[headerName];
            set => _headers[headerName] = value;
        }

        public void Remove(string headerName)
        {
            _headers.Remove(headerName);
        }

        public IEnumerator<string> GetEnumerator()
        {
            foreach (string key in _headers.Keys)
                yield return key;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _headers.Keys.GetEnumerator();
        }
    }
}
