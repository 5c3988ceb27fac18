/*
 * Holds one tournament-node-to-category pairing for transport, keyed by TournamentNodeId and
 * CategoryId and carrying Source, StfTime and TimeCode. Instances are built empty, from parts or
 * as a copy, and Clone uses the copy path. Equality covers all five properties, and text comes
 * from a support singleton.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfoAttribute]
   public class Rel_TournamentNode_Category : IDataTransportType, ICloneable, IEquatable<Rel_TournamentNode_Category>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      [Key] [Bound(80)] public string TournamentNodeId { get; set; } = string.Empty;
      [Key] [Bound(40)] public string CategoryId { get; set; } = string.Empty;

      /// <summary>
      /// Gives the three non-id properties fresh instances; Equals calls Equals on each of them, so
      /// one left null would make a comparison throw.
      /// </summary>
      public Rel_TournamentNode_Category() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      /// <summary>
      /// Assigns the arguments as given, with no null checks and without building new instances.
      /// </summary>
      public Rel_TournamentNode_Category(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string CategoryId) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.TournamentNodeId = TournamentNodeId;
         this.CategoryId = CategoryId;
      }
      
      public Rel_TournamentNode_Category(Rel_TournamentNode_Category other)
      {
         if (other == null) {
              return;
         }
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.TournamentNodeId =   other.TournamentNodeId;
         this.CategoryId =   other.CategoryId;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           return new Rel_TournamentNode_Category(this);
      }
      
      public override int GetHashCode()
      {
         // Each Add hashes its value through the type's default equality comparer, with null
         // counting as zero, and ToHashCode mixes the results; the value varies between processes.
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(TournamentNodeId);
         hash.Add(CategoryId);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_TournamentNode_Category? other)
      {
          if (other == null) {
              return false;
          }

          if (this == other) {
              return true;
          }

          // The string ids compare ordinally, so "c1" against "C1", or a trailing space, makes two
          // pairings unequal.
          return this.Source.Equals(other.Source) &&
                 this.StfTime.Equals(other.StfTime) &&
                 this.TimeCode.Equals(other.TimeCode) &&
                 this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                 this.CategoryId.Equals(other.CategoryId) ;
      }

      public override bool Equals(object? obj) => Equals(obj as Rel_TournamentNode_Category);

      public override string ToString() {
         return Rel_TournamentNode_CategorySupport.Instance.ToString(this);
      }
   }
}
