namespace DradeZa.FigureSkating.Scoring.ServiceContracts
{
    /// <summary>
    /// Discipline of the element lists. The Group names are the ones the element group builder
    /// uses for the same disciplines; Pair is the name used for the pair error texts.
    /// </summary>
    public enum CategoryGroup
    {
        None,
        Singles,
        Pairs,
        IceDance,
        SoloIceDance,
        PatternDance,
        SynchronizedSkating,
        SinglesGroup = Singles,
        PairsSkatingGroup = Pairs,
        Pair = Pairs,
        IceDanceGroup = IceDance,
        SoloIceDanceGroup = SoloIceDance,
        PatternDanceGroup = PatternDance,
        SynchronizedTeamGroup = SynchronizedSkating
    }

    /// <summary>
    /// The names match the stored category levels, which are mapped here by name; Novice is the
    /// level of the novice element lists.
    /// </summary>
    public enum CategoryLevel
    {
        Senior,
        Junior,
        BasicNovice,
        AdvancedNovice,
        IntermediateNovice,
        Adult,
        MixedAge,
        SeniorElite12,
        Masters,
        Novice,
        Custom = 99
    }

    /// <summary>
    /// The names match the stored category types, which are mapped here by name.
    /// </summary>
    public enum CategoryType
    {
        Men,
        Ladies,
        Pairs,
        IceDance,
        SynchronizedSkating,
        SoloIceDance,
        UsSingles,
        UsCouples,
        UsTeams
    }

    /// <summary>
    /// Kind of an element group shown on the scoring devices.
    /// </summary>
    public enum ElementGroupType
    {
        Elements,
        Jumps,
        Spins,
        Multiple,
        CategoryLevelElement,
        ChoreoSequences,
        ChoreoSpin,
        Combination_Spin,
        Combination_Technical,
        Dance_Spin,
        LinearCirular,
        Pair_Spin,
        PatternCreative
    }

    /// <summary>
    /// Review state of an element; the names match the run segment's review status.
    /// </summary>
    public enum ElementReviewState
    {
        None,
        Requested,
        UnderReview,
        Finished
    }

    /// <summary>
    /// Who gives a deduction. The names match the stored responsibles, which are mapped here by
    /// name.
    /// </summary>
    public enum GivenBy
    {
        Referee,
        TechnicalPanel,
        FsManager,
        Majority
    }

    public enum JudgeType
    {
        Judge,
        ExpertJudge,
        Referee,
        TechnicalController,
        TechnicalSpecialist
    }

    /// <summary>
    /// State of the current performance.
    /// </summary>
    public enum PerformanceState
    {
        NotStarted,
        Started,
        Finished,
        Scored
    }

    /// <summary>
    /// Features of the scoring devices that depend on a purchased licence.
    /// </summary>
    public enum PermissionForScoringFeatureDto
    {
        ShowExternalServices,
        ShowComponentMarks,
        ShowTechnicalCuesGrid
    }

    /// <summary>
    /// The first four names match the stored segment types, which are mapped here by name; the
    /// step sequence types mark the pattern dance element groups.
    /// </summary>
    public enum SegmentType
    {
        Short,
        Free,
        PatternDanceWithKeyPoint,
        PatternDanceWithoutKeyPoint,
        StepSequence,
        TypeStepSequence
    }

    /// <summary>
    /// The names match the stored verification rules, which are mapped here by name.
    /// </summary>
    public enum VerificationRule
    {
        Isu = 0,
        None = 1,
        Custom = 2
    }
}
