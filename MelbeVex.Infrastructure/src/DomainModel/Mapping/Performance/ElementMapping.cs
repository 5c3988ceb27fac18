/*
 * Maps Element to the database through NHibernate's mapping-by-code API. It sets up a generated
 * id, plain value columns, and a two-column unique key. It also links to two grade-of-execution
 * rows and keeps a dictionary of extra names in a separate table.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ElementMapping : ClassMapping<Element>
    {
        public ElementMapping()
        {
            // NHibernate assigns ids with the hi/lo generator, which hands out numbers from
            // reserved blocks, so the table has no database identity column.
            Id(
                x => x.Id,
                map => map.Generator(Generators.HighLow));
            Property(x => x.BaseValue);
            Property(x => x.BaseValueCalc);
            Property(x => x.SortCode);
            // Abbreviation and Group share one key name, so together they form a single two-column
            // unique constraint. The same abbreviation may appear in different groups, but only
            // once within a group.
            Property(x => x.Abbreviation, map =>
            {
                map.UniqueKey("Element_Unique_Key");
                map.NotNullable(true);
            });
            Property(x => x.Group,
                map =>
                {
                    map.UniqueKey("Element_Unique_Key");
                    map.NotNullable(true);
                    map.Column("ElementGroup");
                });
            // The Persist cascade saves a new linked grade together with the element, but deletes
            // are not cascaded.
            ManyToOne(x => x.GoePlus,
                map =>
                {
                    map.Cascade(Cascade.Persist);
                    map.Column("GradeOfExecutionPlus_Id");
                });
            ManyToOne(x => x.GoeMinus,
                map =>
                {
                    map.Cascade(Cascade.Persist);
                    map.Column("GradeOfExecutionMinus_Id");
                });

            // Each dictionary entry becomes one AdditionalNamesElement row: Element_Id points to
            // the owner, Idx holds the key and LongName holds the value. Cascade.All keeps these
            // rows in step with the element.
            Map(element => element.AdditionalNames,
                mapper =>

                {
                    mapper.Table("AdditionalNamesElement");
                    mapper.Cascade(Cascade.All);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("Element_Id");
                    });
                },
                keyMap => keyMap.Element(mapper => mapper.Column("Idx")),
                elementMap => elementMap.Component(mapper =>
                {
                    mapper.Property(name => name.LongName);
                    mapper.Class<ElementName>();
                    mapper.Insert(true);
                    mapper.Update(true);
                }));
        }
    }
}
