/*
 * Pairs an element level with a start value for one repetition flag; both properties stay settable
 * after construction.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class JumpRepetitionFlag
{
    public JumpRepetitionFlag(ElementLevel flagElementLevel, int flagStartFrom)
    {
        FlagElementLevel = flagElementLevel;
        FlagStartFrom = flagStartFrom;
    }

    public ElementLevel FlagElementLevel { get; set; }
    public int FlagStartFrom { get; set; }
}
