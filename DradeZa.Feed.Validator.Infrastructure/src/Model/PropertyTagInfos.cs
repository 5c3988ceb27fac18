/*
 * Builds one node of a property tree from a model attribute. The node holds a dotted property path
 * built from its parent chain and the attribute's tags as a name-to-values map. When the
 * attribute's type names another model element, the node also gets a nested TagInfos for that
 * element. That nested TagInfos receives this node as its parent and this node's allowed flag, so
 * both the path and the allowed state carry down through nested types. IsAllowedForEventContext
 * combines the flag given by the owning TagInfos with this attribute's own include and exclude
 * tags.
 */
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Validator.Infrastructure.Extensions;
using DradeZa.Feed.Validator.Infrastructure.Model.Xmi;
using TagConstants = DradeZa.Feed.Validator.Infrastructure.Model.Xmi.Constants.TagConstants;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class PropertyTagInfos
    {
        /// <summary>
        /// The shared tag configuration, passed unchanged to any nested TagInfos.
        /// </summary>
        private readonly string[] _tagConfiguration;
        /// <summary>
        /// Allowed state of the owning topic; when false, this node is never allowed, whatever its
        /// own tags say.
        /// </summary>
        private readonly bool _topicIsAllowed;
        private readonly List<XmiInfoTag> _tags;
        /// <summary>
        /// Null at the top level; otherwise it supplies the path prefix.
        /// </summary>
        private readonly PropertyTagInfos _parentPropertyInfos;

        public PropertyTagInfos(string[] tagConfiguration, XmiInfoAttribute elementItem, XmiValidationInfo xmiValidationInfo, bool topicIsAllowed, PropertyTagInfos parenPropertyInfos)
        {
            _tagConfiguration = tagConfiguration;
            _topicIsAllowed = topicIsAllowed;
            _parentPropertyInfos = parenPropertyInfos;
            _tags = elementItem.Tags;

            // The name comes first and the parent path second, then the list is reversed. For
            // example, parent "Score" and name "Home" give "Score.Home". A parent path that is
            // already dotted stays intact, so deeper chains grow one segment per level.
            var nodes = new List<string> { elementItem.Name};
            if (_parentPropertyInfos != null)
            {
                nodes.Add(_parentPropertyInfos.PropertyName);    
            }
            
            nodes.Reverse();
            PropertyName = string.Join(".", nodes);

            var subType = elementItem.Type;
            if (!string.IsNullOrEmpty(subType))
            {
                // Names are matched ignoring case; if more than one element matches,
                // SingleOrDefault throws InvalidOperationException.
                var subNode = xmiValidationInfo.Elements.SingleOrDefault(p => p.Name.Equals(subType, System.StringComparison.OrdinalIgnoreCase));
                if (subNode != null)
                {
                    // IsAllowedForEventContext is read here inside the constructor, so the three
                    // fields it uses must already be assigned above this line.
                    SubNode = new TagInfos(_tagConfiguration, subNode, xmiValidationInfo, IsAllowedForEventContext, this);
                }
            }
        }

        public string PropertyName { get; set; }

        public TagInfos SubNode { get; }

        /// <summary>
        /// A new dictionary is built on each read, and two tags with the same name make
        /// ToDictionary throw.
        /// </summary>
        public Dictionary<string, string[]> Tags => _tags.ToDictionary(p => p.Name, p => p.GetTagValues().ToArray());

        public bool IsAllowedForEventContext
        {
            get
            {
                // Returning before the tags are read means a disallowed parent never reaches the
                // throw for conflicting tags.
                if (_topicIsAllowed == false)
                    return false;

                // When GetTag returns null, an empty array stands in, so a missing tag counts as
                // no values.
                var incl = _tags.GetTag(TagConstants.SPORT_INCL)?.GetTagValues().ToArray() ?? new string[] {};
                var excl = _tags.GetTag(TagConstants.SPORT_EXCL)?.GetTagValues().ToArray() ?? new string[] {};

                // An attribute may carry include or exclude tags, not both.
                if (incl.Any() && excl.Any())
                    throw new System.Exception("Topic has excluding and including tags.");

                // With no tags of either kind, the node inherits the parent's allowed state, which
                // is true at this point.
                if (incl.Any() == false && excl.Any() == false)
                    return true;

                // Is it excluded?
                if (excl.Any() && _tagConfiguration.HasIntersection(excl))
                    return false;

                // Not excluded? No incl defined. Include
                return !incl.Any() || _tagConfiguration.HasIntersection(incl);
            }
        }
    }
}
