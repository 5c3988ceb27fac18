/*
 * Maps the CompetitionSetting entity to the database with NHibernate's mapping-by-code. The
 * constructor records the id, scalar columns, child collections, accreditation maps, the nation
 * reference and three one-to-one companions. NHibernate applies these calls only once this class
 * is added to a model mapper.
 */
using System.Linq;

using NHibernate.Mapping.ByCode;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Athletes;

using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.Scoreboard;
using MelbeVex.Infrastructure.DomainModel.Website;


namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events
{
	public class CompetitionSettingMapper : NHibernate.Mapping.ByCode.Conformist.ClassMapping<CompetitionSetting>
	{

		public CompetitionSettingMapper()
		{

			

			// HighLow takes ids from a block reserved through a stored hi value, so a new setting
			// has its id before its row is inserted.
			base.Id(setting => setting.Id, mapper => { mapper.Generator(Generators.HighLow); });

			// With no column given, each scalar property maps to a column named after the
			// property.
			base.Property(x => x.Place);
			base.Property(x => x.RinkName);
			base.Property(x => x.RinkSize);
			base.Property(x => x.IceCondition);


			// The second and third rink groups mirror the first and map one column per property in
			// the same way.
			base.Property(x => x.RinkName2);
			base.Property(x => x.RinkSize2);
			base.Property(x => x.IceCondition2);

			base.Property(x => x.RinkName3);
			base.Property(x => x.RinkSize3);
			base.Property(x => x.IceCondition3);

			// An empty customizer changes nothing, so these columns are mapped as if no lambda
			// were passed.
			base.Property(x => x.RinkId, m => {});
			base.Property(x => x.RinkId2, m => {  });
			base.Property(x => x.RinkId3, m => {});

			base.Property(x => x.CompetitionType);

			base.Property(x => x.TrimmedMean);

			base.Property(x => x.IsCurrent);

			base.Property(x => x.SwapAsianNamesForTv);
			base.Property(x => x.Season);

			base.Property(x => x.StartDate);
			base.Property(x => x.EndDate);

			base.Property(x => x.EventStatus);

			base.Property(x => x.PdfUseHeader);
			base.Property(x => x.PdfUseFooter);

			base.Property(x => x.PdfShowEventTitle);
			base.Property(x => x.PdfShowNation);
			base.Property(x => x.PdfShowClub);

			base.Property(x => x.AdditionalLanguage);

			base.Property(x => x.OneAthletePerPage);

			base.Property(x => x.PdfUseOfficialCityState);

			
			// CompetitionSetting <-> CompetitionEvent

			base.Set(x => x.Competitions, setPropertiesMapper => { 
		
				// Saves, updates and deletes of the setting reach its events. Without
				// DeleteOrphans, an event removed from the set keeps its row.
				setPropertiesMapper.Cascade(Cascade.All);  // we could fully separate these aggregate-roots, I think...
				// The SQL that loads the set orders by IsTeamCompetition. With booleans stored as
				// 0/1, an ascending sort lists non-team events (0) before team events (1).
				setPropertiesMapper.OrderBy(segment => segment.IsTeamCompetition);

				// Inverse means changes to this set alone never write Setting_Id. The column is
				// written from the CompetitionEvent side, so each event must reference its
				// setting.
				setPropertiesMapper.Inverse(true);

				setPropertiesMapper.Key(keyMapper =>
				{
					keyMapper.Column("Setting_Id");
					keyMapper.Update(true);
					// Every event row must carry a setting id.
					keyMapper.NotNullable(true);
				});

			}, relation => {relation.OneToMany(mapper => { mapper.Class(typeof(CompetitionEvent)); }); });


			
			// CompetitionSetting <-> OdfMessageCompetition
			base.Set(x => x.OdfMessages, setPropertiesMapper => {

				// DeleteOrphans also deletes, at flush, a message that was removed from the set.
				setPropertiesMapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
				setPropertiesMapper.Inverse(true);

				setPropertiesMapper.Key(keyMapper => {
					keyMapper.Column("CompetitionSetting_Id");
					keyMapper.Update(true);
					// Unlike the event key, this key column accepts null.
					keyMapper.NotNullable(false);
				});
			}, relation => { relation.OneToMany(); });

			// CompetitionSetting <-> PdfMessageCompetition
			base.Set(x => x.PdfMessages, setPropertiesMapper => {

				setPropertiesMapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
				setPropertiesMapper.Inverse(true);

				setPropertiesMapper.Key(keyMapper => {
					// The column name matches the ODF messages key, but it lives in the PDF
					// message table.
					keyMapper.Column("CompetitionSetting_Id");
					keyMapper.Update(true);
					keyMapper.NotNullable(false);
				});
			}, relation => { relation.OneToMany(); });
			
		
			// CompetitionSetting <-> Nation

			base.ManyToOne(x => x.Nation, mapper =>
				{
					// The nation is never saved through the setting; only Nation_Id is written.
					// FetchKind.Join loads the nation in the same select through an outer join.
					mapper.Cascade(Cascade.None);
					mapper.Column("Nation_Id");
					mapper.Update(true);
					mapper.Insert(true);
					mapper.Fetch(FetchKind.Join);
				});




			


			// CompetitionSetting <-> Official
			base.Set(x => x.Officials, setPropertiesMapper => {

				setPropertiesMapper.Cascade(Cascade.All | Cascade.DeleteOrphans);  // we could fully separate these aggregate-roots, I think...
				// Officials load in ascending id order.
				setPropertiesMapper.OrderBy(official => official.Id);
				setPropertiesMapper.Inverse(true);

				setPropertiesMapper.Key(keyMapper =>
				{
					keyMapper.Column("CompetitionSetting_Id");
					keyMapper.Update(true);
					keyMapper.NotNullable(false);
				});

			}, relation => { relation.OneToMany(mapper => { mapper.Class(typeof(OfficialInCompetition)); }); });





			// CompetitionSetting <-> Competitors


			// CompetitionSetting <-> Competitors via Person Accreditation
			base.Map(x => x.PersonAccreditations, mapper =>
				{

					// Each accreditation is one row of AccreditationPerson, keyed by
					// CompetitionSetting_Id plus the person.
					mapper.Table("AccreditationPerson");
					mapper.Cascade(Cascade.All);

					mapper.Key(keyMapper =>
						{
							keyMapper.Column("CompetitionSetting_Id");
						});

				}, keymap =>
					{
						// The map key is a Person entity, referenced from the row through
						// Person_Id.
						keymap.ManyToMany(mapper => mapper.Column("Person_Id"));

					}, elementMap => {

						// The map value is an Accreditation component. Its fields are columns of
						// the same row, and it has no id of its own.
						elementMap.Component(mapper =>
							{
								mapper.Class<Accreditation>();
							});
					});



			// CompetitionSetting <-> Competitors via Couple Accreditation
			base.Map(x => x.CoupleAccreditations, mapper =>
				{

					// Same layout as the person map, keyed by Couple_Id.
					mapper.Table("AccreditationCouple");
					mapper.Cascade(Cascade.All);

					mapper.Key(keyMapper =>
						{
							keyMapper.Column("CompetitionSetting_Id");

						});
				}, keymap =>
					{
						keymap.ManyToMany(mapper => mapper.Column("Couple_Id"));

					}, elementMap => {

						elementMap.Component(mapper => { mapper.Class<Accreditation>(); });
					});

			// CompetitionSetting <-> Competitors via Team Accreditation
			base.Map(x => x.TeamAccreditations, mapper =>
				{

					// Same layout, keyed by Team_Id.
					mapper.Table("AccreditationTeam");
					mapper.Cascade(Cascade.All);

					mapper.Key(keyMapper =>
						{
							keyMapper.Column("CompetitionSetting_Id");

						});
				}, keymap =>
					{
						keymap.ManyToMany(mapper => mapper.Column("Team_Id"));

					}, elementMap => {

						elementMap.Component(mapper => { mapper.Class<Accreditation>(); });
					});


			// CompetitionSetting <-> Competitors via SynchronizedTeam Accreditation
			base.Map(x => x.SynchronizedTeamAccreditations, mapper =>
				{

					// Same layout, keyed by SynchronizedTeam_Id.
					mapper.Table("AccreditationSynchronizedTeam");
					mapper.Cascade(Cascade.All);

					mapper.Key(keyMapper =>
						{
							keyMapper.Column("CompetitionSetting_Id");

						});
				}, keymap =>
					{
						keymap.ManyToMany(mapper => mapper.Column("SynchronizedTeam_Id"));

					}, elementMap => {

						elementMap.Component(mapper => { mapper.Class<Accreditation>(); });
					});






			// CompetitionSetting <-> Derived Competition Objects

			// CompetitionSetting <-> OdfCompetition
			base.OneToOne(x => x.Odf, mapper => {
				// Saving or deleting the setting also saves or deletes its ODF record.
				mapper.Cascade(Cascade.All);
				// The one-to-one is resolved through the ODF record's CompetitionSetting property,
				// that is, its foreign key, rather than through a shared primary key.
				mapper.PropertyReference(competition => competition.CompetitionSetting);
			});

			// CompetitionSetting <-> ScoreboardCompetition
			base.OneToOne(x => x.Scoreboard, mapper => {
				// Cascades like the ODF record and is joined through the scoreboard record's
				// CompetitionSetting property.
				mapper.Cascade(Cascade.All);
				mapper.PropertyReference(competition => competition.CompetitionSetting);
			});

			// CompetitionSetting <-> WebsiteCompetition
			base.OneToOne(x => x.Website, mapper => {
				// The website record cascades like the other two companions.
				mapper.Cascade(Cascade.All);

				// here a many-to-one relation would be the correct choice, but our legacy database structure has this the wrong way around -> see http://stackoverflow.com/questions/19956585/nhibernate-mapping-xml-many-to-one + shared-primarykey one-to-one
				mapper.PropertyReference(competition => competition.CompetitionSetting);

			});

		}
	}
}
