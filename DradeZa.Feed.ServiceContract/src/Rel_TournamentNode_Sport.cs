/*
 * Holds one tournament-node-to-sport pairing for transport: TournamentNodeId and SportId, both
 * starting empty, plus Source, StfTime and TimeCode. Equals and GetHashCode cover the same five
 * properties. ToString hands the instance to Rel_TournamentNode_SportSupport.Instance.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfoAttribute]
   public class Rel_TournamentNode_Sport : IDataTransportType, ICloneable, IEquatable<Rel_TournamentNode_Sport>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      [Key] [Bound(80)] public string TournamentNodeId { get; set; } = string.Empty;
      [Key] [Bound(10)] public string SportId { get; set; } = string.Empty;

      public Rel_TournamentNode_Sport() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      /// <summary>
      /// Arguments are stored without null checks; Equals calls Equals on Source, StfTime and
      /// TimeCode, so these must be non-null for comparisons to work.
      /// </summary>
      public Rel_TournamentNode_Sport(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string SportId) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.TournamentNodeId = TournamentNodeId;
         this.SportId = SportId;
      }
      
      public Rel_TournamentNode_Sport(Rel_TournamentNode_Sport other)
      {
         if (other == null) {
              return;
         }
         // Builds new Source, StfTime and TimeCode from the other's; the id strings are immutable,
         // so sharing them is enough.
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.TournamentNodeId =   other.TournamentNodeId;
         this.SportId =   other.SportId;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           return new Rel_TournamentNode_Sport(this);
      }
      
      public override int GetHashCode()
      {
         // HashCode is seeded per process, so hash values must not be persisted or compared across
         // runs.
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(TournamentNodeId);
         hash.Add(SportId);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_TournamentNode_Sport? other)
      {
          if (other == null) {
              return false;
          }

          if (this == other) {
              return true;
          }

          // The && chain stops at the first unequal property; SportId compares ordinally, so "S1"
          // and "s1" differ.
          return this.Source.Equals(other.Source) &&
                 this.StfTime.Equals(other.StfTime) &&
                 this.TimeCode.Equals(other.TimeCode) &&
                 this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                 this.SportId.Equals(other.SportId) ;
      }

      public override bool Equals(object? obj) => Equals(obj as Rel_TournamentNode_Sport);

      public override string ToString() {
         return Rel_TournamentNode_SportSupport.Instance.ToString(this);
      }
   }
}
