/*
 * Maps Category to the database with NHibernate's by-code API: ids come from the hi/lo generator,
 * most members are plain columns, and four one-to-many sets hang off the shared Category_Id
 * foreign key. The parent event is a many-to-one on Competition_Id. Five members share one
 * unique-key name, so together they form a single composite unique constraint.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events {
	public class CategoryMapper : ClassMapping<Category> {
		public CategoryMapper() {
			Id(category => category.Id, mapper => mapper.Generator(Generators.HighLow));
			Property(category => category.Name);
			// The unique key combines Type, Level, CustomLevelName, CodeIndex and the parent
			// event's column. Two categories may repeat any of these as long as the whole
			// combination differs.
			Property(category => category.Type, mapper => mapper.UniqueKey("Category_Type_Level_CodeIndex_Unique_Key"));
			Property(category => category.Level, mapper => mapper.UniqueKey("Category_Type_Level_CodeIndex_Unique_Key"));
			Property(category => category.OsisId);
			Property(category => category.ExternalCategoryId);
			Property(category => category.LastGroupToSkate);
			Property(category => category.SecondLastGroupToSkate);
			Property(category => category.RemainingSkaters);
			Property(category => category.CustomLevelName, mapper => mapper.UniqueKey("Category_Type_Level_CodeIndex_Unique_Key"));
			Property(category => category.AllowMixedGender);
			Property(category => category.JudgesSheetsWithoutPpc);
			Property(category => category.MultipleAthletesPerJudgesPage);
			// CodeIndex is both part of the composite key and not nullable.
			Property(category => category.CodeIndex, mapper => {
				mapper.UniqueKey("Category_Type_Level_CodeIndex_Unique_Key");
				mapper.NotNullable(true);
			});
			Property(category => category.SortOrder, mapper => mapper.NotNullable(true));
			Property(category => category.CalculatorType);
			Set(category => category.Segments,
				mapper => {
					mapper.Cascade(Cascade.All);
					// This is applied as an SQL order clause when the set loads, sorting by
					// SortOrder and then by SegmentType.
					mapper.OrderBy("SortOrder, SegmentType");
					// Because the set is inverse, Segment's own mapping writes Category_Id. Adding
					// a segment here without setting its link back does not fill the key.
					mapper.Inverse(true);
					mapper.Key(keyMapper => {
						keyMapper.Column("Category_Id");
						keyMapper.Update(true);
						keyMapper.NotNullable(true);
					});
				},
				relation => {
					relation.OneToMany(mapper => mapper.Class(typeof(Segment)));
				});

			Set(category => category.Entries,
				mapper => {
					// DeleteOrphans deletes an entry removed from this set instead of just
					// detaching it.
					mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
					mapper.Inverse(true);
					mapper.Key(keyMapper => keyMapper.Column("Category_Id"));
				},
				relation => {
					// No class is given, so the element type comes from the property's generic
					// type.
					relation.OneToMany();
				});
			Set(category => category.OdfMessages,
				mapper => {
					mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
					mapper.Inverse(true);
					mapper.Key(keyMapper => {
						keyMapper.Column("Category_Id");
						keyMapper.Update(true);
						// Unlike the segment key, this key may be null.
						keyMapper.NotNullable(false);
					});
				},
				relation => {
					relation.OneToMany();
				});

			Set(category => category.PdfMessages,
				mapper => {
					mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
					mapper.Inverse(true);
					mapper.Key(keyMapper => {
						keyMapper.Column("Category_Id");
						keyMapper.Update(true);
						keyMapper.NotNullable(false);
					});
				},
				relation => {
					relation.OneToMany();
				});

			ManyToOne(category => category.ParentEvent,
				mapper => {
					mapper.UniqueKey("Category_Type_Level_CodeIndex_Unique_Key");
					mapper.Class(typeof(CompetitionEvent));

					mapper.Column("Competition_Id");
				});
		}
	}
}
