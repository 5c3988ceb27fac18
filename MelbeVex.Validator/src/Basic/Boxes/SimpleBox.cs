/*
 * Takes every unit and passes it when any Or rule among its special validation rules matches,
 * remembering which rule string matched.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes
{
    public class SimpleBox : BoxValidator
    {
        public CheckTypeBox CheckType { get; set; }

        public IDictionary<int, string> UsedRules { get; set; }

        public SimpleBox(CheckTypeBox checkType = CheckTypeBox.None, params IJumpSpecialValidationRule[] jumpSpecialRules)
        {
            UsedRules = new Dictionary<int, string>();

            this.CheckType = checkType;

            //instantiate special validation rules
            this.SpecialValidationRules = new List<ISpecialValidationRule>(jumpSpecialRules);
        }

        protected override bool IsBoxResponsibleForValidating(Unit unit)
        {
            return true;
        }

        /// <summary>
        /// Or rules are tried in their order within SpecialValidationRules, and the first match
        /// wins. UsedRules is keyed by the Or rule's position. Because Dictionary.Add throws
        /// ArgumentException when that key already exists, one instance can record each Or rule's
        /// match only once.
        /// </summary>
        protected override bool ValidateBox(Unit unit)
        {
            var orRules = SpecialValidationRules.ToList().FindAll(rule => rule is Or);
            var unitResult = false;
           
            for (var i = 0; i < orRules.Count; i++)
            {
                var orRule = (Or) orRules[i];
                var rule = string.Empty;

                if (!orRule.ValidateSimple(unit, ref rule))
                {
                    continue;
                }
                UsedRules.Add(i, rule);
                unitResult = true;
                break;
            }

            return unitResult;
        }
    }
}
