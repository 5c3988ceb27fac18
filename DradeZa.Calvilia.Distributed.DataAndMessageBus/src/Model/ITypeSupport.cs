/*
 * Defines an untyped type-support contract: creating and deleting data, creating sequences,
 * reporting the type name, registering or unregistering it with a domain participant, and handling
 * instance handles.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    #region Custom

    #region Transport Structure Boilerplate

    [System.CLSCompliant(false)]
	public interface ITypeSupport<TTransportType, TTransportStructure, out TTransportStructureSeqence>
    {
        TTransportStructure create_data_untyped();
        string get_type_name_untyped();
        void register_type_untyped(DomainParticipant domainParticipant, string typeName);
        void unregister_type_untyped(DomainParticipant domainParticipant, string typeName);
        /// <summary>
        /// Only the sequence type is declared out, and it appears solely as a return value here.
        /// </summary>
        TTransportStructureSeqence create_sequence_untyped();
        void delete_data_untyped(TTransportStructure data);
        bool need_register_instance(TTransportType data, InstanceHandle writerHandle);
        void update_handles(TTransportType data, InstanceHandle writerHandle, InstanceHandle instanceHandle);
    }

    #endregion

    #endregion
}
