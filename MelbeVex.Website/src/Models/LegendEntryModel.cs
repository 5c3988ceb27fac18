/*
 * Legend item whose equality and hash use only IrmShort, so a HashSet or LINQ Distinct over these
 * keeps one item per short code, Distinct keeping the first seen whatever its IrmLong.
 */
namespace MelbeVex.Website.Models
{
	#region Headers

	using System;

	#endregion Headers

	/// <summary>
	/// legend entry model with equality by irm short
	/// </summary>
	/// <seealso cref="System.IEquatable{LegendEntryModel}" />
	public class LegendEntryModel : IEquatable<LegendEntryModel>
	{
		#region Properties

		public string IrmLong { get; set; }

		/// <summary>
		/// IrmShort is settable; changing it after the item is in a hash-based set or dictionary
		/// leaves it filed under the old hash.
		/// </summary>
		public string IrmShort { get; set; }

		#endregion Properties

		#region Constructors

		public LegendEntryModel(string irmShort, string irmLong)
		{
			IrmShort = irmShort;
			IrmLong = irmLong;
		}

		public LegendEntryModel()
		{
		}

		#endregion Constructors

		#region Public Methods and Operators

		public bool Equals(LegendEntryModel other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			return ReferenceEquals(this, other) || string.Equals(IrmShort, other.IrmShort);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as LegendEntryModel);
		}

		public override int GetHashCode()
		{
			// A null IrmShort hashes to 0 and two nulls compare equal through string.Equals, so
			// Equals and GetHashCode agree.
			return IrmShort == null ? 0 : IrmShort.GetHashCode();
		}

		#endregion Public Methods and Operators
	}
}
