/*
 * Holds a settings record of three boolean switches, three ThreadSettings_t sub-objects and a
 * ThreadBlockingKind. Copying, equality and hashing all work over these seven properties. The
 * parameterless constructor fills the three thread properties with fresh ThreadSettings_t objects
 * and picks SEMAPHORE_BLOCKING_KIND, while the seven-argument constructor stores whatever it is
 * handed. The copy constructor builds new ThreadSettings_t objects from the source's ones, and
 * Clone goes through it. Equals and GetHashCode walk the same seven properties in the same order,
 * and ToString hands formatting to the AsynchronousPublisherQosPolicySupport singleton.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using Omg.Types;

namespace DDSMonitoring
{
    public class AsynchronousPublisherQosPolicy : ICloneable, IEquatable<AsynchronousPublisherQosPolicy>, IDataTransportType
    {
        /// <summary>
        /// Every property here is a plain auto-property with no checks, so any value can be set at
        /// any time. Changing one after the object is used as a dictionary key or set member
        /// changes its hash and leaves it unreachable there.
        /// </summary>
        public System.Boolean disable_asynchronous_write
        { 
            get;
            set;
        }

        /// <summary>
        /// thread, asynchronous_batch_thread and topic_query_publication_thread get new
        /// ThreadSettings_t objects only in the parameterless constructor; the other constructors
        /// decide what they hold.
        /// </summary>
        public ThreadSettings_t thread
        { 
            get;
            set;
        }

        public System.Boolean disable_asynchronous_batch
        { 
            get;
            set;
        }

        public ThreadSettings_t asynchronous_batch_thread
        { 
            get;
            set;
        }

        public ThreadBlockingKind asynchronous_batch_blocking_kind
        { 
            get;
            set;
        }

        public System.Boolean disable_topic_query_publication
        { 
            get;
            set;
        }

        public ThreadSettings_t topic_query_publication_thread
        { 
            get;
            set;
        }

        public AsynchronousPublisherQosPolicy() 
        {

            thread = new ThreadSettings_t();

            asynchronous_batch_thread = new ThreadSettings_t();

            // SEMAPHORE_BLOCKING_KIND is assigned explicitly instead of relying on the enum's
            // default value.
            asynchronous_batch_blocking_kind = ThreadBlockingKind.SEMAPHORE_BLOCKING_KIND;

            topic_query_publication_thread = new ThreadSettings_t();

        }

        /// <summary>
        /// Arguments are stored as passed, with no copying or null check. If ThreadSettings_t is a
        /// reference type, the caller's thread objects become shared with this instance.
        /// </summary>
        public AsynchronousPublisherQosPolicy(System.Boolean disable_asynchronous_write, ThreadSettings_t thread, System.Boolean disable_asynchronous_batch, ThreadSettings_t asynchronous_batch_thread, ThreadBlockingKind asynchronous_batch_blocking_kind, System.Boolean disable_topic_query_publication, ThreadSettings_t topic_query_publication_thread) 
        { 
            this.disable_asynchronous_write = disable_asynchronous_write;

            this.thread = thread;

            this.disable_asynchronous_batch = disable_asynchronous_batch;

            this.asynchronous_batch_thread = asynchronous_batch_thread;

            this.asynchronous_batch_blocking_kind = asynchronous_batch_blocking_kind;

            this.disable_topic_query_publication = disable_topic_query_publication;

            this.topic_query_publication_thread = topic_query_publication_thread;

        }

        public AsynchronousPublisherQosPolicy(AsynchronousPublisherQosPolicy other)
        {
            // A null source returns before any assignment, so every property stays at its type
            // default. Unlike the parameterless constructor, this path creates no ThreadSettings_t
            // objects and does not set SEMAPHORE_BLOCKING_KIND.
            if (other == null) {
                return;
            }

            disable_asynchronous_write = other.disable_asynchronous_write;

            // Each thread property is rebuilt through ThreadSettings_t's copy constructor instead
            // of taking the source's reference.
            thread = new ThreadSettings_t(other.thread);

            disable_asynchronous_batch = other.disable_asynchronous_batch;

            asynchronous_batch_thread = new ThreadSettings_t(other.asynchronous_batch_thread);

            asynchronous_batch_blocking_kind = other.asynchronous_batch_blocking_kind;

            disable_topic_query_publication = other.disable_topic_query_publication;

            topic_query_publication_thread = new ThreadSettings_t(other.topic_query_publication_thread);
        } 

        public object Clone()
        {
            // Clone is exactly the copy constructor, so the clone is as deep as that constructor
            // makes it.
            return new AsynchronousPublisherQosPolicy(this);
        }

        public override int GetHashCode()
        {
            // System.HashCode mixes the seven values in order with a per-process random seed, so
            // hash values differ between runs and are not for storing. The property list and order
            // match Equals.
            var hashCode = new System.HashCode();
            hashCode.Add(disable_asynchronous_write);
            hashCode.Add(thread);
            hashCode.Add(disable_asynchronous_batch);
            hashCode.Add(asynchronous_batch_thread);
            hashCode.Add(asynchronous_batch_blocking_kind);
            hashCode.Add(disable_topic_query_publication);
            hashCode.Add(topic_query_publication_thread);
            return hashCode.ToHashCode();
        }

        public bool Equals(AsynchronousPublisherQosPolicy other)
        {
            // A null argument is unequal. No == operator is declared in this class, so this is a
            // reference comparison.
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // The && chain stops at the first differing property. The three thread objects compare
            // through ThreadSettings_t.Equals, so that type's rule decides their part of the
            // result.
            return disable_asynchronous_write.Equals(other.disable_asynchronous_write) && 
                   thread.Equals(other.thread) && 
                   disable_asynchronous_batch.Equals(other.disable_asynchronous_batch) && 
                   asynchronous_batch_thread.Equals(other.asynchronous_batch_thread) && 
                   asynchronous_batch_blocking_kind.Equals(other.asynchronous_batch_blocking_kind) && 
                   disable_topic_query_publication.Equals(other.disable_topic_query_publication) && 
                   topic_query_publication_thread.Equals(other.topic_query_publication_thread);
        }

        public override bool Equals(object obj) 
        {
            // An object that is not an AsynchronousPublisherQosPolicy becomes null through as and
            // so compares unequal.
            return Equals(obj as AsynchronousPublisherQosPolicy);
        }

        public override System.String ToString()
        {
            // Text formatting lives in the shared AsynchronousPublisherQosPolicySupport.Instance,
            // not in this class.
            return AsynchronousPublisherQosPolicySupport.Instance.ToString(this);
        }
    }
}
