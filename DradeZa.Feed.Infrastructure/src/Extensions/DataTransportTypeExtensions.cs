using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Omg.Dds.Core;
using Omg.Dds.Core.Status;
using Omg.Dds.Topic;
using Omg.Types;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using Attribute = System.Attribute;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    /// <summary>
    /// This class contains methods that provides extensions to data transport types
    /// </summary>
    public static class DataTransportTypeExtensions
    {
        /// <summary>
        /// Check if both <see cref="TDataTransportType"/> are having the same keys within the properties. 
        /// This is used to check if the <see cref="SampleLostStatus"/> from <see cref="IDataTransport.SampleLost"/> event has 
        /// the specified key that has been published as <see cref="IContent{TValue}.Next"/> or as <see cref="IDataTransport.Read"/> or <see cref="IDataTransport.Take"/> back.
        /// </summary> 
        /// <typeparam name="TDataTransportType">The data contract class</typeparam>
        /// <param name="source">The source sample that must have all properties with <see cref="KeyAttribute"/> </param>
        /// <param name="compare">The sample that should be compared against to the source sample</param>
        /// <returns> If <see cref="TDataTransportType"/> objects do not provide any key (<see cref="KeyAttribute"/>), true is being returend for comparing. That behaviour may change in the future.</returns>
        public static bool HasMatchingKeys<TDataTransportType>(this TDataTransportType source, TDataTransportType compare)
            where TDataTransportType : IDataTransportType
        {
            // Any null sample counts as a mismatch, even when both are null.
            if (source == null || compare == null)
            {
                return false;
            }

            // Keys are taken from the static generic type, so key properties declared only on a
            // derived runtime type are ignored.
            var keyProperties = GetKeyProperties(typeof(TDataTransportType)).ToList();

            foreach (var key in keyProperties)
            {
                var sourceKeyValue = key.GetValue(source);
                var compareKeyValue = key.GetValue(compare);

                // One key null and the other set counts as a mismatch.
                if (sourceKeyValue == null && compareKeyValue != null ||
                    sourceKeyValue != null && compareKeyValue == null)
                {
                    return false;
                }

                // Both are not null - now check the key for equality
                if (sourceKeyValue != null || compareKeyValue != null)
                {
                    // Keys are compared by value equality, structurally for arrays.
                    if (!StructuralComparisons.StructuralEqualityComparer.Equals(sourceKeyValue, compareKeyValue))
                    {
                        return false;
                    }
                }
            }
            // Also reached when the type has no key properties, so keyless samples always match.
            return true;
        }

        /// <summary>
        /// Gets a list of <see cref="PropertyInfo"/> which are declared inside <see cref="IDataTransportType"/>s and are decorated with <see cref="KeyAttribute"/>
        /// </summary>
        /// <param name="type">The type</param>
        /// <returns>A collection of <see cref="PropertyInfo"/></returns>
        public static IEnumerable<PropertyInfo> GetKeyProperties(this Type type)
        {
            return type
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CustomAttributes
                    .Any(q => q.AttributeType == typeof(KeyAttribute)));
        }

        /// <summary>
        /// Extension Method for initializing lists inside classes especially useful for <see cref="IDataTransportType"/>
        /// </summary>
        /// <typeparam name="TTransport">The type such as <see cref="IDataTransportType"/></typeparam>
        /// /// <typeparam name="TProperty">The type of the list property</typeparam>
        /// <param name="transportType">the instance</param>
        /// <param name="propertyGetter">A function that returns the list property that shouls be initialized</param>
        /// <param name="values">the values to put into the list</param>
        /// <returns>the provided <see cref="transportType"/></returns>
        public static TTransport InitializeList<TTransport, TProperty>(this TTransport transportType, Func<TTransport, IList<TProperty>> propertyGetter, IList<TProperty> values)
            where TTransport : IDataTransportType
        {
            // The getter is called once per value and must return the same existing list; a null
            // list throws.
            foreach (var value in values)
            {
                propertyGetter(transportType).Add(value);
            }

            return transportType;
        }

        /// <summary>
        /// Extension Method for initializing lists inside classes especially useful for <see cref="IDataTransportType"/>
        /// </summary>
        /// <typeparam name="TTransport">The type such as <see cref="IDataTransportType"/></typeparam>
        /// /// <typeparam name="TProperty">The type of the list property</typeparam>
        /// <param name="transportType">the instance</param>
        /// <param name="propertyGetter">A function that returns the list property that shouls be initialized</param>
        /// <param name="value">the value to put into the list</param>
        /// <returns>the provided <see cref="transportType"/></returns>
        public static TTransport InitializeList<TTransport, TProperty>(this TTransport transportType, Func<TTransport, IList<TProperty>> propertyGetter, TProperty value)
            where TTransport : IDataTransportType
        {
            // Same as above for a single value; the list must already exist.
            propertyGetter(transportType).Add(value);

            return transportType;
        }

        /// <summary>
        /// calculate the identifier according to the available <see cref="KeyAttribute"/>s.
        /// </summary>
        /// <param name="dataTransportType">the type that has keys to put into the identifier</param>
        /// <returns>a MD5 <see cref="Guid"/></returns>
        public static Guid? CalculateIdentifier(this object dataTransportType)
        {
            var keyValues = dataTransportType.GetType()
                .GetProperties()
                .Where(prop => prop.IsDefined(typeof(KeyAttribute), false))
                .ToDictionary(k => k.Name, v => v.GetValue(dataTransportType));

            if (!keyValues.Any())
            {
                return null;
            }

            // Property order follows reflection order, so the Guid depends on that order as well
            // as the values; a reordered or renamed key property changes every identifier.
            var formattedKeys = JsonConvert.SerializeObject(keyValues);
            using var md5 = System.Security.Cryptography.MD5.Create();

            // Key values are hashed as UTF-8, which matches ASCII for ASCII-only keys. MD5 yields
            // exactly the 16 bytes a Guid needs.
            return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(formattedKeys)));
        }

        /// <summary>
        /// Provides the sent time of the provided sample .
        /// A sample can only be sent once.Furthermore a sample is sent by a publisher instance synchronously and is only sent when the remote DataWriter accepted the sample as not-duplicate.
        /// </summary>
        /// <param name="sampleInfo">the sample info to get the sent datetime from the sample</param>
        /// <returns>the source time stamp</returns>
        public static DateTime GetSentTime(this CalviliaSampleInfo sampleInfo)
        {
            // Timestamp set by the writer, converted to UTC.
            return ToDateTime(sampleInfo.SourceTimestamp);
        }

        /// <summary>
        /// Provides the receive time of the provide sample.
        /// </summary>
        /// <param name="sampleInfo">the sample info to get the received datetime from the sample</param>
        /// <returns>the receive time</returns>
        public static DateTime GetReceptionTime(this CalviliaSampleInfo sampleInfo)
        {
            // Timestamp set on the receiving side, converted to UTC.
            return ToDateTime(sampleInfo.ReceptionTimestamp);
        }

        /// <summary>
        /// Converts a "native" DDS <see cref="Time"/> into a proper <see cref="DateTime"/>
        /// </summary>
        /// <param name="time">the time to convert</param>
        /// <returns>the converted <see cref="DateTime"/></returns>
        public static DateTime ToDateTime(this Omg.Dds.Core.Time time)
        {
            var timestamp = new DateTime(1970, 1, 1);
            timestamp = timestamp.AddSeconds(time.Seconds);

            // Integer division truncates to whole milliseconds; for example, 1,999,999 ns adds 1
            // ms. The result is marked as UTC.
            return DateTime.SpecifyKind(timestamp.AddMilliseconds(time.Nanoseconds / 1000000), DateTimeKind.Utc);
        }

        internal static DataInstanceUpdatedEventArgs<TTransport> CreateUpdatedEventArgs<TTransport>(
            this TTransport sample) where TTransport : IDataTransportType
        {
            // The update and delete args built here use a fake sample info derived from the
            // sample, not real transport metadata.
            return new DataInstanceUpdatedEventArgs<TTransport>(sample, new StdkSampleInfoFake(sample));
        }

        internal static DataInstanceDeletedEventArgs<TTransport> CreateDeletedEventArgs<TTransport>(
            this TTransport sample) where TTransport : IDataTransportType
        {
            return new DataInstanceDeletedEventArgs<TTransport>(sample, new StdkSampleInfoFake(sample));
        }
    }
}
