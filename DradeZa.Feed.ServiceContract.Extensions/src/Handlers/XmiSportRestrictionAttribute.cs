/*
 * Holds sport-code restriction rules for a type and for one of its properties, and answers whether
 * a given sport code passes them. Each of the two targets has an include list and an exclude list,
 * parsed from delimited tag strings. The constructor fills the four lists once. IsSportAllowed
 * then checks the type lists first and the property lists second, matching codes
 * case-insensitively. The static filters and tag constants are shared values that the rule logic
 * does not use, and the getters and ToString only render the lists as text.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    public class XmiSportRestrictionAttribute : System.Attribute
    {
        /// <summary>
        /// Built from constants declared below; this works despite the order because consts are
        /// compile-time values.
        /// </summary>
        public static readonly string[] IncludeTagFilter = new[] { SPORT_TAG };
        public static readonly string[] ExcludeTagFilter = new[] { SPORT_EXCLUDED_TAG, EXCLUDED_TAG };

        public const string SPORT_TAG= "SPORT";
        public const string EXCLUDED_TAG = "EXCLUDED";
        public const string SPORT_EXCLUDED_TAG = "SPORT_EXCLUDED";

        public const string GEN = "GEN";

        /// <summary>
        /// Each list keeps the split tokens as given, duplicates included; an empty list means no
        /// rule of that kind.
        /// </summary>
        public List<string> TypeIncludedSport { get; } = new List<string>();
        public List<string> TypeExcludedSport { get; } = new List<string>();

        public List<string> PropIncludedSport { get; } = new List<string>();
        public List<string> PropExcludedSport { get; } = new List<string>();

        /// <summary>
        /// A null, empty or whitespace-only tag string leaves its list empty, so passing nothing
        /// for all four makes IsSportAllowed return true for any code.
        /// </summary>
        public XmiSportRestrictionAttribute(string typeName, string typeIncludedTags, string typeExcludedTags, string propertyName, string propIncludedTags, string propExcludedTags)
        {
            TypeName = typeName;
            PropertyName = propertyName;

            if (!string.IsNullOrWhiteSpace(typeIncludedTags))
            {
                TypeIncludedSport.AddRange(SplitTagValue(typeIncludedTags));
            }

            if (!string.IsNullOrWhiteSpace(typeExcludedTags))
            {
                TypeExcludedSport.AddRange(SplitTagValue(typeExcludedTags));
            }

            if (!string.IsNullOrWhiteSpace(propIncludedTags))
            {
              PropIncludedSport.AddRange(SplitTagValue(propIncludedTags));
            }

            if (!string.IsNullOrWhiteSpace(propExcludedTags))
            {
              PropExcludedSport.AddRange(SplitTagValue(propExcludedTags));
            }
        }

        public string TypeName { get; }
        public string PropertyName { get; set; }

        /// <summary>
        /// Each getter joins its list with a comma and a space; an empty list gives an empty
        /// string.
        /// </summary>
        public string GetTypeIncludedSport()
        {
            return string.Join(", ", TypeIncludedSport);
        }

        public string GetTypeExcludedSport()
        {
            return string.Join(", ", TypeExcludedSport);
        }

        public string GetPropIncludedSport()
        {
            return string.Join(", ", PropIncludedSport);
        }

        public string GetPropExcludedSport()
        {
            return string.Join(", ", PropExcludedSport);
        }

        /// <summary>
        /// Example trace with TypeIncludedSport [SWM, ATH] and PropExcludedSport [ATH]: "swm"
        /// passes the type include, is not in the property exclude and returns true; "ATH" passes
        /// the type include but hits the property exclude and returns false; "ROW" fails the type
        /// include and returns false. A null code matches no entry, so it fails any include list
        /// and passes any exclude list.
        /// </summary>
        public bool IsSportAllowed(string sportCode)
        {
            // Trimming lets padded codes such as " SWM " still match; null stays null.
            sportCode =  sportCode?.Trim();

            // Shortcircuit: no restriction rules defined therefore we return true for everything
            if (TypeIncludedSport.Any() == false
                && TypeExcludedSport.Any() == false
                && PropIncludedSport.Any() == false
                && PropExcludedSport.Any() == false)
            {
                return true;
            }

            // Shortcircuit: if two opposing rules are defined we just allow everything and let the runtime check enforce the rules
            if ((TypeIncludedSport.Any() && TypeExcludedSport.Any())
                || (PropIncludedSport.Any() && PropExcludedSport.Any()))
            {
                return true;
            }

            var typeCheck = false;

            // A non-empty include list that lacks the code rejects at once, before the exclude
            // list or the property rules are looked at.
            if (TypeIncludedSport.Any()
                && TypeIncludedSport.Any(p => p.Equals(sportCode, System.StringComparison.OrdinalIgnoreCase)))
            {
                typeCheck = true;
            }
            else if (TypeIncludedSport.Any())
            {
                return false;
            }

            // Reached either after a type include match or when there is no type include list; the
            // type exclude list can only veto here.
            if (TypeExcludedSport.Any()
                && TypeExcludedSport.Any(p => p.Equals(sportCode, System.StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            if (TypeExcludedSport.Any())
            {
                typeCheck = true;
            }

            //type check successful, now proceed with prop check
            if (!PropIncludedSport.Any() && !PropExcludedSport.Any())
            {
                // No property rules exist, so the type check alone decides.
                return true;
            }

            // The property include list works like the type one: a match allows, and any other
            // code is rejected.
            if (PropIncludedSport.Any()
                && PropIncludedSport.Any(p => p.Equals(sportCode, System.StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            if (PropIncludedSport.Any())
            {
                return false;
            }

            if (PropExcludedSport.Any()
                && PropExcludedSport.Any(p => p.Equals(sportCode, System.StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            // Only a property exclude list remains at this point, and the code was not in it.
            if (PropExcludedSport.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits on space, comma, semicolon, slash and pipe and drops empty pieces, so "SWM,
        /// ATH;ROW" gives SWM, ATH and ROW.
        /// </summary>
        private string[] SplitTagValue(string value)
        {
            return value.Split(new[] { ' ', ',' , ';', '/', '|' }, System.StringSplitOptions.RemoveEmptyEntries).ToArray();
        }

        /// <summary>
        /// When a part has both lists, only the include list is shown, for example "Race:
        /// whitelist= SWM, ATH; Distance: n/a".
        /// </summary>
        public override string ToString()
        {
            var single = $"{TypeName}: ";
            if (TypeIncludedSport.Any())
            {
                single += $"whitelist= {string.Join(", ", TypeIncludedSport)}";
            }
            else if (TypeExcludedSport.Any())
            {
                single += $"blacklist= {string.Join(", ", TypeExcludedSport)}";
            }
            else
            {
                single += "n/a";
            }

            single += $"; {PropertyName}: ";
            if (PropIncludedSport.Any())
            {
                single += $"whitelist= {string.Join(", ", PropIncludedSport)}";
            }
            else if (PropExcludedSport.Any())
            {
                single += $"blacklist= {string.Join(", ", PropExcludedSport)}";
            }
            else
            {
                single += "n/a";
            }

            return single;
        }
    }
}
