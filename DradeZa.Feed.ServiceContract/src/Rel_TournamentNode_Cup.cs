/*
 * Holds one tournament-node-to-cup pairing for transport: the ids TournamentNodeId and CupId plus
 * Source, StfTime and TimeCode. Two instances are equal only when all five match. Dictionaries and
 * sets therefore treat the same node-cup pair sent with a different TimeCode as a different value.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfoAttribute]
   public class Rel_TournamentNode_Cup : IDataTransportType, ICloneable, IEquatable<Rel_TournamentNode_Cup>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      /// <summary>
      /// TournamentNodeId and CupId carry the Key attributes; the other three properties do not,
      /// yet equality still uses them.
      /// </summary>
      [Key] [Bound(80)] public string TournamentNodeId { get; set; } = string.Empty;
      [Key] [Bound(40)] public string CupId { get; set; } = string.Empty;

      public Rel_TournamentNode_Cup() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      public Rel_TournamentNode_Cup(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string CupId) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.TournamentNodeId = TournamentNodeId;
         this.CupId = CupId;
      }
      
      public Rel_TournamentNode_Cup(Rel_TournamentNode_Cup other)
      {
         // With a null argument, the copy is left with empty ids and Source, StfTime and TimeCode
         // at their defaults.
         if (other == null) {
              return;
         }
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.TournamentNodeId =   other.TournamentNodeId;
         this.CupId =   other.CupId;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           // The result is typed object; cast it back to Rel_TournamentNode_Cup.
           return new Rel_TournamentNode_Cup(this);
      }
      
      /// <summary>
      /// Uses the same five properties as Equals, so equal instances get equal hashes; changing a
      /// property after the object is placed in a hashed collection means it is no longer found
      /// there.
      /// </summary>
      public override int GetHashCode()
      {
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(TournamentNodeId);
         hash.Add(CupId);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_TournamentNode_Cup? other)
      {
          if (other == null) {
              return false;
          }

          if (this == other) {
              return true;
          }

          return this.Source.Equals(other.Source) &&
                 this.StfTime.Equals(other.StfTime) &&
                 this.TimeCode.Equals(other.TimeCode) &&
                 this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                 this.CupId.Equals(other.CupId) ;
      }

      public override bool Equals(object? obj) => Equals(obj as Rel_TournamentNode_Cup);

      public override string ToString() {
         return Rel_TournamentNode_CupSupport.Instance.ToString(this);
      }
   }
}
