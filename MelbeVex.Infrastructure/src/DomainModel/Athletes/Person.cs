/*
 * Holds one human's identity, club, nation and official roles. Accreditations are kept per
 * CompetitionSetting in a dictionary that SetAccreditation writes and the GetAccreditation
 * overloads read. Single answers its competitor queries from one Person and Couple from two.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public class Person : DomainObject<int>
    {
        #region Properties

        /// <summary>Accreditations for CompetitionSettings (in the mean time Federations)</summary>
        public virtual IDictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> Accreditations { get; set; } =
            new Dictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation>();

        /// <summary>Date of birth</summary>
        public virtual DateTime? BirthDate { get; set; }

        /// <summary>Club of the person</summary>
        public virtual Club Club { get; set; }

        public virtual string CountryOfBirth { get; set; }

        public virtual string CountryOfResidence { get; set; }

        /// <summary>State, province of residence</summary>
        public virtual string CityState { get; set; }

        public virtual string FederationId { get; set; }

        /// <summary>First Name of the person</summary>
        public virtual string FirstName { get; set; }

        public virtual string FirstName2 { get; set; }

        /// <summary>
        /// Single casts this to EventGender by its underlying number, so the two enums' values must
        /// line up.
        /// </summary>
        public virtual Gender Gender { get; set; }

        /// <summary>Height of the person</summary>
        public virtual int Height { get; set; }

        /// <summary>Last Name of the person</summary>
        public virtual string LastName { get; set; }

        public virtual string LastName2 { get; set; }

        public virtual string ModificationIndicator { get; set; }

        /// <summary>Nation of the Person</summary>
        public virtual Nation Nation { get; set; }

        public virtual string Nationality { get; set; }

        /// <summary>Additional Names in other languages</summary>
        public virtual IDictionary<string, AdditionalNamePerson> AdditionalNames { get; set; } = new Dictionary<string, AdditionalNamePerson>();

        public virtual bool OlympicSolidarity { get; set; }

        /// <summary>
        /// Separate from the Id inherited from DomainObject; Single.GetExternalId returns Id, not
        /// this value.
        /// </summary>
        public virtual int ExternalPersonId { get; set; }

        public virtual string PassportFamilyName { get; set; }

        public virtual string PassportGivenName { get; set; }

        public virtual string PlaceOfBirth { get; set; }

        public virtual ISet<OfficialInCompetition> OfficialInCompetition { get; set; } = new HashSet<OfficialInCompetition>();

        public virtual ISet<OfficialInSegment> OfficialsInSegment { get; set; } = new HashSet<OfficialInSegment>();

        /// <summary>Single Athlete</summary>
        public virtual Single Single { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>Get the Accreditation for a given Competition</summary>
        public virtual Accreditation GetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionEvent competition)
        {
            // Looks up by the event's CompetitionSetting, so events sharing a setting share one
            // accreditation. A null competition throws, and a missing entry yields null.
            return Accreditations.ContainsKey(competition.CompetitionSetting) ? Accreditations[competition.CompetitionSetting] : null;
        }

        /// <summary>Get the Accreditation for a given Competition</summary>
        public virtual Accreditation GetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting competitionSetting)
        {
            return Accreditations.ContainsKey(competitionSetting) ? Accreditations[competitionSetting] : null;
        }

        /// <summary>Return the firstName and lastName in one string</summary>
        public virtual string GetName()
        {
            // Plain "Last First" with no case change; a null part leaves only its side of the
            // space, e.g. null FirstName gives "Last ".
            return LastName + " " + FirstName;
        }

        public virtual string GetSortName()
        {
            // Same order with the last name uppercased, the form Single.GetName and Couple.GetName
            // also build.
            return LastName?.ToUpper() + " " + FirstName;
        }

        /// <summary>Add an Accreditation for a Competition</summary>
        public virtual void SetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting competitionSetting, Accreditation accreditation)
        {
            // The indexer adds or replaces, so a second call for the same setting overwrites the
            // first without error.
            Accreditations[competitionSetting] = accreditation;
        }

        #endregion Methods
    }
}
