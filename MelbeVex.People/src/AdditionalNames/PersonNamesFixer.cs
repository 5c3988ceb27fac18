/*
 * Does the same reconciliation for a person's additional names. Incoming entries pick a generator
 * from the factory by output type name, with an extra true argument. The matched names are copied
 * into an AdditionalNamePerson through reflection, stored under that type name, and the generator
 * is disposed. The read path pairs each injected generator's output with the names stored under
 * its runtime type name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.People.AdditionalNames;

public class PersonNamesFixer : ANamesFixer, INamesFixer
{
    private readonly Person _person;
    /// <summary>
    /// Reassigned per processed entry and disposed at its end; not meant to be reused across
    /// entries.
    /// </summary>
    private INamesGenerator _generator;
    public INamesGeneratorFactory NamesGeneratorFactory { get; set; }
    public INamesGenerator[] NamesGenerators { get; set; }

    public PersonNamesFixer(Person person)
    {
        _person = person;
    }

    public IEnumerable<GetNameEntry> GetOutputNames(IList<SaveNameEntry> names)
    {
        // Eager ToList makes each entry's side effects on the person's dictionary and the factory
        // run before returning.
        return names.Select(FixAdditionalNameFromPerson).ToList();
    }

    public IEnumerable<GetNameEntry> GetOutputNames()
    {
        // Deferred: nothing runs until the result is enumerated, and each enumeration repeats all
        // generator calls.
        foreach (INamesGenerator outputName in NamesGenerators)
        {
            string outputNameTypeName = outputName.GetType().Name;
            GetNameEntry nameEntry = new()
            {
                OutputTypeName = outputNameTypeName,
                Names = new List<OutputName>(),
                GeneratedNames = outputName.GetNamesFrom(_person)
            };
            // When nothing is stored under the generator's type name, the entry carries only
            // generated names.
            if (_person.AdditionalNames.ContainsKey(outputNameTypeName))
            {
                IList<PropertyInfo> additionalNameProps = GetAdditionalNameProps(_person.AdditionalNames[outputNameTypeName]);
                foreach (PropertyInfo additionalNameProperty in additionalNameProps)
                {
                    nameEntry.Names.Add(new OutputName
                    {
                        Content = GetNameValue(additionalNameProperty.GetValue(_person.AdditionalNames[outputNameTypeName])),
                        OutputType = GetOutputNamesType(additionalNameProperty)
                    });
                }
            }

            yield return nameEntry;
        }
    }

    private GetNameEntry FixAdditionalNameFromPerson(SaveNameEntry saveNameEntry)
    {
        GetNameEntry nameEntry = new() { OutputTypeName = saveNameEntry.OutputTypeName, Names = saveNameEntry.Names };
        // Unlike the competitor path, this lookup passes true as a second argument to GetById.
        _generator = NamesGeneratorFactory.GetById(nameEntry.OutputTypeName, true);
        nameEntry.GeneratedNames = _generator.GetNamesFrom(_person);
        AdditionalNamePerson additionalName = GetAdditionalName(nameEntry.OutputTypeName);
        foreach (PropertyInfo additionalNameProperty in GetAdditionalNameProps(additionalName))
        {
            OutputNamesType outputNamesType = GetOutputNamesType(additionalNameProperty);
            // The first name whose OutputType text matches the property name wins; duplicates are
            // ignored, and no match yields null.
            string nameSetter = GetNameBy(nameEntry.Names.FirstOrDefault(x => x.OutputType.ToString().Equals(additionalNameProperty.Name)));
            additionalNameProperty.SetValue(additionalName, nameSetter);
            SetNameEntry(nameEntry, outputNamesType, nameSetter);
        }

        // FamilyName replaces TeamName in this check; if all four names are empty, no new object
        // is added to the dictionary.
        if (!string.IsNullOrEmpty(additionalName.ShortName) ||
            !string.IsNullOrEmpty(additionalName.MediumName) ||
            !string.IsNullOrEmpty(additionalName.LongName) ||
            !string.IsNullOrEmpty(additionalName.FamilyName))
        {
            _person.AdditionalNames[saveNameEntry.OutputTypeName] = additionalName;
        }

        NamesGeneratorFactory.Dispose(_generator);

        return nameEntry;
    }

    private AdditionalNamePerson GetAdditionalName(string outputTypeName)
    {
        // A stored instance is returned by reference, so property writes on it update the person
        // immediately.
        return !_person.AdditionalNames.ContainsKey(outputTypeName)
            ? new AdditionalNamePerson()
            : _person.AdditionalNames[outputTypeName];
    }
}
