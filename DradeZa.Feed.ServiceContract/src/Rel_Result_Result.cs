/*
 * Holds one result-to-parent-result link with an Int32 Order, plus Source, StfTime and TimeCode,
 * for transport. Order is not a Key property, yet it takes part in both equality and hashing. Two
 * links between the same results with different Order values are therefore unequal and usually
 * hash apart.
 */
using System;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfo]
   public class Rel_Result_Result : IDataTransportType, ICloneable, IEquatable<Rel_Result_Result>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      [Key] [Bound(100)] public string ResultId { get; set; } = string.Empty;
      [Key] [Bound(100)] public string ParentResultId { get; set; } = string.Empty;
      public Int32 Order { get; set; }

      public Rel_Result_Result() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      /// <summary>
      /// Stores each argument as given, with no null checks and no new instances, unlike the copy
      /// constructor.
      /// </summary>
      public Rel_Result_Result(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string ResultId, string ParentResultId, Int32 Order) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.ResultId = ResultId;
         this.ParentResultId = ParentResultId;
         this.Order = Order;
      }
      
      public Rel_Result_Result(Rel_Result_Result other)
      {
         if (other == null) {
              return;
         }
         // Builds new Source, StfTime and TimeCode from the other's; ids are immutable strings and
         // Order is an Int32, so assigning them directly is enough.
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.ResultId =   other.ResultId;
         this.ParentResultId =   other.ParentResultId;
         this.Order =   other.Order;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           // Returns object, so callers cast back to Rel_Result_Result.
           return new Rel_Result_Result(this);
      }
      
      public override int GetHashCode()
      {
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(ResultId);
         hash.Add(ParentResultId);
         hash.Add(Order);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_Result_Result? other)
      {
          if (other == null) {
              return false;
          }

          // This class declares no == operator, so this is a reference check that short-cuts
          // comparing an object with itself.
          if (this == other) {
              return true;
          }

          return this.Source.Equals(other.Source) &&
                 this.StfTime.Equals(other.StfTime) &&
                 this.TimeCode.Equals(other.TimeCode) &&
                 this.ResultId.Equals(other.ResultId) &&
                 this.ParentResultId.Equals(other.ParentResultId) &&
                 this.Order.Equals(other.Order) ;
      }

      /// <summary>
      /// Anything that isn't a Rel_Result_Result, null included, casts to null and yields false.
      /// </summary>
      public override bool Equals(object? obj) => Equals(obj as Rel_Result_Result);

      public override string ToString() {
         return Rel_Result_ResultSupport.Instance.ToString(this);
      }
   }
}
