/*
 * Reconciles a competitor's stored additional names with name generators. The save path takes each
 * incoming entry and obtains a generator from the factory by the entry's output type name. It then
 * writes the matched names into the competitor's AdditionalNames dictionary through reflection
 * over the name properties, and disposes the generator. The read path walks the injected
 * NamesGenerators and reports generated names beside any stored ones. NamesGeneratorFactory must
 * be set before the save path runs, and NamesGenerators before the read path runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.People.AdditionalNames;

public class CompetitorNamesFixer : ANamesFixer, INamesFixer
{
    private readonly Competitor _competitor;
    /// <summary>
    /// Holds only the generator of the entry being processed at that moment; it is replaced and
    /// disposed for each entry, so it means nothing between calls.
    /// </summary>
    private INamesGenerator _generator;
    public INamesGeneratorFactory NamesGeneratorFactory { get; set; }
    public INamesGenerator[] NamesGenerators { get; set; }

    public CompetitorNamesFixer(Competitor competitor)
    {
        _competitor = competitor;
    }

    public IEnumerable<GetNameEntry> GetOutputNames(IList<SaveNameEntry> names)
    {
        // ToList processes every entry now, so the dictionary updates and generator disposals
        // happen at call time rather than whenever the result is enumerated.
        return names.Select(FixAdditionalNameFromCompetitor).ToList();
    }

    public IEnumerable<GetNameEntry> GetOutputNames()
    {
        // Lazy iterator: each enumeration reruns every generator, and the dictionary key looked up
        // is the generator's runtime type name.
        foreach (INamesGenerator outputName in NamesGenerators)
        {
            string outputNameTypeName = outputName.GetType().Name;
            GetNameEntry nameEntry = new()
            {
                OutputTypeName = outputNameTypeName,
                Names = new List<OutputName>(),
                GeneratedNames = outputName.GetNamesFrom(_competitor)
            };
            // Without a stored entry for that key, Names stays an empty list and only
            // GeneratedNames is filled.
            if (_competitor.AdditionalNames.ContainsKey(outputNameTypeName))
            {
                IList<PropertyInfo> additionalNameProps = GetAdditionalNameProps(_competitor.AdditionalNames[outputNameTypeName]);
                foreach (PropertyInfo additionalNameProperty in additionalNameProps)
                {
                    nameEntry.Names.Add(new OutputName
                    {
                        Content = GetNameValue(additionalNameProperty.GetValue(_competitor.AdditionalNames[outputNameTypeName])),
                        OutputType = GetOutputNamesType(additionalNameProperty)
                    });
                }
            }

            yield return nameEntry;
        }
    }

    private GetNameEntry FixAdditionalNameFromCompetitor(SaveNameEntry saveNameEntry)
    {
        // Names is the same list object as the incoming entry's, not a copy.
        GetNameEntry nameEntry = new() { OutputTypeName = saveNameEntry.OutputTypeName, Names = saveNameEntry.Names };
        _generator = NamesGeneratorFactory.GetById(saveNameEntry.OutputTypeName);
        nameEntry.GeneratedNames = _generator.GetNamesFrom(_competitor);
        AdditionalNameCompetitor additionalName = GetAdditionalName(nameEntry.OutputTypeName);
        foreach (PropertyInfo additionalNameProperty in GetAdditionalNameProps(additionalName))
        {
            OutputNamesType outputNamesType = GetOutputNamesType(additionalNameProperty);
            // Picks the first incoming name whose OutputType text equals the property name, e.g.
            // an entry printing as ShortName feeds the ShortName property; with no match, null is
            // passed on.
            string nameSetter = GetNameBy(nameEntry.Names.FirstOrDefault(x => x.OutputType.ToString().Equals(additionalNameProperty.Name)));
            additionalNameProperty.SetValue(additionalName, nameSetter);
            SetNameEntry(nameEntry, outputNamesType, nameSetter);
        }

        // A fresh object is stored only when some name is non-empty; an already stored object was
        // changed in place above, so it stays in the dictionary even if all four are now empty.
        if (!string.IsNullOrEmpty(additionalName.ShortName) ||
            !string.IsNullOrEmpty(additionalName.MediumName) ||
            !string.IsNullOrEmpty(additionalName.LongName) ||
            !string.IsNullOrEmpty(additionalName.TeamName))
        {
            _competitor.AdditionalNames[saveNameEntry.OutputTypeName] = additionalName;
        }

        NamesGeneratorFactory.Dispose(_generator);

        return nameEntry;
    }

    private AdditionalNameCompetitor GetAdditionalName(string outputTypeName)
    {
        // Returns the stored instance itself, so the property writes in the caller change the
        // competitor's data directly.
        return !_competitor.AdditionalNames.ContainsKey(outputTypeName)
            ? new AdditionalNameCompetitor()
            : _competitor.AdditionalNames[outputTypeName];
    }
}
