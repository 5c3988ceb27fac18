namespace MelbeVex.RunSegment.Rules.Deductions
{
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.Performance;

    /// <summary>
    /// Applies to both the short program and the free skating for men, ladies and pairs at junior,
    /// elite and masters levels, so both segments judge with the same list.
    /// </summary>
    [ShortProgram(
        CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs,
        CategoryLevel.Junior | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    [FreeSkating(
        CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs,
        CategoryLevel.Junior | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    public class SinglesAndPairsJunior201819 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        3:3.2 to 3.5 Spins with more than 1.5 revolutions without a change of direction 
        3:4 to 4.2 Spins with no change of position.
        3:11.2 Step sequences without intensity and without balanced use of body parts
        3:16 Steps and edges dominated by other movements
        3:19 Forced inclusion of elements not in the movement style/idiom
        3:21-3.1 Hop/touching the ice with free foot on one foot landing elements
        3:26 No elements that express the music
        3:5 Lack of Difficulty in spins
        */

        public SinglesAndPairsJunior201819(Segment segment)
        {
            // Singles and pairs use a different display order from the dance sets; Deduction10,
            // for example, sits at position 4 here instead of 7. Positions 2, 7 and 8 are left
            // empty.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 4, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 5, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 6, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1)
                                  };
        }

        #endregion
    }

    /// <summary>
    /// Novice, adult and mixed-age singles and pairs, for both segments. The block comment notes
    /// 0.5 each for the spin direction rule.
    /// </summary>
    [ShortProgram(
        CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs,
        CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult
        | CategoryLevel.MixedAge)]
    [FreeSkating(
        CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs,
        CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult
        | CategoryLevel.MixedAge)]
    public class SinglesAndPairsNovice201819 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        3:3.2 to 3.5 Spins with more than 1.5 revolutions without a change of direction (0.5 each)
        3:4 to 4.2 Spins with no change of position.
        3:11.2 Step sequences without intensity and without balanced use of body parts
        3:16 Steps and edges dominated by other movements
        3:19 Forced inclusion of elements not in the movement style/idiom
        3:21-3.1 Hop/touching the ice with free foot on one foot landing elements
        3:5 Lack of Difficulty in spins
        */

        public SinglesAndPairsNovice201819(Segment segment)
        {
            // Penalties are mixed: Deduction10, Deduction5 and Deduction26 cost 0.5, and the
            // others cost 1. The majority downgrade still costs 1 with weight 1.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 4, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 5, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 6, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1)
                                  };
        }

        #endregion
    }

    /// <summary>
    /// Later season of the novice singles and pairs set, with the same categories and levels. Which
    /// set applies is decided by season.
    /// </summary>
    [ShortProgram(
        CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs,
        CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult
        | CategoryLevel.MixedAge)]
    [FreeSkating(
        CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs,
        CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult
        | CategoryLevel.MixedAge)]
    public class SinglesAndPairsNovice202324 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        3:3.2 to 3.5 Spins with more than 1.5 revolutions without a change of direction (0.5 each)
        3:4 to 4.2 Spins with no change of position.
        3:11.2 Step sequences without intensity and without balanced use of body parts
        3:16 Steps and edges dominated by other movements
        3:19 Forced inclusion of elements not in the movement style/idiom
        3:21-3.1 Hop/touching the ice with free foot on one foot landing elements
        3:5 Lack of Difficulty in spins
        */

        public SinglesAndPairsNovice202324(Segment segment)
        {
            // Lowers most penalties to 0.5 and the majority downgrade to 0.5 as well. Only
            // Deduction4 still costs a full point.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, 4, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 10, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 5, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 6, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 0.5m), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 0.5m, 1)
                                  };
        }

        #endregion
    }

    /// <summary>
    /// Senior singles only, for men and ladies; pairs are not included, unlike the junior and
    /// novice sets.
    /// </summary>
    [ShortProgram(CategoryType.Men | CategoryType.Ladies, CategoryLevel.Senior)]
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.Senior)]
    public class SinglesSenior201819 : GeneralDeduction
    {
        #region Constructors and Destructors

        /*
        3:3.2 to 3.5 Spins with more than 1.5 revolutions without a change of direction 
        3:4 to 4.2 Spins with no change of position.
        3:11.2 Step sequences without intensity and without balanced use of body parts
        3:16 Steps and edges dominated by other movements
        3:19 Forced inclusion of elements not in the movement style/idiom
        3:21-3.1 Hop/touching the ice with free foot on one foot landing elements
        3:26 No elements that express the music
        3:5 Lack of Difficulty in spins
        */

        public SinglesSenior201819(Segment segment)
        {
            // This overload adds a text of step values between the type and the position, and the
            // text matches the values judges may choose from. For example, the second step here is
            // -1, which equals the penalty of 1. Deduction10 is the only rule in this set that is
            // given such a scale.
            this.Deductions = new System.Collections.Generic.List<SegmentDeductionRule>
                                  {
                                      new SegmentDeductionRule(
                                          segment, DeductionType.Falls, "0 -1 -2 -4 -6", 4, 1), 

                                      new SegmentDeductionRule(
                                          segment, DeductionType.IllegalElementMovement, 3, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.TimeViolation, 1, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.LateStart, 10, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionInExcess, 5, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.InterruptionOfProgram, 6, 1), 
                                      new SegmentDeductionRule(
                                          segment, DeductionType.CostumeFailure, 9, 1), 
                                      new SegmentDeductionRule(
                                          segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1)
                                  };
        }

        #endregion
    }
}
