/*
 * Holds one record-to-category pairing for transport: two string ids plus Source, StfTime and
 * TimeCode. Clone runs through the copy constructor. Equals and GetHashCode both cover all five
 * properties, so two pairings with equal ids but a different Source or different times are
 * unequal.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
   [StateInfoAttribute]
   public class Rel_Record_RecordCategory : IDataTransportType, ICloneable, IEquatable<Rel_Record_RecordCategory>
   {
      public BaseSource Source { get; set; }
      public StfTime StfTime { get; set; }
      public QuamemexTimeCode TimeCode { get; set; }
      [Key] [Bound(60)] public string RecordId { get; set; } = string.Empty;
      [Key] [Bound(40)] public string RecordCategoryId { get; set; } = string.Empty;

      /// <summary>
      /// Fills Source, StfTime and TimeCode so that Equals finds them set on a default-built
      /// object, since it calls Equals on each of them.
      /// </summary>
      public Rel_Record_RecordCategory() {
         this.Source = new BaseSource();
         this.StfTime = new StfTime();
         this.TimeCode = new QuamemexTimeCode();
      }

      public Rel_Record_RecordCategory(BaseSource Source ,StfTime StfTime, QuamemexTimeCode TimeCode, string RecordId, string RecordCategoryId) {
         this.Source = Source;
         this.StfTime = StfTime;
         this.TimeCode = TimeCode;
         this.RecordId = RecordId;
         this.RecordCategoryId = RecordCategoryId;
      }
      
      public Rel_Record_RecordCategory(Rel_Record_RecordCategory other)
      {
         // A null argument leaves the ids empty and the other three properties at their defaults,
         // because the default constructor is not chained here.
         if (other == null) {
              return;
         }
         this.Source = new BaseSource(other.Source);
         this.StfTime = new StfTime(other.StfTime);
         this.TimeCode = new QuamemexTimeCode(other.TimeCode);
         this.RecordId =   other.RecordId;
         this.RecordCategoryId =   other.RecordCategoryId;
      }

      /// <summary>
      /// Create an instance that is a clone of this one.
      /// </summary>
      /// <returns>The newly cloned object.</returns>
      public object Clone()
      {
           return new Rel_Record_RecordCategory(this);
      }
      
      public override int GetHashCode()
      {
         // System.HashCode is seeded per process, so the hash differs between runs and must not be
         // stored or sent.
         var hash = new HashCode();
         hash.Add(Source);
         hash.Add(StfTime);
         hash.Add(TimeCode);
         hash.Add(RecordId);
         hash.Add(RecordCategoryId);
         return hash.ToHashCode();
      }

      public bool Equals(Rel_Record_RecordCategory? other)
      {
          if (other == null) {
              return false;
          }

          if (this == other) {
              return true;
          }

          // The check stops at the first mismatch; ids compare ordinally and case-sensitively, so
          // "R1" and "r1" differ.
          return this.Source.Equals(other.Source) &&
                 this.StfTime.Equals(other.StfTime) &&
                 this.TimeCode.Equals(other.TimeCode) &&
                 this.RecordId.Equals(other.RecordId) &&
                 this.RecordCategoryId.Equals(other.RecordCategoryId) ;
      }

      public override bool Equals(object? obj) => Equals(obj as Rel_Record_RecordCategory);

      public override string ToString() {
         return Rel_Record_RecordCategorySupport.Instance.ToString(this);
      }
   }
}
