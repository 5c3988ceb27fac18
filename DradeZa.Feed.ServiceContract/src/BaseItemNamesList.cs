/*
 * Groups the names under which one item is shown, as a value object with a copy, a hash and
 * equality over its four members. The default constructor makes every member non-null. The copy
 * constructor copies each name and each additional title through their own copy constructors.
 * Equals and GetHashCode compare and hash the three names by the names' own equality.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// The print, TV and scoreboard names of an item plus any additional titled names.
    /// Written from the members that BaseItemNamesListPlugin describes and BaseItemNamesListUnmanaged reads and writes.
    /// </summary>
    public class BaseItemNamesList : IDataTransportType, System.ICloneable, System.IEquatable<BaseItemNamesList>
    {
        public BaseFormattedName PrintName { get; set; }

        public BaseFormattedName TVName { get; set; }

        public BaseFormattedName SCBName { get; set; }

        public Omg.Types.ISequence<BaseAdditionalNameTitle> AdditionalNames { get; }

        public BaseItemNamesList()
        {
            // Each name starts as its own empty instance, so a default-built list never holds a
            // null name and the three names never share one object.
            PrintName = new BaseFormattedName();
            TVName = new BaseFormattedName();
            SCBName = new BaseFormattedName();
            AdditionalNames = new Renlarex.Types.Sequence<BaseAdditionalNameTitle>();
        }

        public BaseItemNamesList(
            BaseFormattedName PrintName,
            BaseFormattedName TVName,
            BaseFormattedName SCBName,
            Omg.Types.ISequence<BaseAdditionalNameTitle> AdditionalNames)
        {
            this.PrintName = PrintName;
            this.TVName = TVName;
            this.SCBName = SCBName;
            // All four arguments are stored as given, so the names and the sequence stay shared
            // with the caller.
            this.AdditionalNames = AdditionalNames;
        }

        public BaseItemNamesList(BaseItemNamesList other)
        {
            if (other is null)
            {
                return;
            }

            // The clone holds new name and title objects built by their copy constructors, not the
            // source's instances.
            PrintName = new BaseFormattedName(other.PrintName);
            TVName = new BaseFormattedName(other.TVName);
            SCBName = new BaseFormattedName(other.SCBName);
            AdditionalNames = new Renlarex.Types.Sequence<BaseAdditionalNameTitle>(other.AdditionalNames.Select(element => new BaseAdditionalNameTitle(element)));
        }

        public object Clone()
        {
            return new BaseItemNamesList(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            // Adding a name object uses its own GetHashCode, which has to agree with the Equals
            // that object.Equals calls below.
            hashCode.Add(PrintName);
            hashCode.Add(TVName);
            hashCode.Add(SCBName);
            hashCode.Add(AdditionalNames.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseItemNamesList other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // object.Equals makes two null names equal and otherwise calls the name's own Equals.
            // The additional titles must match one by one and in the same order.
            return object.Equals(PrintName, other.PrintName)
                && object.Equals(TVName, other.TVName)
                && object.Equals(SCBName, other.SCBName)
                && AdditionalNames.SequenceEqual(other.AdditionalNames);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseItemNamesList);
        }

        public override string ToString()
        {
            return BaseItemNamesListSupport.Instance.ToString(this);
        }
    }
}
