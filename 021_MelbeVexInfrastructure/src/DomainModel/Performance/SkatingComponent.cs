namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// The numbers are zero-based, one below the name.
/// </summary>
public enum SkatingComponent
{
    SkatingComponent1 = 0,
    SkatingComponent2 = 1,
    SkatingComponent3 = 2,
    SkatingComponent4 = 3,
    SkatingComponent5 = 4,
    // Rules name the five slots after the components of their discipline and season.
    SkatingSkills = SkatingComponent1,
    Transitions = SkatingComponent2,
    Performace = SkatingComponent3,
    Composition = SkatingComponent4,
    Interpretation = SkatingComponent5,
    Skating = SkatingComponent1,
    Timing = SkatingComponent2,
    PresentationCrowdAppeal = SkatingComponent2,
    Presentation = SkatingComponent3,
    ChoreographyComposition = SkatingComponent3,
    Variety = SkatingComponent3,
    Choreography = SkatingComponent4,
    ChoiceOfMusic = SkatingComponent4,
    Showmanship = SkatingComponent5,
    Component1 = SkatingComponent1,
    Component2 = SkatingComponent2,
    Component3 = SkatingComponent3,
    Component4 = SkatingComponent4,
    Component5 = SkatingComponent5,
    First = SkatingComponent1,
    Second = SkatingComponent2,
    Third = SkatingComponent3,
    Fourth = SkatingComponent4,
    Fifth = SkatingComponent5,
    Pc1 = SkatingComponent1,
    Pc2 = SkatingComponent2,
    Pc3 = SkatingComponent3,
    Pc4 = SkatingComponent4,
    Pc5 = SkatingComponent5,
    Transition = Transitions,
    Performance = Performace,
    InterpretationOfMusic = Interpretation
}
