/*
 * Describes a scoring state: integer lead, lead time and scoring run counts, two nested home and
 * away scores, and two time strings. The parameterless constructor creates both nested scores
 * empty, and the copy constructor copies them into new objects. Equals and GetHashCode cover all
 * seven members, with the nested scores compared and hashed by their own value overrides. The
 * BaseScoringSupport singleton supplies the text form.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseScoring
    /// </summary>
    public class BaseScoring : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseScoring>
    {
        /// <summary>
        /// BaseScoring
        /// </summary>
        public BaseScoring()
        {
            // Creating both nested scores here means a default instance has LeadScore and RunScore
            // ready, with empty home and away values.
            this.LeadScore = new DradeZa.Feed.ServiceContract.BaseScore();
            this.RunScore = new DradeZa.Feed.ServiceContract.BaseScore();
        }
        /// <summary>
        /// The nested scores passed in are stored by reference, so later changes to them are
        /// visible through this instance.
        /// </summary>
        public BaseScoring(int Lead,DradeZa.Feed.ServiceContract.BaseScore LeadScore,int LeadTime,int ScoringRun,DradeZa.Feed.ServiceContract.BaseScore RunScore,System.String RunTime,System.String TimeNoScore)
        {
            this.Lead = Lead;
            this.LeadScore = LeadScore;
            this.LeadTime = LeadTime;
            this.ScoringRun = ScoringRun;
            this.RunScore = RunScore;
            this.RunTime = RunTime;
            this.TimeNoScore = TimeNoScore;
        }

        public BaseScoring(DradeZa.Feed.ServiceContract.BaseScoring other)
        {
            // A null source returns before the nested scores are created, so LeadScore and
            // RunScore stay null.
            if (other == null) return;
            this.Lead = other.Lead;
            // The nested scores go through the BaseScore copy constructor; a null LeadScore on the
            // source turns into a score with empty home and away in the copy, not a null one.
            this.LeadScore = new DradeZa.Feed.ServiceContract.BaseScore(other.LeadScore);
            this.LeadTime = other.LeadTime;
            this.ScoringRun = other.ScoringRun;
            this.RunScore = new DradeZa.Feed.ServiceContract.BaseScore(other.RunScore);
            this.RunTime = other.RunTime;
            this.TimeNoScore = other.TimeNoScore;
        }

        public object Clone()
        {
            // The clone owns new BaseScore objects, so editing its LeadScore does not affect this
            // instance.
            return new DradeZa.Feed.ServiceContract.BaseScoring(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(Lead);
            // HashCode.Add calls the BaseScore GetHashCode override, so two scorings with equal
            // nested scores hash alike.
            hashCode.Add(LeadScore);
            hashCode.Add(LeadTime);
            hashCode.Add(ScoringRun);
            hashCode.Add(RunScore);
            hashCode.Add(RunTime);
            hashCode.Add(TimeNoScore);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseScoring other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // LeadScore and RunScore are compared by value through BaseScore.Equals, so separate
            // score objects with home "2" and away "1" count as equal. The integers must match
            // exactly, and both time strings are compared ordinally.
            return Lead.Equals(other.Lead) &&
                LeadScore.Equals(other.LeadScore) &&
                LeadTime.Equals(other.LeadTime) &&
                ScoringRun.Equals(other.ScoringRun) &&
                RunScore.Equals(other.RunScore) &&
                RunTime.Equals(other.RunTime) &&
                TimeNoScore.Equals(other.TimeNoScore);
        }

        public override bool Equals(object obj)
        {
            // An object that is not a BaseScoring becomes null and yields false.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseScoring);
        }

        /// <summary>
        /// property Lead
        /// </summary>
        public System.Int32 Lead { get; set;}

        /// <summary>
        /// property LeadScore
        /// </summary>
        public DradeZa.Feed.ServiceContract.BaseScore LeadScore { get; set;}

        /// <summary>
        /// property LeadTime
        /// </summary>
        public System.Int32 LeadTime { get; set;}

        /// <summary>
        /// property ScoringRun
        /// </summary>
        public System.Int32 ScoringRun { get; set;}

        /// <summary>
        /// property RunScore
        /// </summary>
        public DradeZa.Feed.ServiceContract.BaseScore RunScore { get; set;}

        /// <summary>
        /// property RunTime
        /// </summary>
        [Bound(12)]
        public System.String RunTime { get; set;} = string.Empty;

        /// <summary>
        /// property TimeNoScore
        /// </summary>
        [Bound(12)]
        public System.String TimeNoScore { get; set;} = string.Empty;

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseScoringSupport.Instance.ToString(this);
        }
    }
}
