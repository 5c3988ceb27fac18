/*
 * Stand-in for the native DDS libraries nddsc and nddscore, which the vendored DDS C# layer
 * (Renlarex.Dds) calls through P/Invoke and which can't be had here. Built by the build with
 * Debian's gcc into libnddsc.so and libnddscore.so (see nddsc.csproj).
 *
 * It has only the entry points that the timing-and-scoring feed's start, connect, takeover,
 * publish and dispose reach, each doing the plainest real work:
 * - entities (participants, topics, publishers, subscribers, writers, readers, conditions, wait
 *   sets) are handles that hold what was set on them and the entities created in them;
 * - QoS structs hold what is set on them and start from the DDS defaults (there is no XML
 *   parser: profiles give the defaults, and no profile names are known);
 * - type codes hold their members and the type plugin and sample access info that Renlarex.Dds sets;
 * - each sample written is appended as one text line to the file that the environment variable
 *   NDDS_STANDIN_RECORD names (nothing is written without it): the topic, the type and the
 *   members' values, read from the sample through the type code and its sample access info.
 * No network, no delivery to other processes, and no readers get data.
 * The struct layouts shared with Renlarex.Dds are generated from its C# declarations (gen_layout.py).
 */
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "layout.h"

typedef uint8_t DDS_Boolean;
typedef int32_t DDS_ReturnCode_t;
typedef int32_t DDS_ExceptionCode_t;
typedef struct DDS_InstanceHandle_t DDS_InstanceHandle_t;

#define EXPORT __attribute__((visibility("default")))
#define OK 0
#define ERROR 1
#define BAD_PARAMETER 3
#define PRECONDITION_NOT_MET 4
#define BADKIND 6
#define BOUNDS 7

enum { TK_NULL, TK_SHORT, TK_LONG, TK_USHORT, TK_ULONG, TK_FLOAT, TK_DOUBLE, TK_BOOLEAN, TK_CHAR,
       TK_OCTET, TK_STRUCT, TK_UNION, TK_ENUM, TK_STRING, TK_SEQUENCE, TK_ARRAY, TK_ALIAS,
       TK_LONGLONG, TK_ULONGLONG, TK_LONGDOUBLE, TK_WCHAR, TK_WSTRING };

static pthread_mutex_t lock;
static pthread_once_t lock_once = PTHREAD_ONCE_INIT;
static void lock_init(void)
{
    pthread_mutexattr_t a;
    pthread_mutexattr_init(&a);
    pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&lock, &a);
}
static void enter(void) { pthread_once(&lock_once, lock_init); pthread_mutex_lock(&lock); }
static void leave(void) { pthread_mutex_unlock(&lock); }

static char *dup(const char *s) { return s ? strdup(s) : NULL; }

/* ---------------------------------------------------------------- sequences */
/* Every DDS sequence has the layout of DDS_OctetSeq; only the element size differs. Buffers
   are never freed while the sequence may have been copied (QoS are copied by value). */

static DDS_Boolean seq_initialize(struct DDS_OctetSeq *s)
{
    memset(s, 0, sizeof *s);
    s->_owned = 1;
    s->_absolute_maximum = 0x7fffffff;
    s->_elementAllocParams.allocate_pointers = 1;
    s->_elementAllocParams.allocate_memory = 1;
    return 1;
}

static DDS_Boolean seq_ensure_length(struct DDS_OctetSeq *s, int length, int max, size_t size)
{
    if (length < 0 || max < length)
        return 0;
    if ((uint32_t)max > s->_maximum) {
        void *buffer = calloc(max ? max : 1, size);
        if (s->_contiguous_buffer)
            memcpy(buffer, s->_contiguous_buffer, s->_length * size);
        s->_contiguous_buffer = buffer;
        s->_maximum = max;
        s->_owned = 1;
    }
    if ((uint32_t)length > s->_length)
        memset((char *)s->_contiguous_buffer + s->_length * size, 0, (length - s->_length) * size);
    s->_length = length;
    return 1;
}

static void *seq_get_reference(const struct DDS_OctetSeq *s, int i, size_t size)
{
    if (i < 0 || (uint32_t)i >= s->_length)
        return NULL;
    return (char *)s->_contiguous_buffer + i * size;
}

static DDS_Boolean seq_finalize(struct DDS_OctetSeq *s)
{
    memset(s, 0, sizeof *s);
    return 1;
}

#define SEQUENCE(NAME, SIZE) \
    EXPORT DDS_Boolean DDS_##NAME##Seq_initialize(struct DDS_OctetSeq *s) { return seq_initialize(s); } \
    EXPORT int DDS_##NAME##Seq_get_length(const struct DDS_OctetSeq *s) { return s->_length; } \
    EXPORT DDS_Boolean DDS_##NAME##Seq_ensure_length(struct DDS_OctetSeq *s, int length, int max) \
    { return seq_ensure_length(s, length, max, SIZE); } \
    EXPORT void *DDS_##NAME##Seq_get_reference(const struct DDS_OctetSeq *s, int i) \
    { return seq_get_reference(s, i, SIZE); } \
    EXPORT DDS_Boolean DDS_##NAME##Seq_finalize(struct DDS_OctetSeq *s) { return seq_finalize(s); }

SEQUENCE(String, sizeof(char *))

EXPORT char *DDS_StringSeq_get(const struct DDS_OctetSeq *s, int i)
{
    char **element = seq_get_reference(s, i, sizeof(char *));
    return element ? *element : NULL;
}
SEQUENCE(Long, sizeof(int32_t))
SEQUENCE(Octet, 1)
SEQUENCE(DataRepresentationId, sizeof(int16_t))
SEQUENCE(MonitoringMetricSelection, sizeof(struct DDS_MonitoringMetricSelection))
SEQUENCE(TransportUnicastSettings, sizeof(struct DDS_TransportUnicastSettings_t))
SEQUENCE(TransportMulticastSettings, sizeof(struct DDS_TransportMulticastSettings_t))
SEQUENCE(Property, sizeof(struct DDS_Property_t))
SEQUENCE(Tag, sizeof(struct DDS_Tag))
SEQUENCE(EndpointGroup, sizeof(struct DDS_EndpointGroup_t))
SEQUENCE(ChannelSettings, sizeof(struct DDS_ChannelSettings_t))
SEQUENCE(StructMember, sizeof(struct DDS_StructMember))
SEQUENCE(EnumMember, sizeof(struct DDS_EnumMember))
SEQUENCE(UnsignedLong, sizeof(uint32_t))
SEQUENCE(DataWriter, sizeof(void *))
SEQUENCE(DataReader, sizeof(void *))
SEQUENCE(ReadCondition, sizeof(void *))
SEQUENCE(Publisher, sizeof(void *))
SEQUENCE(Subscriber, sizeof(void *))
SEQUENCE(Topic, sizeof(void *))
SEQUENCE(ContentFilteredTopic, sizeof(void *))
SEQUENCE(InstanceHandle, sizeof(struct DDS_InstanceHandle_t))

/* ---------------------------------------------------------------- strings and heap */

EXPORT char *DDS_String_replace(char **string_ptr, const char *new_value)
{
    /* The old string may still be referenced by a copied QoS, so it is left in place. */
    *string_ptr = dup(new_value);
    return *string_ptr;
}

EXPORT char *DDS_String_alloc(int length) { return calloc(1, length >= 0 ? length + 1 : 1); }
EXPORT char *DDS_String_dup(const char *s) { return dup(s); }
EXPORT void DDS_String_free(char *s) { free(s); }

EXPORT void *RENLAREXOsapiHeap_allocateStructureFunc(int length)
{
    return calloc(1, length > 0 ? length : 1);
}

EXPORT void RENLAREXOsapiHeap_freeStructureFunc(void *p) { free(p); }

/* ---------------------------------------------------------------- QoS defaults */
/* The DDS defaults: everything zero except what the standard gives another value. */

static const struct DDS_Duration_t infinite = { 0x7fffffff, 0x7fffffff };

static void resource_limits_default(struct DDS_ResourceLimitsQosPolicy *p)
{
    p->max_samples = p->max_instances = p->max_samples_per_instance = -1;
    p->initial_samples = p->initial_instances = 32;
    p->instance_hash_buckets = 1;
}

#define TOPIC_LIKE_DEFAULTS(q) do { \
    (q)->deadline.period = infinite; \
    (q)->liveliness.lease_duration = infinite; \
    (q)->reliability.max_blocking_time.nanosec = 100000000; \
    (q)->history.depth = 1; \
    resource_limits_default(&(q)->resource_limits); \
} while (0)

#define WRITER_SIDE_DEFAULTS(q) do { \
    (q)->lifespan.duration = infinite; \
    (q)->durability_service.history_depth = 1; \
    (q)->durability_service.max_samples = (q)->durability_service.max_instances = \
        (q)->durability_service.max_samples_per_instance = -1; \
} while (0)

EXPORT DDS_ReturnCode_t DDS_TopicQos_initialize(struct DDS_TopicQos *q)
{
    memset(q, 0, sizeof *q);
    TOPIC_LIKE_DEFAULTS(q);
    WRITER_SIDE_DEFAULTS(q);
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DataWriterQos_initialize(struct DDS_DataWriterQos *q)
{
    memset(q, 0, sizeof *q);
    TOPIC_LIKE_DEFAULTS(q);
    q->reliability.kind = 1; /* reliable */
    q->writer_data_lifecycle.autodispose_unregistered_instances = 1;
    q->writer_data_lifecycle.autopurge_unregistered_instances_delay = infinite;
    q->writer_data_lifecycle.autopurge_disposed_instances_delay = infinite;
    WRITER_SIDE_DEFAULTS(q);
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DataReaderQos_initialize(struct DDS_DataReaderQos *q)
{
    memset(q, 0, sizeof *q);
    TOPIC_LIKE_DEFAULTS(q);
    q->reader_data_lifecycle.autopurge_nowriter_samples_delay = infinite;
    q->reader_data_lifecycle.autopurge_disposed_samples_delay = infinite;
    q->reader_data_lifecycle.autopurge_disposed_instances_delay = infinite;
    q->reader_data_lifecycle.autopurge_nowriter_instances_delay = infinite;
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_PublisherQos_initialize(struct DDS_PublisherQos *q)
{
    memset(q, 0, sizeof *q);
    q->entity_factory.autoenable_created_entities = 1;
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_SubscriberQos_initialize(struct DDS_SubscriberQos *q)
{
    memset(q, 0, sizeof *q);
    q->entity_factory.autoenable_created_entities = 1;
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantQos_initialize(struct DDS_DomainParticipantQos *q)
{
    memset(q, 0, sizeof *q);
    q->entity_factory.autoenable_created_entities = 1;
    /* Room for the partitions, user data and properties a participant announces. */
    struct DDS_DomainParticipantResourceLimitsQosPolicy *r = &q->resource_limits;
    r->participant_user_data_max_length = r->topic_data_max_length = 256;
    r->publisher_group_data_max_length = r->subscriber_group_data_max_length = 256;
    r->writer_user_data_max_length = r->reader_user_data_max_length = 256;
    r->max_partitions = 64;
    r->max_partition_cumulative_characters = 256;
    r->participant_property_list_max_length = r->writer_property_list_max_length = r->reader_property_list_max_length = 32;
    r->participant_property_string_max_length = r->writer_property_string_max_length = r->reader_property_string_max_length = 4096;
    r->max_endpoint_groups = 32;
    r->max_endpoint_group_cumulative_characters = 1024;
    r->channel_seq_max_length = 32;
    r->channel_filter_expression_max_length = 256;
    /* The size of the built-in string type, which a participant's properties always name. */
    struct DDS_OctetSeq *properties = (struct DDS_OctetSeq *)&q->property.value;
    seq_initialize(properties);
    seq_ensure_length(properties, 1, 1, sizeof(struct DDS_Property_t));
    struct DDS_Property_t *string_size = properties->_contiguous_buffer;
    string_size->name = dup("dds.builtin_type.string.max_size");
    string_size->value = dup("1024");
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantQos_get_defaultI(struct DDS_DomainParticipantQos *q)
{
    return DDS_DomainParticipantQos_initialize(q);
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactoryQos_initialize(struct DDS_DomainParticipantFactoryQos *q)
{
    memset(q, 0, sizeof *q);
    q->entity_factory.autoenable_created_entities = 1;
    return OK;
}

#define ZERO_INIT(TYPE, RET, VALUE) \
    EXPORT RET TYPE##_initialize(struct TYPE *p) { memset(p, 0, sizeof *p); return VALUE; }
#define ZERO_INIT_VOID(TYPE) \
    EXPORT void TYPE##_initialize(struct TYPE *p) { memset(p, 0, sizeof *p); }
ZERO_INIT(DDS_MonitoringMetricSelection, int32_t, 1)
ZERO_INIT(DDS_TransportMulticastSettings_t, int32_t, 1)
ZERO_INIT(DDS_EndpointGroup_t, int32_t, 1)
ZERO_INIT(DDS_ChannelSettings_t, int32_t, 1)
ZERO_INIT_VOID(DDS_EntityNameQosPolicy)
ZERO_INIT_VOID(DDS_ProfileQosPolicy)

/* Finalizing leaves the buffers: the struct may be a copy of one an entity holds. */
#define FINALIZE(TYPE, RET, VALUE) EXPORT RET TYPE##_finalize(struct TYPE *p) { (void)p; return VALUE; }
#define FINALIZE_VOID(TYPE) EXPORT void TYPE##_finalize(struct TYPE *p) { (void)p; }
FINALIZE(DDS_TopicQos, DDS_ReturnCode_t, OK)
FINALIZE(DDS_DataWriterQos, DDS_ReturnCode_t, OK)
FINALIZE(DDS_DataReaderQos, DDS_ReturnCode_t, OK)
FINALIZE(DDS_PublisherQos, DDS_ReturnCode_t, OK)
FINALIZE(DDS_SubscriberQos, DDS_ReturnCode_t, OK)
FINALIZE(DDS_DomainParticipantQos, DDS_ReturnCode_t, OK)
FINALIZE(DDS_DomainParticipantFactoryQos, DDS_ReturnCode_t, OK)
FINALIZE_VOID(DDS_MonitoringMetricSelection)
FINALIZE_VOID(DDS_TransportMulticastSettings_t)
FINALIZE_VOID(DDS_EndpointGroup_t)
FINALIZE_VOID(DDS_ChannelSettings_t)
FINALIZE_VOID(DDS_EntityNameQosPolicy)
FINALIZE_VOID(DDS_ProfileQosPolicy)
FINALIZE_VOID(DDS_DiscoveryQosPolicy)
FINALIZE_VOID(DDS_DiscoveryConfigQosPolicy)

/* ---------------------------------------------------------------- entities */

enum { K_FACTORY = 1, K_PARTICIPANT, K_TOPIC, K_PUBLISHER, K_SUBSCRIBER, K_WRITER, K_READER,
       K_STATUS_CONDITION, K_GUARD_CONDITION, K_READ_CONDITION, K_WAITSET };

typedef struct List { void **items; int count, capacity; } List;

static void list_add(List *l, void *item)
{
    if (l->count == l->capacity) {
        l->capacity = l->capacity ? 2 * l->capacity : 8;
        l->items = realloc(l->items, l->capacity * sizeof(void *));
    }
    l->items[l->count++] = item;
}

static int list_remove(List *l, void *item)
{
    for (int i = 0; i < l->count; i++)
        if (l->items[i] == item) {
            memmove(l->items + i, l->items + i + 1, (l->count - i - 1) * sizeof(void *));
            l->count--;
            return 1;
        }
    return 0;
}

typedef struct TypeCode TypeCode;

typedef struct Instance { char *key; DDS_InstanceHandle_t handle; } Instance;

typedef struct Entity {
    /* A topic starts as the C# layer reads it (DDS_TopicWrapperI): its entity and its topic
       description, both the topic itself here. */
    struct Entity *as_entity, *as_description;
    int kind;
    struct Entity *parent;
    void *cxx_data, *user_object;
    int enabled;
    DDS_InstanceHandle_t handle;
    void *qos;
    size_t qos_size;
    void *listener;
    uint32_t mask;
    struct Entity *status_condition;
    List children;
    /* participant */
    int domain_id;
    List type_names, type_plugins;
    struct Entity *builtin_subscriber;
    struct DDS_TopicQos default_topic_qos;
    /* topic */
    char *name, *type_name;
    TypeCode *type;
    struct PRESTypePlugin *plugin;
    /* writer, reader */
    struct Entity *topic;
    List instances;
    void *endpoint_data;
    /* publisher: how deep its coherent sets are open */
    int coherent;
    /* conditions and wait sets */
    int trigger, iterator;
    uint32_t sample_states, view_states, instance_states;
} Entity;

static int next_handle = 1;

static Entity *entity_new(int kind, Entity *parent, const void *qos, size_t qos_size, const void *listener, size_t listener_size, uint32_t mask)
{
    Entity *e = calloc(1, sizeof *e);
    e->as_entity = e->as_description = e;
    e->kind = kind;
    e->parent = parent;
    int h = __sync_fetch_and_add(&next_handle, 1);
    memcpy(e->handle.keyHash.value.element0, &h, sizeof h);
    e->handle.keyHash.length = 16;
    e->handle.isValid = 1;
    if (qos) {
        e->qos = malloc(qos_size);
        memcpy(e->qos, qos, qos_size);
        e->qos_size = qos_size;
    }
    if (listener) {
        e->listener = malloc(listener_size);
        memcpy(e->listener, listener, listener_size);
    }
    e->mask = mask;
    if (parent)
        list_add(&parent->children, e);
    return e;
}

static void entity_delete(Entity *e)
{
    while (e->children.count)
        entity_delete(e->children.items[e->children.count - 1]);
    if (e->parent)
        list_remove(&e->parent->children, e);
    if (e->status_condition)
        free(e->status_condition);
    free(e->qos);
    free(e->listener);
    free(e->children.items);
    free(e->name);
    free(e->type_name);
    free(e);
}

static DDS_ReturnCode_t children_of_kind(Entity *e, int kind, struct DDS_OctetSeq *seq)
{
    int n = 0;
    for (int i = 0; i < e->children.count; i++)
        n += ((Entity *)e->children.items[i])->kind == kind;
    seq_ensure_length(seq, n, n > (int)seq->_maximum ? n : (int)seq->_maximum, sizeof(void *));
    n = 0;
    for (int i = 0; i < e->children.count; i++)
        if (((Entity *)e->children.items[i])->kind == kind)
            ((void **)seq->_contiguous_buffer)[n++] = e->children.items[i];
    return OK;
}

static Entity factory = { .kind = K_FACTORY, .enabled = 1 };
static struct DDS_DomainParticipantFactoryQos factory_qos;
static int factory_qos_set;

EXPORT Entity *DDS_DomainParticipantFactory_get_instance(void)
{
    enter();
    if (!factory_qos_set) {
        DDS_DomainParticipantFactoryQos_initialize(&factory_qos);
        factory_qos_set = 1;
    }
    leave();
    return &factory;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_set_factory_plugin_support_w_paramsI(Entity *f, void *support, DDS_Boolean automatic_registration, DDS_Boolean default_proxy)
{
    (void)f; (void)support; (void)automatic_registration; (void)default_proxy;
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_lockI(Entity *f) { (void)f; enter(); return OK; }
EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_unlockI(Entity *f) { (void)f; leave(); return OK; }
EXPORT DDS_ReturnCode_t DDS_Entity_lock(Entity *e) { (void)e; enter(); return OK; }
EXPORT DDS_ReturnCode_t DDS_Entity_unlock(Entity *e) { (void)e; leave(); return OK; }

EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_get_qos(Entity *f, struct DDS_DomainParticipantFactoryQos *q)
{
    DDS_DomainParticipantFactory_get_instance();
    (void)f;
    *q = factory_qos;
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_set_qos(Entity *f, const struct DDS_DomainParticipantFactoryQos *q)
{
    DDS_DomainParticipantFactory_get_instance();
    (void)f;
    factory_qos = *q;
    return OK;
}

EXPORT Entity *DDS_DomainParticipantFactory_create_participant(Entity *f, int domain_id, const struct DDS_DomainParticipantQos *q, const struct DDS_DomainParticipantListener *l, uint32_t mask)
{
    enter();
    Entity *p = entity_new(K_PARTICIPANT, f, q, sizeof *q, l, sizeof *l, mask);
    p->domain_id = domain_id;
    p->enabled = factory_qos.entity_factory.autoenable_created_entities;
    DDS_TopicQos_initialize(&p->default_topic_qos);
    leave();
    return p;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_delete_participant(Entity *f, Entity *p)
{
    (void)f;
    enter();
    /* As DDS requires, a participant that still holds entities is not deleted. */
    DDS_ReturnCode_t rc = p->children.count > (p->builtin_subscriber ? 1 : 0) ? PRECONDITION_NOT_MET : OK;
    if (rc == OK)
        entity_delete(p);
    leave();
    return rc;
}

EXPORT DDS_ReturnCode_t DDS_Entity_set_reserved_cxx_dataI(Entity *e, void *data) { e->cxx_data = data; return OK; }
EXPORT void *DDS_Entity_get_reserved_cxx_dataI(Entity *e) { return e->cxx_data; }
EXPORT DDS_ReturnCode_t DDS_Entity_enable(Entity *e) { e->enabled = 1; return OK; }
EXPORT DDS_Boolean DDS_Entity_is_enabled(Entity *e) { return e->enabled != 0; }
EXPORT DDS_InstanceHandle_t DDS_Entity_get_instance_handle(Entity *e) { return e->handle; }

EXPORT Entity *DDS_Entity_get_statuscondition(Entity *e)
{
    enter();
    if (!e->status_condition) {
        e->status_condition = entity_new(K_STATUS_CONDITION, NULL, NULL, 0, NULL, 0, 0);
        e->status_condition->parent = e;
    }
    leave();
    return e->status_condition;
}

EXPORT DDS_ReturnCode_t DDS_StatusCondition_set_enabled_statuses(Entity *c, uint32_t mask) { c->mask = mask; return OK; }

EXPORT int DDS_DomainParticipant_get_domain_id(Entity *p) { return p->domain_id; }

EXPORT DDS_ReturnCode_t DDS_DomainParticipant_set_qos(Entity *p, const struct DDS_DomainParticipantQos *q)
{
    enter();
    memcpy(p->qos, q, sizeof *q);
    leave();
    return OK;
}

EXPORT Entity *DDS_DomainParticipant_get_builtin_subscriber(Entity *p)
{
    enter();
    if (!p->builtin_subscriber) {
        struct DDS_SubscriberQos q;
        DDS_SubscriberQos_initialize(&q);
        Entity *sub = p->builtin_subscriber = entity_new(K_SUBSCRIBER, p, &q, sizeof q, NULL, 0, 0);
        sub->enabled = 1;
        /* Its readers of the discovery topics; they get no data, as nothing is discovered. */
        static const char *const builtin[][2] = {
            { "DCPSParticipant", "DDS::ParticipantBuiltinTopicData" },
            { "DCPSPublication", "DDS::PublicationBuiltinTopicData" },
            { "DCPSSubscription", "DDS::SubscriptionBuiltinTopicData" },
            { "DCPSTopic", "DDS::TopicBuiltinTopicData" },
        };
        for (int i = 0; i < 4; i++) {
            struct DDS_DataReaderQos rq;
            DDS_DataReaderQos_initialize(&rq);
            Entity *topic = entity_new(K_TOPIC, sub, NULL, 0, NULL, 0, 0);
            topic->name = dup(builtin[i][0]);
            topic->type_name = dup(builtin[i][1]);
            topic->enabled = 1;
            Entity *reader = entity_new(K_READER, sub, &rq, sizeof rq, NULL, 0, 0);
            reader->topic = topic;
            reader->enabled = 1;
        }
    }
    leave();
    return p->builtin_subscriber;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipant_get_default_topic_qos(Entity *p, struct DDS_TopicQos *q)
{
    *q = p->default_topic_qos;
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipant_register_type(Entity *p, const char *type_name, const struct PRESTypePlugin *plugin, void *registration_data)
{
    (void)registration_data;
    enter();
    int known = 0;
    for (int i = 0; i < p->type_names.count && !known; i++)
        known = strcmp(p->type_names.items[i], type_name) == 0;
    if (!known) {
        struct PRESTypePlugin *copy = malloc(sizeof *copy);
        *copy = *plugin;
        list_add(&p->type_names, dup(type_name));
        list_add(&p->type_plugins, copy);
    }
    leave();
    return OK;
}

EXPORT Entity *DDS_DomainParticipant_create_topic(Entity *p, const char *name, const char *type_name, const struct DDS_TopicQos *q, const struct DDS_TopicListener *l, uint32_t mask)
{
    enter();
    struct PRESTypePlugin *plugin = NULL;
    for (int i = 0; i < p->type_names.count; i++)
        if (strcmp(p->type_names.items[i], type_name) == 0)
            plugin = p->type_plugins.items[i];
    Entity *t = NULL;
    if (plugin) {
        t = entity_new(K_TOPIC, p, q, sizeof *q, l, sizeof *l, mask);
        t->name = dup(name);
        t->type_name = dup(type_name);
        t->plugin = plugin;
        t->type = plugin->typeCode;
        t->enabled = p->enabled;
    }
    leave();
    return t;
}

EXPORT Entity *DDS_Topic_narrow(Entity *description) { return description && description->kind == K_TOPIC ? description : NULL; }
EXPORT const char *DDS_TopicDescription_get_name(Entity *t) { return t->name; }
EXPORT const char *DDS_TopicDescription_get_type_name(Entity *t) { return t->type_name; }
/* The slot in which the C# layer keeps its own object for the description. */
EXPORT void **DDS_TopicDescription_get_user_objectI(Entity *t) { return &t->user_object; }

static int has_users(Entity *p, Entity *topic)
{
    for (int i = 0; i < p->children.count; i++) {
        Entity *c = p->children.items[i];
        if ((c->kind == K_PUBLISHER || c->kind == K_SUBSCRIBER))
            for (int j = 0; j < c->children.count; j++)
                if (((Entity *)c->children.items[j])->topic == topic)
                    return 1;
    }
    return 0;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipant_delete_topic(Entity *p, Entity *t)
{
    enter();
    DDS_ReturnCode_t rc = has_users(p, t) ? PRECONDITION_NOT_MET : OK;
    if (rc == OK)
        entity_delete(t);
    leave();
    return rc;
}

EXPORT Entity *DDS_DomainParticipant_create_publisher(Entity *p, const struct DDS_PublisherQos *q, const struct DDS_PublisherListener *l, uint32_t mask)
{
    enter();
    Entity *e = entity_new(K_PUBLISHER, p, q, sizeof *q, l, sizeof *l, mask);
    e->enabled = p->enabled && ((struct DDS_DomainParticipantQos *)p->qos)->entity_factory.autoenable_created_entities;
    leave();
    return e;
}

EXPORT Entity *DDS_DomainParticipant_create_subscriber(Entity *p, const struct DDS_SubscriberQos *q, const struct DDS_SubscriberListener *l, uint32_t mask)
{
    enter();
    Entity *e = entity_new(K_SUBSCRIBER, p, q, sizeof *q, l, sizeof *l, mask);
    e->enabled = p->enabled && ((struct DDS_DomainParticipantQos *)p->qos)->entity_factory.autoenable_created_entities;
    leave();
    return e;
}

static DDS_ReturnCode_t delete_empty(Entity *e)
{
    enter();
    DDS_ReturnCode_t rc = e->children.count ? PRECONDITION_NOT_MET : OK;
    if (rc == OK)
        entity_delete(e);
    leave();
    return rc;
}

EXPORT DDS_ReturnCode_t DDS_DomainParticipant_delete_publisher(Entity *p, Entity *e) { (void)p; return delete_empty(e); }
EXPORT DDS_ReturnCode_t DDS_DomainParticipant_delete_subscriber(Entity *p, Entity *e) { (void)p; return delete_empty(e); }
EXPORT DDS_ReturnCode_t DDS_DomainParticipant_get_publishers(Entity *p, struct DDS_OctetSeq *s) { return children_of_kind(p, K_PUBLISHER, s); }
EXPORT DDS_ReturnCode_t DDS_DomainParticipant_get_subscribers(Entity *p, struct DDS_OctetSeq *s) { return children_of_kind(p, K_SUBSCRIBER, s); }
EXPORT DDS_ReturnCode_t DDS_DomainParticipant_get_topics(Entity *p, struct DDS_OctetSeq *s) { return children_of_kind(p, K_TOPIC, s); }
/* Nothing is discovered: no other participant is ever reached. */
EXPORT DDS_ReturnCode_t DDS_DomainParticipant_get_discovered_participants(Entity *p, struct DDS_OctetSeq *s) { return children_of_kind(p, -1, s); }
/* Content-filtered topics are never created here. */
EXPORT DDS_ReturnCode_t DDS_DomainParticipant_get_contentfilteredtopics(Entity *p, struct DDS_OctetSeq *s) { return children_of_kind(p, -1, s); }

EXPORT DDS_ReturnCode_t DDS_DomainParticipant_delete_contained_entities(Entity *p)
{
    enter();
    while (p->children.count)
        entity_delete(p->children.items[p->children.count - 1]);
    p->builtin_subscriber = NULL;
    leave();
    return OK;
}

EXPORT Entity *DDS_Publisher_create_datawriter_disabledI(Entity *pub, DDS_Boolean *need_enable, Entity *topic, const struct DDS_DataWriterQos *q, const struct DDS_DataWriterListener *l, uint32_t mask)
{
    enter();
    Entity *w = entity_new(K_WRITER, pub, q, sizeof *q, l, sizeof *l, mask);
    w->topic = topic;
    *need_enable = pub->enabled && ((struct DDS_PublisherQos *)pub->qos)->entity_factory.autoenable_created_entities;
    leave();
    return w;
}

EXPORT DDS_ReturnCode_t DDS_Publisher_delete_datawriter(Entity *pub, Entity *w) { (void)pub; return delete_empty(w); }
EXPORT DDS_ReturnCode_t DDS_Publisher_begin_coherent_changes(Entity *pub) { pub->coherent++; return OK; }
EXPORT DDS_ReturnCode_t DDS_Publisher_end_coherent_changes(Entity *pub)
{
    if (pub->coherent == 0)
        return PRECONDITION_NOT_MET;
    pub->coherent--;
    return OK;
}
EXPORT DDS_ReturnCode_t DDS_Publisher_get_all_datawriters(Entity *pub, struct DDS_OctetSeq *s) { return children_of_kind(pub, K_WRITER, s); }

EXPORT Entity *DDS_Subscriber_create_datareader_disabledI(Entity *sub, DDS_Boolean *need_enable, Entity *topic, const struct DDS_DataReaderQos *q, const struct DDS_DataReaderListener *l, uint32_t mask)
{
    enter();
    Entity *r = entity_new(K_READER, sub, q, sizeof *q, l, sizeof *l, mask);
    r->topic = topic;
    *need_enable = sub->enabled && ((struct DDS_SubscriberQos *)sub->qos)->entity_factory.autoenable_created_entities;
    leave();
    return r;
}

EXPORT Entity *DDS_Subscriber_lookup_datareader(Entity *sub, const char *topic_name)
{
    Entity *found = NULL;
    enter();
    for (int i = 0; i < sub->children.count && !found; i++) {
        Entity *r = sub->children.items[i];
        if (r->topic && strcmp(r->topic->name, topic_name) == 0)
            found = r;
    }
    leave();
    return found;
}

EXPORT DDS_ReturnCode_t DDS_Subscriber_delete_datareader(Entity *sub, Entity *r) { (void)sub; return delete_empty(r); }
EXPORT DDS_ReturnCode_t DDS_Subscriber_get_all_datareaders(Entity *sub, struct DDS_OctetSeq *s) { return children_of_kind(sub, K_READER, s); }

EXPORT Entity *DDS_DataReader_get_topicdescription(Entity *r) { return r->topic; }

EXPORT DDS_ReturnCode_t DDS_DataReader_get_qos(Entity *r, struct DDS_DataReaderQos *q)
{
    memcpy(q, r->qos, sizeof *q);
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_DataReader_set_listenerI(Entity *r, const struct DDS_DataReaderListener *l, uint32_t mask, int log_warning)
{
    (void)log_warning;
    enter();
    if (!r->listener)
        r->listener = malloc(sizeof *l);
    memcpy(r->listener, l, sizeof *l);
    r->mask = mask;
    leave();
    return OK;
}

/* No other participant exists to send historical data, so there is nothing to wait for. */
EXPORT DDS_ReturnCode_t DDS_DataReader_wait_for_historical_data(Entity *r, const struct DDS_Duration_t *max_wait)
{
    (void)max_wait;
    return r->enabled ? OK : 6; /* NOT_ENABLED */
}

EXPORT Entity *DDS_DataReader_create_readcondition(Entity *r, uint32_t sample_states, uint32_t view_states, uint32_t instance_states)
{
    enter();
    Entity *c = entity_new(K_READ_CONDITION, r, NULL, 0, NULL, 0, 0);
    c->sample_states = sample_states;
    c->view_states = view_states;
    c->instance_states = instance_states;
    leave();
    return c;
}

EXPORT DDS_ReturnCode_t DDS_DataReader_get_all_read_conditions(Entity *r, struct DDS_OctetSeq *s) { return children_of_kind(r, K_READ_CONDITION, s); }

EXPORT DDS_ReturnCode_t DDS_DataReader_delete_contained_entities(Entity *r)
{
    enter();
    while (r->children.count)
        entity_delete(r->children.items[r->children.count - 1]);
    leave();
    return OK;
}

/* ---------------------------------------------------------------- conditions and wait sets */

EXPORT Entity *DDS_WaitSet_new(void) { return entity_new(K_WAITSET, NULL, NULL, 0, NULL, 0, 0); }
EXPORT DDS_ReturnCode_t DDS_WaitSet_delete(Entity *w) { free(w->children.items); free(w); return OK; }

/* A wait set lists its conditions without owning them. */
EXPORT DDS_ReturnCode_t DDS_WaitSet_attach_condition(Entity *w, Entity *c)
{
    enter();
    list_remove(&w->children, c);
    list_add(&w->children, c);
    leave();
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_WaitSet_detach_condition(Entity *w, Entity *c)
{
    enter();
    DDS_ReturnCode_t rc = list_remove(&w->children, c) ? OK : BAD_PARAMETER;
    leave();
    return rc;
}

/* Guard conditions are the only ones that trigger here: no data or status change arrives for
   read and status conditions. */
static pthread_mutex_t wait_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t triggered = PTHREAD_COND_INITIALIZER;

static int any_triggered(Entity *w)
{
    for (int i = 0; i < w->children.count; i++)
        if (((Entity *)w->children.items[i])->trigger)
            return 1;
    return 0;
}

EXPORT DDS_ReturnCode_t DDS_WaitSet_waitI(Entity *w, struct DDS_OctetSeq *active, const struct DDS_Duration_t *timeout)
{
    (void)active;
    struct timespec deadline;
    clock_gettime(CLOCK_REALTIME, &deadline);
    int infinite = timeout->sec == 0x7fffffff;
    deadline.tv_sec += timeout->sec + (deadline.tv_nsec + timeout->nanosec) / 1000000000;
    deadline.tv_nsec = (deadline.tv_nsec + timeout->nanosec) % 1000000000;
    int rc = 0;
    pthread_mutex_lock(&wait_lock);
    while (!any_triggered(w) && rc == 0)
        rc = infinite ? pthread_cond_wait(&triggered, &wait_lock) : pthread_cond_timedwait(&triggered, &wait_lock, &deadline);
    int found = any_triggered(w);
    pthread_mutex_unlock(&wait_lock);
    return found ? OK : 10; /* TIMEOUT */
}

EXPORT void DDS_WaitSet_end_waitI(Entity *w) { (void)w; }

/* Counts the attached conditions (only the triggered ones when asked) and starts handing them
   out through get_next_conditionI. */
EXPORT int DDS_WaitSet_start_conditions_iteratorI(Entity *w, int active_only)
{
    enter();
    int n = 0;
    for (int i = 0; i < w->children.count; i++)
        n += !active_only || ((Entity *)w->children.items[i])->trigger;
    w->iterator = 0;
    return n;
}

EXPORT Entity *DDS_WaitSet_get_next_conditionI(Entity *w, int active_only)
{
    while (w->iterator < w->children.count) {
        Entity *c = w->children.items[w->iterator++];
        if (!active_only || c->trigger)
            return c;
    }
    return NULL;
}

EXPORT void DDS_WaitSet_end_conditions_iteratorI(Entity *w) { (void)w; leave(); }

EXPORT DDS_Boolean DDS_Condition_get_trigger_value(Entity *c) { return c->trigger != 0; }

EXPORT Entity *DDS_GuardCondition_new(void) { return entity_new(K_GUARD_CONDITION, NULL, NULL, 0, NULL, 0, 0); }
EXPORT DDS_ReturnCode_t DDS_GuardCondition_delete(Entity *c) { free(c); return OK; }
EXPORT DDS_ReturnCode_t DDS_GuardCondition_set_trigger_value(Entity *c, DDS_Boolean value)
{
    pthread_mutex_lock(&wait_lock);
    c->trigger = value;
    pthread_cond_broadcast(&triggered);
    pthread_mutex_unlock(&wait_lock);
    return OK;
}
EXPORT void DDS_Condition_set_user_objectI(Entity *c, void *o) { c->user_object = o; }
EXPORT void *DDS_Condition_get_user_objectI(Entity *c) { return c->user_object; }

/* ---------------------------------------------------------------- QoS provider */
/* Holds the profile policy and the default library and profile; no XML is read, so no
   profile is known and every profile gives the default QoS. */

static struct {
    struct DDS_ProfileQosPolicy profile;
    char *library, *default_profile;
} provider;

EXPORT void *DDS_DomainParticipantFactory_get_qos_providerI(Entity *f) { (void)f; return &provider; }
EXPORT DDS_ReturnCode_t DDS_QosProvider_load_profilesI(void *p, int reload) { (void)p; (void)reload; return OK; }
EXPORT DDS_ReturnCode_t DDS_DomainParticipantFactory_reload_profiles(Entity *f) { (void)f; return OK; }
EXPORT void DDS_QosProvider_get_profile_qos(void *p, struct DDS_ProfileQosPolicy *q) { (void)p; *q = provider.profile; }
EXPORT void DDS_QosProvider_set_profile_qos(void *p, const struct DDS_ProfileQosPolicy *q) { (void)p; provider.profile = *q; }
EXPORT DDS_ReturnCode_t DDS_QosProvider_set_default_library(void *p, const char *library) { (void)p; provider.library = dup(library); return OK; }
EXPORT const char *DDS_QosProvider_get_default_profile(void *p) { (void)p; return provider.default_profile; }

EXPORT DDS_ReturnCode_t DDS_QosProvider_set_default_profile(void *p, const char *library, const char *profile)
{
    (void)p;
    if (library)
        provider.library = dup(library);
    provider.default_profile = dup(profile);
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_QosProvider_get_qos_profiles(void *p, struct DDS_OctetSeq *names, const char *library)
{
    (void)p; (void)library;
    seq_ensure_length(names, 0, names->_maximum, sizeof(char *));
    return OK;
}

EXPORT DDS_ReturnCode_t DDS_QosProvider_get_participant_qos_from_profile(void *p, struct DDS_DomainParticipantQos *q, const char *l, const char *n) { (void)p; (void)l; (void)n; return DDS_DomainParticipantQos_initialize(q); }
EXPORT DDS_ReturnCode_t DDS_QosProvider_get_publisher_qos_from_profile(void *p, struct DDS_PublisherQos *q, const char *l, const char *n) { (void)p; (void)l; (void)n; return DDS_PublisherQos_initialize(q); }
EXPORT DDS_ReturnCode_t DDS_QosProvider_get_subscriber_qos_from_profile(void *p, struct DDS_SubscriberQos *q, const char *l, const char *n) { (void)p; (void)l; (void)n; return DDS_SubscriberQos_initialize(q); }
EXPORT DDS_ReturnCode_t DDS_QosProvider_get_topic_qos_from_profile(void *p, struct DDS_TopicQos *q, const char *l, const char *n, const char *t) { (void)p; (void)l; (void)n; (void)t; return DDS_TopicQos_initialize(q); }
EXPORT DDS_ReturnCode_t DDS_QosProvider_get_datawriter_qos_from_profile(void *p, struct DDS_DataWriterQos *q, const char *l, const char *n, const char *t) { (void)p; (void)l; (void)n; (void)t; return DDS_DataWriterQos_initialize(q); }
EXPORT DDS_ReturnCode_t DDS_QosProvider_get_datareader_qos_from_profile(void *p, struct DDS_DataReaderQos *q, const char *l, const char *n, const char *t) { (void)p; (void)l; (void)n; (void)t; return DDS_DataReaderQos_initialize(q); }

/* ---------------------------------------------------------------- logging */

static struct { void *device; int verbosity[16]; } logger;

EXPORT void *NDDS_Config_Logger_get_instance(void) { return &logger; }
EXPORT void *NDDS_Config_Logger_get_output_device(void *l) { (void)l; return logger.device; }
EXPORT DDS_Boolean NDDS_Config_Logger_set_output_device(void *l, void *device) { (void)l; logger.device = device; return 1; }
/* Nothing sets another print format: the default (0). */
EXPORT int NDDS_Config_Logger_get_print_format(void *l) { (void)l; return 0; }

EXPORT void NDDS_Config_Logger_set_verbosity_by_category(void *l, int category, int verbosity)
{
    (void)l;
    if (category >= 0 && category < 16)
        logger.verbosity[category] = verbosity;
}

/* ---------------------------------------------------------------- type codes */

typedef struct Member {
    char *name;
    int id;
    TypeCode *type;
    char flags; /* 1 key, 2 required, 0 optional */
    DDS_Boolean is_pointer;
} Member;

struct TypeCode {
    int kind;
    char *name;
    uint32_t bound;
    int extensibility;
    int member_count, member_capacity;
    Member *members;
    TypeCode *content;
    struct RTIXCdrSampleAccessInfo *access_info;
    void *type_plugin;
    DDS_Boolean copyable;
};

static char factory_instance;

EXPORT void *DDS_TypeCodeFactory_get_instance(void) { return &factory_instance; }

static TypeCode *tc_new(int kind, const char *name, DDS_ExceptionCode_t *ex)
{
    TypeCode *tc = calloc(1, sizeof *tc);
    tc->kind = kind;
    tc->name = dup(name);
    *ex = 0;
    return tc;
}

EXPORT TypeCode *DDS_TypeCodeFactory_get_primitive_tc(void *f, int kind)
{
    static TypeCode primitives[TK_WSTRING + 1];
    (void)f;
    if (kind < 0 || kind > TK_WSTRING)
        return NULL;
    primitives[kind].kind = kind;
    return &primitives[kind];
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_string_tc(void *f, uint32_t bound, DDS_ExceptionCode_t *ex)
{
    (void)f;
    TypeCode *tc = tc_new(TK_STRING, NULL, ex);
    tc->bound = bound;
    return tc;
}

static void add_member(TypeCode *tc, const char *name, int id, TypeCode *type, char flags, DDS_Boolean is_pointer)
{
    if (tc->member_count == tc->member_capacity) {
        tc->member_capacity = tc->member_capacity ? 2 * tc->member_capacity : 8;
        tc->members = realloc(tc->members, tc->member_capacity * sizeof(Member));
    }
    tc->members[tc->member_count++] = (Member){ dup(name), id, type, flags, is_pointer };
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_struct_tc_ex(void *f, const char *name, int extensibility, const struct DDS_OctetSeq *members, DDS_ExceptionCode_t *ex)
{
    (void)f;
    TypeCode *tc = tc_new(TK_STRUCT, name, ex);
    tc->extensibility = extensibility;
    for (uint32_t i = 0; i < members->_length; i++) {
        struct DDS_StructMember *m = (struct DDS_StructMember *)members->_contiguous_buffer + i;
        add_member(tc, m->name, m->id, m->type, m->is_key ? 1 : m->is_optional ? 0 : 2, m->is_pointer);
    }
    return tc;
}

EXPORT uint32_t DDS_TypeCode_add_member_ex(TypeCode *tc, const char *name, int id, TypeCode *type, char flags, int16_t visibility, DDS_Boolean is_pointer, int16_t bits, DDS_ExceptionCode_t *ex)
{
    (void)visibility; (void)bits;
    if (tc->kind != TK_STRUCT) {
        *ex = BADKIND;
        return 0;
    }
    /* An invalid id (the largest int) asks for the one after the last member's. */
    if (id == 0x7fffffff)
        id = tc->member_count ? tc->members[tc->member_count - 1].id + 1 : 0;
    for (int i = 0; i < tc->member_count; i++)
        if (strcmp(tc->members[i].name, name) == 0 || tc->members[i].id == id) {
            *ex = strcmp(tc->members[i].name, name) == 0 ? 9 : 10; /* bad member name / id */
            return 0;
        }
    add_member(tc, name, id, type, flags, is_pointer);
    *ex = 0;
    return tc->member_count - 1;
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_enum_tc_ex(void *f, const char *name, int extensibility, const struct DDS_OctetSeq *members, DDS_ExceptionCode_t *ex)
{
    (void)f;
    TypeCode *tc = tc_new(TK_ENUM, name, ex);
    tc->extensibility = extensibility;
    for (uint32_t i = 0; i < members->_length; i++) {
        struct DDS_EnumMember *m = (struct DDS_EnumMember *)members->_contiguous_buffer + i;
        add_member(tc, m->name, m->ordinal, NULL, 2, 0);
    }
    return tc;
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_enum_tc(void *f, const char *name, const struct DDS_OctetSeq *members, DDS_ExceptionCode_t *ex)
{
    return DDS_TypeCodeFactory_create_enum_tc_ex(f, name, 1 /* extensible */, members, ex);
}

EXPORT uint32_t DDS_TypeCode_add_member_to_enum(TypeCode *tc, const char *name, int ordinal, DDS_ExceptionCode_t *ex)
{
    if (tc->kind != TK_ENUM) {
        *ex = BADKIND;
        return 0;
    }
    add_member(tc, name, ordinal, NULL, 2, 0);
    *ex = 0;
    return tc->member_count - 1;
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_sequence_tc(void *f, uint32_t bound, TypeCode *element, DDS_ExceptionCode_t *ex)
{
    (void)f;
    TypeCode *tc = tc_new(TK_SEQUENCE, NULL, ex);
    tc->bound = bound;
    tc->content = element;
    return tc;
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_array_tc(void *f, const struct DDS_OctetSeq *dimensions, TypeCode *element, DDS_ExceptionCode_t *ex)
{
    (void)f;
    TypeCode *tc = tc_new(TK_ARRAY, NULL, ex);
    tc->bound = 1;
    for (uint32_t i = 0; i < dimensions->_length; i++)
        tc->bound *= ((uint32_t *)dimensions->_contiguous_buffer)[i];
    tc->content = element;
    return tc;
}

EXPORT TypeCode *DDS_TypeCodeFactory_create_alias_tc(void *f, const char *name, TypeCode *original, DDS_Boolean is_pointer, DDS_ExceptionCode_t *ex)
{
    (void)f; (void)is_pointer;
    TypeCode *tc = tc_new(TK_ALIAS, name, ex);
    tc->content = original;
    return tc;
}

EXPORT const char *DDS_TypeCode_name(TypeCode *tc, DDS_ExceptionCode_t *ex) { *ex = 0; return tc->name; }
EXPORT uint32_t DDS_TypeCode_length(TypeCode *tc, DDS_ExceptionCode_t *ex) { *ex = 0; return tc->bound; }
EXPORT TypeCode *DDS_TypeCode_content_type(TypeCode *tc, DDS_ExceptionCode_t *ex) { *ex = tc->content ? 0 : BADKIND; return tc->content; }
/* Sequences are laid out as DDS sequences; nothing more to note. */
EXPORT void DDS_TypeCode_set_sequence_saiI(TypeCode *tc) { (void)tc; }

EXPORT void DDS_TypeCode_set_is_copyableI(TypeCode *tc, DDS_Boolean copyable) { tc->copyable = copyable; }
EXPORT void DDS_TypeCode_set_sample_access_infoI(TypeCode *tc, struct RTIXCdrSampleAccessInfo *info) { tc->access_info = info; }
EXPORT void DDS_TypeCode_set_type_pluginI(TypeCode *tc, void *plugin) { tc->type_plugin = plugin; }

EXPORT int DDS_TypeCode_kind(TypeCode *tc, DDS_ExceptionCode_t *ex) { *ex = 0; return tc->kind; }

EXPORT TypeCode *DDS_TypeCode_concrete_base_type(TypeCode *tc, DDS_ExceptionCode_t *ex)
{
    *ex = 0;
    while (tc->kind == TK_ALIAS)
        tc = tc->content;
    return tc;
}

EXPORT uint32_t DDS_TypeCode_member_count(TypeCode *tc, DDS_ExceptionCode_t *ex) { *ex = 0; return tc->member_count; }

static Member *member(TypeCode *tc, uint32_t index, DDS_ExceptionCode_t *ex)
{
    if (tc->kind != TK_STRUCT && tc->kind != TK_ENUM) {
        *ex = BADKIND;
        return NULL;
    }
    if (index >= (uint32_t)tc->member_count) {
        *ex = BOUNDS;
        return NULL;
    }
    *ex = 0;
    return &tc->members[index];
}

EXPORT TypeCode *DDS_TypeCode_member_type(TypeCode *tc, uint32_t i, DDS_ExceptionCode_t *ex) { Member *m = member(tc, i, ex); return m ? m->type : NULL; }
EXPORT const char *DDS_TypeCode_member_name(TypeCode *tc, uint32_t i, DDS_ExceptionCode_t *ex) { Member *m = member(tc, i, ex); return m ? m->name : NULL; }
EXPORT int DDS_TypeCode_member_id(TypeCode *tc, uint32_t i, DDS_ExceptionCode_t *ex) { Member *m = member(tc, i, ex); return m ? m->id : 0; }
EXPORT DDS_Boolean DDS_TypeCode_is_member_pointer(TypeCode *tc, uint32_t i, DDS_ExceptionCode_t *ex) { Member *m = member(tc, i, ex); return m && m->is_pointer; }
EXPORT DDS_Boolean DDS_TypeCode_is_member_key(TypeCode *tc, uint32_t i, DDS_ExceptionCode_t *ex) { Member *m = member(tc, i, ex); return m && m->flags == 1; }
EXPORT DDS_Boolean DDS_TypeCode_is_member_required(TypeCode *tc, uint32_t i, DDS_ExceptionCode_t *ex) { Member *m = member(tc, i, ex); return m && m->flags != 0; }

/* ---------------------------------------------------------------- samples as text */

typedef struct Text { char *data; size_t length, capacity; } Text;

static void put(Text *t, const char *format, ...)
{
    va_list args;
    for (;;) {
        size_t room = t->capacity - t->length;
        va_start(args, format);
        int n = vsnprintf(t->data ? t->data + t->length : NULL, room, format, args);
        va_end(args);
        if (n >= 0 && (size_t)n < room) {
            t->length += n;
            return;
        }
        t->capacity = (t->capacity + n + 1) * 2;
        t->data = realloc(t->data, t->capacity);
    }
}

static void put_string(Text *t, const char *s)
{
    put(t, "\"");
    for (; s && *s; s++)
        if (*s == '\n')
            put(t, "\\n");
        else
            put(t, *s == '"' || *s == '\\' ? "\\%c" : "%c", *s);
    put(t, "\"");
}

static size_t value_size(TypeCode *tc)
{
    switch (tc->kind) {
    case TK_SHORT: case TK_USHORT: return 2;
    case TK_BOOLEAN: case TK_CHAR: case TK_OCTET: return 1;
    case TK_LONGLONG: case TK_ULONGLONG: case TK_DOUBLE: return 8;
    case TK_STRING: case TK_WSTRING: return sizeof(char *);
    case TK_SEQUENCE: return sizeof(struct DDS_OctetSeq);
    case TK_ARRAY: return tc->bound * value_size(tc->content);
    case TK_STRUCT: case TK_UNION: return tc->access_info ? tc->access_info->typeSize : 0;
    case TK_ALIAS: return value_size(tc->content);
    default: return 4;
    }
}

static void put_value(Text *t, TypeCode *tc, const void *p, int keys_only)
{
    switch (tc->kind) {
    case TK_SHORT: put(t, "%d", *(const int16_t *)p); break;
    case TK_USHORT: put(t, "%u", *(const uint16_t *)p); break;
    case TK_LONG: put(t, "%d", *(const int32_t *)p); break;
    case TK_ENUM: {
        const char *name = NULL;
        for (int i = 0; i < tc->member_count && !name; i++)
            if (tc->members[i].id == *(const int32_t *)p)
                name = tc->members[i].name;
        if (name)
            put(t, "%s", name);
        else
            put(t, "%d", *(const int32_t *)p);
        break;
    }
    case TK_ARRAY: {
        size_t size = value_size(tc->content);
        put(t, "[");
        for (uint32_t i = 0; i < tc->bound; i++) {
            put(t, i ? ", " : "");
            put_value(t, tc->content, (const char *)p + i * size, 0);
        }
        put(t, "]");
        break;
    }
    case TK_ULONG: put(t, "%u", *(const uint32_t *)p); break;
    case TK_LONGLONG: put(t, "%lld", (long long)*(const int64_t *)p); break;
    case TK_ULONGLONG: put(t, "%llu", (unsigned long long)*(const uint64_t *)p); break;
    case TK_FLOAT: put(t, "%g", *(const float *)p); break;
    case TK_DOUBLE: put(t, "%g", *(const double *)p); break;
    case TK_BOOLEAN: put(t, *(const uint8_t *)p ? "true" : "false"); break;
    case TK_CHAR: case TK_OCTET: put(t, "%u", *(const uint8_t *)p); break;
    case TK_STRING: put_string(t, *(char *const *)p); break;
    case TK_ALIAS: put_value(t, tc->content, p, keys_only); break;
    case TK_SEQUENCE: {
        const struct DDS_OctetSeq *s = p;
        size_t size = value_size(tc->content);
        put(t, "[");
        for (uint32_t i = 0; i < s->_length; i++) {
            put(t, i ? ", " : "");
            put_value(t, tc->content, (const char *)s->_contiguous_buffer + i * size, 0);
        }
        put(t, "]");
        break;
    }
    case TK_STRUCT: {
        const struct RTIXCdrMemberAccessInfo *access = tc->access_info ? tc->access_info->memberAccessInfos : NULL;
        int first = 1;
        put(t, "{");
        for (int i = 0; access && i < tc->member_count; i++) {
            Member *m = &tc->members[i];
            if (keys_only && m->flags != 1)
                continue;
            const char *value = (const char *)p + access[i].bindingMemberValueOffset;
            /* Optional and external members other than strings are held through a pointer. */
            if ((m->is_pointer || m->flags == 0) && m->type->kind != TK_STRING) {
                value = *(const char *const *)value;
                if (!value)
                    continue;
            } else if (m->flags == 0 && !*(char *const *)value)
                continue;
            put(t, first ? "%s=" : ", %s=", m->name);
            put_value(t, m->type, value, 0);
            first = 0;
        }
        put(t, "}");
        break;
    }
    default: put(t, "?"); break;
    }
}

/* The type plugin that Renlarex.Dds registered turns its sample into the struct that the type code and
   the sample access info describe and hands that to the "interpreter" below, which writes it as
   text into the stream: here the stream is the Text being built. */

typedef void *(*ParticipantAttached)(void *registration, void *info, int top_level, void *context, void *type_code);
typedef void *(*EndpointAttached)(void *participant_data, void *info, int top_level, void *context);
typedef int (*Serialize)(void *endpoint_data, const void *sample, void *stream, int encapsulation, uint16_t encapsulation_id, int body, void *qos);

EXPORT struct PRESTypePluginDefaultParticipantData *PRESTypePluginDefaultParticipantData_new(void *info)
{
    (void)info;
    return calloc(1, sizeof(struct PRESTypePluginDefaultParticipantData));
}

/* The stand-in's "program" for a type is its type code. */
EXPORT void *DDS_TypeCodeFactory_assert_programs_in_global_list(void *f, TypeCode *tc, const void *property, int mask)
{
    (void)f; (void)property; (void)mask;
    return tc;
}

EXPORT struct PRESTypePluginDefaultEndpointData *PRESTypePluginDefaultEndpointData_new(struct PRESTypePluginDefaultParticipantData *participant_data, void *info, void *create_sample, void *delete_sample, void *create_key, void *delete_key)
{
    (void)info; (void)create_sample; (void)delete_sample; (void)create_key; (void)delete_key;
    struct PRESTypePluginDefaultEndpointData *e = calloc(1, sizeof *e);
    e->_participantData = participant_data;
    return e;
}

EXPORT void PRESTypePluginDefaultEndpointData_delete(void *e) { free(e); }
EXPORT void PRESTypePluginDefaultParticipantData_delete(void *p) { free(p); }
EXPORT void DDS_TypeCodeFactory_remove_programs_from_global_list(void *f, void *programs) { (void)f; (void)programs; }

static int interpret(struct PRESTypePluginDefaultEndpointData *e, const void *sample, Text *stream, int keys_only)
{
    TypeCode *tc = ((struct PRESTypePluginDefaultParticipantData *)e->_participantData)->programs;
    if (sample)
        put_value(stream, tc, sample, keys_only);
    return 1;
}

EXPORT int PRESTypePlugin_interpretedSerialize(struct PRESTypePluginDefaultEndpointData *e, const void *sample, Text *stream, int encapsulation, uint16_t encapsulation_id, int body, void *qos)
{
    (void)encapsulation; (void)encapsulation_id; (void)qos;
    return interpret(e, body ? sample : NULL, stream, 0);
}

EXPORT int PRESTypePlugin_interpretedSerializeKey(struct PRESTypePluginDefaultEndpointData *e, const void *sample, Text *stream, int encapsulation, uint16_t encapsulation_id, int body, void *qos)
{
    (void)encapsulation; (void)encapsulation_id; (void)qos;
    return interpret(e, body ? sample : NULL, stream, 1);
}

static char *sample_text(Entity *writer, const void *sample, int keys_only)
{
    struct PRESTypePlugin *plugin = writer->topic->plugin;
    if (!writer->endpoint_data) {
        void *participant_data = ((ParticipantAttached)plugin->onParticipantAttached)(NULL, NULL, 1, NULL, plugin->typeCode);
        writer->endpoint_data = ((EndpointAttached)plugin->onEndpointAttached)(participant_data, NULL, 1, NULL);
    }
    Text t = { 0 };
    put(&t, "");
    Serialize serialize = (Serialize)(keys_only ? plugin->serializeKeyFnc : plugin->serializeFnc);
    if (!writer->endpoint_data || !serialize(writer->endpoint_data, sample, &t, 1, 1, 1, NULL)) {
        free(t.data);
        return NULL;
    }
    return t.data;
}

static void record(Entity *writer, const char *action, const char *text)
{
    const char *path = getenv("NDDS_STANDIN_RECORD");
    if (!path || !*path)
        return;
    FILE *f = fopen(path, "a");
    if (!f)
        return;
    fprintf(f, "%s\t%s\t%s\t%s\n", writer->topic->name, writer->topic->type_name, action, text);
    fclose(f);
}

/* ---------------------------------------------------------------- writing */

static DDS_InstanceHandle_t nil_handle;

static Instance *find_instance(Entity *w, const char *key, const DDS_InstanceHandle_t *handle)
{
    for (int i = 0; i < w->instances.count; i++) {
        Instance *in = w->instances.items[i];
        if (key ? strcmp(in->key, key) == 0 : memcmp(&in->handle, handle, sizeof *handle) == 0)
            return in;
    }
    return NULL;
}

static Instance *instance_for(Entity *w, const void *sample)
{
    char *key = sample_text(w, sample, 1);
    if (!key)
        return NULL;
    Instance *in = find_instance(w, key, NULL);
    if (in) {
        free(key);
        return in;
    }
    in = calloc(1, sizeof *in);
    in->key = key;
    Entity *e = entity_new(0, NULL, NULL, 0, NULL, 0, 0);
    in->handle = e->handle;
    free(e);
    list_add(&w->instances, in);
    return in;
}

EXPORT DDS_InstanceHandle_t DDS_DataWriter_register_instance_untypedI(Entity *w, const void *sample)
{
    enter();
    Instance *in = instance_for(w, sample);
    DDS_InstanceHandle_t h = in ? in->handle : nil_handle;
    leave();
    return h;
}

EXPORT DDS_InstanceHandle_t DDS_DataWriter_lookup_instance_untypedI(Entity *w, const void *key_holder)
{
    enter();
    char *key = sample_text(w, key_holder, 1);
    Instance *in = key ? find_instance(w, key, NULL) : NULL;
    free(key);
    DDS_InstanceHandle_t h = in ? in->handle : nil_handle;
    leave();
    return h;
}

EXPORT DDS_ReturnCode_t DDS_DataWriter_write_untyped_generalI(Entity *w, void *remote_reader, void *writer_info, const void *sample, const DDS_InstanceHandle_t *handle)
{
    (void)remote_reader; (void)writer_info;
    if (!w->enabled)
        return 6; /* NOT_ENABLED */
    enter();
    DDS_ReturnCode_t rc = OK;
    if (handle->isValid && !find_instance(w, NULL, handle))
        rc = BAD_PARAMETER;
    else {
        char *text = instance_for(w, sample) ? sample_text(w, sample, 0) : NULL;
        if (text)
            record(w, "write", text);
        else
            rc = ERROR;
        free(text);
    }
    leave();
    return rc;
}

EXPORT DDS_ReturnCode_t DDS_DataWriter_dispose_untyped_generalI(Entity *w, void *remote_reader, void *writer_info, const void *sample, const DDS_InstanceHandle_t *handle)
{
    (void)remote_reader; (void)writer_info;
    enter();
    Instance *in = handle->isValid ? find_instance(w, NULL, handle) : sample ? instance_for(w, sample) : NULL;
    if (in)
        record(w, "dispose", in->key);
    leave();
    return in ? OK : BAD_PARAMETER;
}
