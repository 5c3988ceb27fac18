/*
 * Shared helpers for name fixers: reflection lists an AdditionalName's properties, each property
 * name maps to an OutputNamesType, the property value is turned into text, and the result is
 * written into a GetNameEntry's Names list keyed by output type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.People.AdditionalNames
{
    public abstract class ANamesFixer
    {
        protected IList<PropertyInfo> GetAdditionalNameProps(AdditionalName additionalName)
        {
            // Uses the runtime type, so properties declared on classes derived from AdditionalName
            // are included as well.
            return additionalName.GetType().GetProperties().ToList();
        }

        protected string GetNameBy(OutputName outputName)
        {
            // A null entry and a null or empty Content both give an empty string.
            if (!string.IsNullOrEmpty(outputName?.Content))
            {
                return outputName.Content;
            }
            return string.Empty;
        }

        protected string GetNameValue(object nameValue)
        {
            // Interpolation turns a null value into an empty string.
            return $"{nameValue}";
        }

        protected OutputNamesType GetOutputNamesType(PropertyInfo propertyInfo)
        {
            OutputNamesType type;
            // This parse is case-sensitive, and a property name with no matching enum member
            // throws.
            if (!Enum.TryParse(propertyInfo.Name, out type))
                throw new ArgumentException("That is not known now");
            return type;
        }

        protected void SetNameEntry(GetNameEntry nameEntry, OutputNamesType outputNamesType, string value)
        {
            // At most one name per output type is kept.
            var outputName = nameEntry.Names.FirstOrDefault(x => x.OutputType == outputNamesType);
            if (outputName == null)
            {
                nameEntry.Names.Add(new OutputName
                {
                    OutputType = outputNamesType,
                    Content = value
                });
            }
            else
            {
                outputName.Content = value;
            }
        }
    }
}
