/*
 * Wraps one TeamMemberDto for display in a slot grid, exposing its id, category, NOC code and
 * entry flags. Setters write straight into the DTO and raise change notification, so edits land in
 * the object that is saved. DisplayName is either set explicitly or looked up lazily in the couple
 * or people cache, chosen by the member's category, and a name that is found is kept.
 */
namespace MelbeVex.Ui.People.ViewModels.Teams
{
    #region Using Directives

    using System;
    using System.Linq;
    using MelbeVex.Ui.Infrastructure;
    using MelbeVex.Ui.Infrastructure.ViewModels;
    using MelbeVex.Ui.People.ViewModels.Couples;
    using MelbeVex.Ui.People.ViewModels.People;
    using ServiceContracts.Athletes.Teams;
    using ServiceContracts.Events.Categories;
    using ServiceContracts.Events.Entries;

    #endregion

    public class TeamMemberWrapper : DirtyIndicationViewModel
    {
        #region Constructors and Destructors

        public TeamMemberWrapper()
        {
        }

        /// <summary>
        /// A null DTO is rejected with ArgumentException. After the parameterless constructor
        /// TeamMember stays null, and only NocCode and Id tolerate that.
        /// </summary>
        public TeamMemberWrapper(TeamMemberDto teamMember)
        {
            if (teamMember != null)
                TeamMember = teamMember;
            else
                throw new ArgumentException();
        }

        #endregion

        #region Fields

        private string _displayName;

        #endregion

        #region Public Properties

        public ICoupleCache CoupleCache { get; set; }

        public string DisplayName
        {
            get { return GetDisplayName(); }
            set { _displayName = value; }
        }

        public string NocCode => TeamMember?.NocCode;

        /// <summary>
        /// Returns 0 when no DTO is wrapped.
        /// </summary>
        public int Id => TeamMember?.Competitor.Id ?? 0;

        public bool IsInFinal
        {
            get
            {
                return TeamMember.IsInFinal;
            }
            set
            {
                TeamMember.IsInFinal = value;
                RaisePropertyChanged();
            }
        }

        public bool IsInQualification
        {
            get
            {
                return TeamMember.IsInQualification;
            }
            set
            {
                TeamMember.IsInQualification = value;
                RaisePropertyChanged();
            }
        }

        public IPeopleCache PeopleCache { get; set; }

        public EntryStatusDto Status
        {
            get { return TeamMember.Status; }
            set
            {
                TeamMember.Status = value;
                RaisePropertyChanged();
            }
        }

        public TeamMemberDto TeamMember { get; }

        public CategoryTypeDto Type => TeamMember.Type;

        #endregion

        #region Methods

        /// <summary>
        /// An explicitly set name wins. Otherwise Pairs and IceDance look in CoupleCache and Men
        /// and Ladies look in PeopleCache, so the matching cache must be set. SynchronizedSkating
        /// yields null, and any other category throws ArgumentOutOfRangeException. A found name is
        /// cached, while a null result is looked up again on the next read.
        /// </summary>
        private string GetDisplayName()
        {
            if (!string.IsNullOrEmpty(_displayName))
                return _displayName;

            ICompetitor competitor = null;

            switch (TeamMember.Type)
            {
                case CategoryTypeDto.Pairs:
                case CategoryTypeDto.IceDance:
                    competitor = CoupleCache.Couples.FirstOrDefault(c => c.Id == TeamMember.Competitor.Id);
                    break;
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    competitor = PeopleCache.People.FirstOrDefault(c => c.Id == TeamMember.Competitor.Id);
                    break;
                case CategoryTypeDto.SynchronizedSkating:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            _displayName = competitor?.DisplayName;

            return _displayName;
        }

        #endregion
    }
}
