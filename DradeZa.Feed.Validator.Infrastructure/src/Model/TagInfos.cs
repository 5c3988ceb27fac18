/*
 * Builds the root of a tag tree for one model element. It keeps the element's tags and the shared
 * tag configuration, decides whether the element is allowed, and creates one PropertyTagInfos per
 * attribute. Each PropertyTagInfos may in turn create a nested TagInfos for its attribute's type,
 * passing itself as the parent, so the tree follows type references. A node is allowed only when
 * its parent was allowed and its own include or exclude tags also permit it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using EnsureThat;
using DradeZa.Feed.Validator.Infrastructure.Extensions;
using DradeZa.Feed.Validator.Infrastructure.Model.Xmi;
using TagConstants = DradeZa.Feed.Validator.Infrastructure.Model.Xmi.Constants.TagConstants;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class TagInfos
    {
        private readonly string[] _tagConfiguration;
        private readonly List<XmiInfoTag> _tags;

        public TagInfos(string[] tagConfiguration, XmiInfoElement topic, XmiValidationInfo xmi, bool parentIsAllowed, PropertyTagInfos parentPropertyInfo = null)
        {
            // Ensure throws when topic is null.
            Ensure.That(topic, "topic").IsNotNull();

            TopicName = topic.Name;
            _tagConfiguration = tagConfiguration;
            _tags = topic.Tags;
            // IsAllowedForEventContext reads _tagConfiguration and _tags, so both must be set
            // first. The && evaluates it only when parentIsAllowed is true, so conflicting tags
            // only throw in that case.
            var topicIsAllowed = parentIsAllowed && IsAllowedForEventContext;

            // With a null parentPropertyInfo, each attribute's path is its bare name; with a
            // parent, each path starts with the parent's path.
            PropertyTagInfos = topic.Attributes.Select(p => new PropertyTagInfos(tagConfiguration, p, xmi, topicIsAllowed, parentPropertyInfo)).ToArray();
        }

        public string TopicName { get; set; }

        /// <summary>
        /// Returns a new array on each read.
        /// </summary>
        public string[] EventTags => _tagConfiguration.Select(p => p).ToArray();

        /// <summary>
        /// Unlike the property version, this getter ignores the parent's flag; the constructor
        /// combines the two. An element with both include and exclude tags throws, and one with
        /// neither is allowed.
        /// </summary>
        public bool IsAllowedForEventContext
        {
            get
            {
                var incl = _tags.GetTag(TagConstants.SPORT_INCL)?.GetTagValues().ToArray() ?? new string[] { };
                var excl = _tags.GetTag(TagConstants.SPORT_EXCL)?.GetTagValues().ToArray() ?? new string[] { };

                if (incl.Any() && excl.Any())
                    throw new System.Exception("Topic has excluding and including tags.");

                if (incl.Any() == false && excl.Any() == false)
                    return true;

                // Is it excluded?
                if (excl.Any() && _tagConfiguration.HasIntersection(excl))
                    return false;

                // Not excluded? No incl defined. Include
                return !incl.Any() || _tagConfiguration.HasIntersection(incl);
            }
        }

        /// <summary>
        /// A new dictionary is built on each read, and duplicate tag names throw.
        /// </summary>
        public Dictionary<string, string[] > Tags => _tags.ToDictionary(p => p.Name, p => p.GetTagValues().ToArray());

        public PropertyTagInfos[] PropertyTagInfos { get; set; }
    }
}
