/*
 * Checks how fall counts and error signs are written into a unit's info text.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using Xunit;

namespace Foundation.Tests;

public class UnitErrorInformationTests
{
    [Fact]
    public void SetFallToInfoReplacesTheFallSignInsteadOfAddingASecondOne()
    {
        var unitErrorInformation = new UnitErrorInformation();

        string info = unitErrorInformation.SetFallToInfo("!F", 2);

        Assert.Equal("!F2", info);
        // A fall count of 0 removes the F and its count, leaving only the other sign.
        Assert.Equal("!", unitErrorInformation.SetFallToInfo(info, 0));
    }

    [Fact]
    public void SetUnitInfoFromInfo1BuildsInfoFromTheNameSignsAndTheEnteredFall()
    {
        var unitErrorInformation = new UnitErrorInformation();
        var unit = new Unit { ElementName = "3Lz<+3Te", Info = "<", Info1 = "F" };

        unitErrorInformation.SetUnitInfoFromInfo1(unit, new Category { Type = Category.Types.Men });

        // The < already in Info is kept, e is added and the F from Info1 comes last; GetUnitInfo2
        // lists the same signs separated by commas.
        Assert.Equal("<eF", unit.Info);
        Assert.Equal("<,e,F", unitErrorInformation.GetUnitInfo2(unit.ElementName, unit.Info, null));
    }
}
