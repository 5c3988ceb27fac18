/*
 * Header collection enumerable as strings, with values indexed and removed by header name.
 */
using System.Collections.Generic;

namespace DradeZa.HttpOvtp
{
    public interface IHttpHeaders : IEnumerable<string>
    {
        string this[string headerName] { get; set; }
        void Remove(string headerName);
    }
}
