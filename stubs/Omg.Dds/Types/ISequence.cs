// Stands in for the OMG DDS C# API (Omg.Types.ISequence): the list type of sequence members.
using System.Collections.Generic;

namespace Omg.Types
{
	/// <summary>A growable, ordered list of elements of an IDL sequence member.</summary>
	public interface ISequence<T> : IList<T>
	{
		/// <summary>Removes count elements starting at index.</summary>
		void RemoveRange(int index, int count);
	}
}
