using System;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using Xunit;
using Xunit.Abstractions;
namespace Foundation.Tests;
public class ZzTmpProbe
{
    private readonly ITestOutputHelper _o; public ZzTmpProbe(ITestOutputHelper o) { _o = o; }
    [Fact]
    public void Probe()
    {
        var m = new MapperConfiguration(cfg => cfg.AddProfile<AutoMapperConfiguration>());
        try { m.AssertConfigurationIsValid(); } catch (Exception e) { _o.WriteLine(e.Message.Substring(0, Math.Min(6000, e.Message.Length))); }
        var mapper = m.CreateMapper();
        var ev = new CompetitionEvent { CompetitionSetting = new CompetitionSetting() };
        var cat = new Category { ParentEvent = ev, Type = Category.Types.IceDance, Name = "X" };
        void T(string n, Action a) { try { a(); _o.WriteLine(n + " OK"); } catch (Exception e) { _o.WriteLine(n + " FAIL " + e.GetBaseException().Message); } }
        T("Category->Dto", () => mapper.Map<CategoryDto>(cat));
        T("Event->CompetitionDto", () => mapper.Map<CompetitionDto>(ev));
        T("Event->Details", () => mapper.Map<CompetitionDetailsDto>(ev));
        T("Person->Dto", () => mapper.Map<PersonDto>(new Person { FirstName = "A", Single = new Single() }));
        T("Dto->Category", () => mapper.Map<Category>(new CategoryDto { CodeIndex = "1", Type = CategoryTypeDto.Pairs, AllowMixedGender = true }));
        Assert.True(true);
    }
}
