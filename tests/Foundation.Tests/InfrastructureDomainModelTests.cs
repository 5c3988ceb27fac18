/*
 * Checks the domain model of the competition program. Its NHibernate mappings must produce a MySQL
 * schema with the expected tables and columns, and the AutoMapper profile must map entities to
 * their DTOs. It also checks how judge grades are laid out by judge id, and how default segment
 * names and enum descriptions fall back when no category-specific text exists. The schema test
 * only captures the create script and never touches a database.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DtoConverter;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;
using ServiceContracts.Athletes.UniversityFields;
using ServiceContracts.Settings;
using Xunit;

namespace Foundation.Tests;

public class InfrastructureDomainModelTests
{
    [Fact]
    public void MappingScanFromExecutedProgramBuildsTheMySqlSchema()
    {
        // The same scan the database part does: every mapping class in the assembly of ExecutedProgram.
        var mapper = new ModelMapper();
        // Every type of the assembly is passed in, and AddMappings picks out the mapping classes
        // among them.
        mapper.AddMappings(typeof(ExecutedProgram).Assembly.GetTypes());
        var configuration = new Configuration();
        // Environment here is NHibernate.Cfg.Environment, because System is not imported.
        configuration.SetProperty(Environment.Dialect, typeof(MySQL5Dialect).AssemblyQualifiedName);
        // With keywords set to none, NHibernate leaves reserved words unquoted, so the script text
        // can be matched as written.
        configuration.SetProperty(Environment.Hbm2ddlKeyWords, "none");
        configuration.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());

        var script = new List<string>();
        // The script action collects each statement, and false keeps SchemaExport from running the
        // script against a connection.
        new SchemaExport(configuration).Create(line => script.Add(line), false);

        // The trailing space excludes tables whose names only start with CompetitorResult, and
        // Single fails if the table is created twice.
        var competitorResultTable = script.Single(line => line.Contains("create table CompetitorResult "));
        Assert.Contains("ScoringDone", competitorResultTable);
        Assert.Contains("VarietyBonus", competitorResultTable);
        Assert.Contains(script, line => line.Contains("create table ExecutedProgramDeduction"));
        Assert.Contains(script, line => line.Contains("create table JudgementDeduction"));
        Assert.Contains(script, line => line.Contains("create table Music "));
    }

    [Fact]
    public void DtoConverterMapsDomainEntitiesToTheirDtos()
    {
        var mapper = new MapperConfiguration(cfg => cfg.AddProfile<AutoMapperConfiguration>()).CreateMapper();

        // An ice dance element maps to the ice dance DTO type and keeps its group and
        // abbreviation.
        var element = mapper.Map<ElementDto>(new ElementIceDance { Abbreviation = "1RH", Group = ElementGroup.RhythmDance, BaseValue = 2.5m });
        Assert.Equal(ElementTypeDto.IceDance, element.Type);
        Assert.Equal(ElementGroupDto.RhythmDance, element.Group);
        Assert.Equal("1RH", element.Abbreviation);

        // A university with no nation gets an empty code rather than a null.
        var response = mapper.Map<GetUniversityNamesResponse>(new University { Name = "Tech", ShortName = "T" });
        Assert.Equal("Tech", response.Name);
        Assert.Equal(string.Empty, response.NocCode);
    }

    [Fact]
    public void GradesOfExecutionAreIndexedByJudgeIdAndSkipUnassignedJudges()
    {
        // The panel has three judges; the referee sits at judge id 0 and one judge at id 2, so
        // slot 1 stays empty.
        var segment = new Segment { NumberOfJudges = 3 };
        segment.Officials.Add(new OfficialInSegment { Function = SegmentOfficialFunction.Referee, JudgeId = 0 });
        segment.Officials.Add(new OfficialInSegment { Function = SegmentOfficialFunction.Judge, JudgeId = 2 });
        var result = new CompetitorResult { ParentSegment = segment };
        var program = new ExecutedProgram { Result = result };
        result.ExecutedProgram = program;

        // Judge id 5 gets a judgement although no official holds that id.
        foreach (var (judgeId, grade) in new[] { (0, GradeOfExecution.OnePlus), (2, GradeOfExecution.TwoMinus), (5, GradeOfExecution.FivePlus) })
        {
            var judgement = program.AddJudgement();
            judgement.JudgeId = judgeId;
            judgement.GradeOfExecution.Add(grade);
        }

        // Slot 1 has no judgement and judge 5 is not on the panel: both stay out of the grades.
        Assert.Equal(new GradeOfExecution?[] { GradeOfExecution.OnePlus, null, GradeOfExecution.TwoMinus }, program.GetGradeOfExecutionsForUnit(0, -1));
        // A second argument of 2 keeps only judge 2's grade, still in a three-slot array, while -1
        // above keeps all panel slots.
        Assert.Equal(new GradeOfExecution?[] { null, null, GradeOfExecution.TwoMinus }, program.GetGradeOfExecutionsForUnit(0, 2));
        // The referee slot is counted: three judges plus the referee, or more for a higher judge id.
        Assert.Equal(6, program.GetMaxNumberOfJudges(segment.NumberOfJudges));
        Assert.Equal(2, program.GetNumberOfJudgesForMajorityDeductions());
    }

    [Fact]
    public void SegmentNameFallsBackFromTheCategorySpecificResource()
    {
        var iceDanceFree = new Segment { ParentCategory = new Category { Type = Category.Types.IceDance }, SegmentType = Segment.Types.Free };
        var menFree = new Segment { ParentCategory = new Category { Type = Category.Types.Men }, SegmentType = Segment.Types.Free };

        // Ice dance has its own names for the free segment, Free Dance and FD.
        Assert.Equal("Free Dance", iceDanceFree.GetDefaultName());
        Assert.Equal("FD", iceDanceFree.GetDefaultShortName());
        // No men-specific name: the category part is dropped and the generic one is used.
        Assert.Equal("Free", menFree.GetDefaultName());
        Assert.Equal("FS", menFree.GetDefaultShortName());
    }

    [Fact]
    public void DescriptionVariantFollowsTheCategoryGroup()
    {
        // The same enum value reads differently per category group, with couples for ice dance.
        Assert.Equal("Remaining Couples", DrawGroup.LaterGroupRemaining.GetDescription(Category.Types.IceDance));
        Assert.Equal("Program time violation", DeductionType.TimeViolation.GetDescription(Category.Types.SynchronizedSkating));
        // Solo ice dance has no own variant here and falls back to the first one.
        Assert.Equal("Remaining Skaters", DrawGroup.LaterGroupRemaining.GetDescription(Category.Types.SoloIceDance));
    }
}
