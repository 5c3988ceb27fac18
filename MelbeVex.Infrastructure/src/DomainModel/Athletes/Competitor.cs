/*
 * Defines the common competitor shape. Single, Couple and SynchronizedTeam each answer the
 * abstract queries from their own people, club and nation data. Music and planned-element handling
 * is shared and lives here. Music entries sit in one set and are told apart by group and program
 * type. Planned elements sit in two lists, short and free, and are replaced one element group at a
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public abstract class Competitor : DomainObject<int>
    {
        #region Properties

        /// <summary>Names in different languages</summary>
        public virtual IDictionary<string, AdditionalNameCompetitor> AdditionalNames { get; set; } = new Dictionary<string, AdditionalNameCompetitor>();

        /// <summary>Coaches as a single text</summary>
        public virtual string CoachesString { get; set; }

        /// <summary>Coaches as a single text for TV</summary>
        public virtual string CoachesStringTv { get; set; }

        /// <summary>Coaches</summary>
        public virtual ISet<Person> Coaches { get; set; } = new HashSet<Person>();

        public virtual ISet<Entry> EntriesInCategories { get; set; } = new HashSet<Entry>();

        /// <summary>
        /// Subclasses override only the getter. Couple and SynchronizedTeam report Mixed, and
        /// Single reports its person's gender, so a value written through this setter is not what
        /// those types return.
        /// </summary>
        public virtual EventGender Gender { get; set; }

        public virtual ISet<Music> MusicCollection { get; set; } = new HashSet<Music>();

        /// <summary>
        /// May mix several element groups; CreateFreePlannedElements swaps one group and keeps the
        /// others.
        /// </summary>
        public virtual IList<PlannedElement> PlannedElementsFree { get; set; } = new List<PlannedElement>();

        public virtual IList<PlannedElement> PlannedElementsShort { get; set; } = new List<PlannedElement>();

        public virtual Statistic Statistic { get; set; }

        /// <summary>University</summary>
        public virtual University University { get; set; }

        #endregion Properties

        /// <summary>
        /// Each subclass calls visitor.Visit(this), so the visitor overload for its concrete type
        /// runs and its result comes back unchanged.
        /// </summary>
        public abstract T Accept<T>(ICompetitorVisitor<T> visitor);

        public abstract T Accept<T, TU>(ICompetitorVisitor<T, TU> visitor, TU parameter);

        /// <summary>
        /// Couple and SynchronizedTeam read their own Accreditations dictionary, while Single
        /// forwards to its Person; in all three an unknown setting yields null.
        /// </summary>
        public abstract Accreditation GetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionEvent competition);

        public abstract Accreditation GetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting competitionSetting);

        public abstract IDictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> GetAccreditations();

        public abstract string GetAge();

        /// <summary>
        /// Yields one person for Single, Lady and Man for Couple (either may be null), and nothing
        /// for SynchronizedTeam.
        /// </summary>
        public abstract IEnumerable<Person> GetAllPeople();

        public abstract string GetClub();

        public abstract string GetClub2();

        public abstract string GetClubShort();

        public abstract int GetExternalId();

        public abstract string GetFederationId();

        public abstract string GetName();

        public abstract string GetNation();

        public abstract string GetNocCode();

        public abstract string GetNocSortCode();

        /// <summary>
        /// Single, Couple and SynchronizedTeam ignore the arguments and return themselves.
        /// </summary>
        public abstract Competitor GetParticipatingCompetitor(Segment segment, Competitor competitor);

        public abstract IList<Competitor> GetParticipatingCompetitors(Segment segment);

        /// <summary>Return a music file by its group and program type</summary>
        public virtual Music GetShortMusic(MusicGroup musicGroup)
        {
            if (MusicCollection == null || MusicCollection.Count == 0)
            {
                return null;
            }

            // The first entry matching both the group and the Short type wins; no match gives
            // null.
            return MusicCollection.FirstOrDefault(m => m.MusicGroup == musicGroup && m.MusicProgramType == Music.ProgramType.Short);
        }

        /// <summary>Return a music file by its group and program type</summary>
        public virtual Music GetFreeMusic(MusicGroup musicGroup)
        {
            if (MusicCollection == null || MusicCollection.Count == 0)
            {
                return null;
            }

            return MusicCollection.FirstOrDefault(m => m.MusicGroup == musicGroup && m.MusicProgramType == Music.ProgramType.Free);
        }

        /// <summary>Add a music file</summary>
        public virtual Music CreateShortMusic(MusicGroup musicGroup)
        {
            // A null set is replaced before the lookup so a new entry has somewhere to go.
            if (MusicCollection == null)
            {
                MusicCollection = new HashSet<Music>();
            }

            // Reuses an existing Short entry for this group and only builds a new one, already
            // pointing back to this competitor, when none exists. Add runs either way, so calling
            // this twice for one group returns the same object.
            var music = GetShortMusic(musicGroup);
            if (music == null)
            {
                music = new Music
                {
                    Competitor = this,
                    MusicGroup = musicGroup,
                    MusicProgramType = Music.ProgramType.Short
                };
            }

            MusicCollection.Add(music);
            return music;
        }

        /// <summary>Add a music file</summary>
        public virtual Music CreateFreeMusic(MusicGroup musicGroup)
        {
            if (MusicCollection == null)
            {
                MusicCollection = new HashSet<Music>();
            }

            var music = GetFreeMusic(musicGroup);
            if (music == null)
            {
                music = new Music
                {
                    Competitor = this,
                    MusicGroup = musicGroup,
                    MusicProgramType = Music.ProgramType.Free
                };
            }

            MusicCollection.Add(music);
            return music;
        }

        /// <summary>Add planned elements</summary>
        public virtual void CreateShortPlannedElements(ElementGroup groupShort, IList<PlannedElement> plannedElements)
        {
            // Walks backwards so a removal does not shift indices still to be visited. Only items
            // whose ElementGroup equals groupShort go, so null-group items stay. Example: [A(g1),
            // B(g2), C(g1)] with g1 and new list [D] ends as [B, D].
            for (var i = PlannedElementsShort.Count - 1; i >= 0; i--)
            {
                var plannedElement = PlannedElementsShort[i];
                if (plannedElement.ElementGroup == groupShort)
                {
                    PlannedElementsShort.Remove(plannedElement);
                }
            }

            // A null list counts as empty, so passing null just clears the group; new elements are
            // appended after the kept ones in their given order.
            foreach (var elem in plannedElements ?? new List<PlannedElement>())
            {
                PlannedElementsShort.Add(elem);
            }
        }

        /// <summary>Add planned elements</summary>
        public virtual void CreateFreePlannedElements(ElementGroup groupFree, IList<PlannedElement> plannedElements)
        {
            for (var i = PlannedElementsFree.Count - 1; i >= 0; i--)
            {
                var plannedElement = PlannedElementsFree[i];
                if (plannedElement.ElementGroup == groupFree)
                {
                    PlannedElementsFree.Remove(plannedElement);
                }
            }

            foreach (var elem in plannedElements ?? new List<PlannedElement>())
            {
                PlannedElementsFree.Add(elem);
            }
        }
    }
}
