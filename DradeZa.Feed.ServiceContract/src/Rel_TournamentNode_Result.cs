/*
 * Holds one tournament-node-to-result pairing for transport: TournamentNodeId and ResultId plus
 * Source, StfTime and TimeCode. The copy constructor, which Clone uses, builds new Source, StfTime
 * and TimeCode. The parameter constructor keeps whatever instances it is given.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfoAttribute]
   public class Rel_TournamentNode_Result : IDataTransportType, ICloneable, IEquatable<Rel_TournamentNode_Result>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      [Key] [Bound(80)] public string TournamentNodeId { get; set; } = string.Empty;
      [Key] [Bound(100)] public string ResultId { get; set; } = string.Empty;

      /// <summary>
      /// Ensures a default-built instance has all five properties set, which Equals relies on when
      /// it calls Equals on each.
      /// </summary>
      public Rel_TournamentNode_Result() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      public Rel_TournamentNode_Result(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string ResultId) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.TournamentNodeId = TournamentNodeId;
         this.ResultId = ResultId;
      }
      
      public Rel_TournamentNode_Result(Rel_TournamentNode_Result other)
      {
         // Returning early leaves the ids empty and Source, StfTime and TimeCode at their
         // defaults, because the default constructor isn't chained.
         if (other == null) {
              return;
         }
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.TournamentNodeId =   other.TournamentNodeId;
         this.ResultId =   other.ResultId;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           return new Rel_TournamentNode_Result(this);
      }
      
      public override int GetHashCode()
      {
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(TournamentNodeId);
         hash.Add(ResultId);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_TournamentNode_Result? other)
      {
          if (other == null) {
              return false;
          }

          // No == overload is declared here, so this is reference identity, and it skips the field
          // checks when an object is compared with itself.
          if (this == other) {
              return true;
          }

          return this.Source.Equals(other.Source) &&
                 this.StfTime.Equals(other.StfTime) &&
                 this.TimeCode.Equals(other.TimeCode) &&
                 this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                 this.ResultId.Equals(other.ResultId) ;
      }

      /// <summary>
      /// A value of any other type, or null, becomes null through the as cast and gives false.
      /// </summary>
      public override bool Equals(object? obj) => Equals(obj as Rel_TournamentNode_Result);

      public override string ToString() {
         // Text output comes from the support class's shared Instance.
         return Rel_TournamentNode_ResultSupport.Instance.ToString(this);
      }
   }
}
