namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// Targets that an element description can be rendered for.
/// </summary>
public enum OutputDescriptionType
{
    Odf = 0,
    Print = 1,
    Csv = 2,
    Frontend = 3,
    Scb = 4,
    Tsf = 5
}
