/*
 * Holds one sport-to-parent-sport link for transport: SportId and ParentSportId, both Key
 * properties, plus Source, StfTime and TimeCode. Hashing and equality read the same five
 * properties. Equal objects therefore hash alike, as long as each part's own Equals and
 * GetHashCode agree.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfoAttribute]
   public class Rel_Sport_Sport : IDataTransportType, ICloneable, IEquatable<Rel_Sport_Sport>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      /// <summary>
      /// Both ids start as string.Empty, so a new instance compares its ids without meeting null.
      /// </summary>
      [Key] [Bound(10)] public string SportId { get; set; } = string.Empty;
      [Key] [Bound(10)] public string ParentSportId { get; set; } = string.Empty;

      public Rel_Sport_Sport() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      public Rel_Sport_Sport(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string SportId, string ParentSportId) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.SportId = SportId;
         this.ParentSportId = ParentSportId;
      }
      
      /// <summary>
      /// The default constructor is not chained here, so a null argument returns an object with
      /// empty ids and Source, StfTime and TimeCode at their defaults.
      /// </summary>
      public Rel_Sport_Sport(Rel_Sport_Sport other)
      {
         if (other == null) {
              return;
         }
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.SportId =   other.SportId;
         this.ParentSportId =   other.ParentSportId;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           // Delegates to the copy constructor, so the clone gets new Source, StfTime and TimeCode
           // while sharing the immutable id strings.
           return new Rel_Sport_Sport(this);
      }
      
      public override int GetHashCode()
      {
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(SportId);
         hash.Add(ParentSportId);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_Sport_Sport? other)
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
                 this.SportId.Equals(other.SportId) &&
                 this.ParentSportId.Equals(other.ParentSportId) ;
      }

      public override bool Equals(object? obj) => Equals(obj as Rel_Sport_Sport);

      public override string ToString() {
         // Formatting lives in the support class's shared Instance, so changes to the text belong
         // there.
         return Rel_Sport_SportSupport.Instance.ToString(this);
      }
   }
}
