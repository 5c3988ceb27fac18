/*
 * Exceptions whose messages name the missing section, or the missing column and its section; the
 * document indexer throws the section one.
 */
using System;

namespace CPDocument.Next.Exceptions
{
    public class CpSectionNotFoundException : Exception
    {
        public CpSectionNotFoundException(string section) : base("Section \"" + section + "\" does not exist.")
        {
        }
    }

    public class CpColumnNotFoundException : Exception
    {
        public CpColumnNotFoundException(string section, string column) : base("Column \"" + column + "\" does not exist in section \"" + section + "\".")
        {
        }
    }
}
