/*
 * Creates each QoS profile kind and holds the library and profile name constants they share. The
 * public overloads fill in defaults and chain to the fullest overload. Continuous data defaults to
 * Normal priority and a minimum update interval of 0, state information to Normal priority, and
 * remote commands to a lifespan of int.MaxValue milliseconds. The explicit IQosParser members cast
 * the AbstractQosProfile results to the interfaces the concrete classes implement.
 * HasCustomQosProfile checks whether a profile name is among those loaded by the default QoS
 * provider.
 */
using System;
using System.Linq;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Util;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
	public class QosParser : IQosParser
	{
		public AbstractQosProfile CreateContinuousDataQosProfile()
		{
			return CreateContinuousDataQosProfile(PublicationPriorityKind.Normal);
		}

		public AbstractQosProfile CreateContinuousDataQosProfile(PublicationPriorityKind priority)
		{
			return CreateContinuousDataQosProfile(priority, 0);
		}

		public AbstractQosProfile CreateContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval)
		{
			var ret = new ContinuousDataQosProfile(priority, minUpdateInterval);

			return ret;
		}

		/// <summary>
		/// The cast succeeds because this path always builds a ContinuousDataQosProfile, which
		/// implements IContinuousDataQosProfile.
		/// </summary>
		IContinuousDataQosProfile IQosParser.CreateContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval)
		{
			return (IContinuousDataQosProfile)CreateContinuousDataQosProfile(priority, minUpdateInterval);
		}

		IContinuousDataQosProfile IQosParser.CreateContinuousDataQosProfile()
		{
			return (IContinuousDataQosProfile)CreateContinuousDataQosProfile();
		}

		IContinuousDataQosProfile IQosParser.CreateContinuousDataQosProfile(PublicationPriorityKind priority)
		{
			return (IContinuousDataQosProfile)CreateContinuousDataQosProfile(priority);
		}

		/// <summary>
		/// The cast succeeds because CreateStateInformationQosProfile always builds a
		/// StateInformationQosProfile, which implements IStateInformationQosProfile.
		/// </summary>
		IStateInformationQosProfile IQosParser.CreateStateInformationQosProfile(PublicationPriorityKind priority)
		{
			return (IStateInformationQosProfile)CreateStateInformationQosProfile(priority);
		}

		public AbstractQosProfile CreateStateInformationQosProfile()
		{
			return CreateStateInformationQosProfile(PublicationPriorityKind.Normal);
		}

		public AbstractQosProfile CreateStateInformationQosProfile(PublicationPriorityKind priority)
		{
			var ret = new StateInformationQosProfile(priority);

			return ret;
		}

		IStateInformationQosProfile IQosParser.CreateStateInformationQosProfile()
		{
			return (IStateInformationQosProfile)CreateStateInformationQosProfile();
		}

		internal static bool HasCustomQosProfile(string customProfile)
		{
			// Splits on "CalviliaQosLibrary::" and looks up element 1. For example,
			// "CalviliaQosLibrary::CustomDefaultQosProfile" is searched as
			// "CustomDefaultQosProfile". A name without that prefix gives a one-element array and
			// an IndexOutOfRangeException, and a null name gives a NullReferenceException.
			var customQos = DomainParticipant.DefaultQosProvider.InfrastructureXmlGetProfileNames().Contains(customProfile.Split(new[] { QOS_LIBRARY + "::" }, StringSplitOptions.None)[1]);

			return customQos;
		}

		/// <summary>
		/// int.MaxValue milliseconds is 2147483647 ms, about 24.8 days.
		/// </summary>
		internal RemoteCommandQosProfile CreateRemoteCommandQosProfile() => CreateRemoteCommandQosProfile(int.MaxValue);

		internal RemoteCommandQosProfile CreateRemoteCommandQosProfile(int lifespanMilliseconds)
		{
			var ret = new RemoteCommandQosProfile(lifespanMilliseconds);

			return ret;
		}

		internal LivelinessQosProfile CreateLivelinessQosProfile()
		{
			var ret = new LivelinessQosProfile();

			return ret;
		}

		internal LivelinessInfoQosProfile CreateLivelinessInfoQosProfile()
		{
			var ret = new LivelinessInfoQosProfile();

			return ret;
		}

		internal const string CUSTOM_QOS_FILE = "CalviliaCustomQos.xml";
		/// <summary>
		/// QOS_LIBRARY and DEFAULT_QOS_PROFILE form the "library::profile" string that
		/// AbstractQosProfile exposes as DefaultQosProfileString.
		/// </summary>
		internal const string QOS_LIBRARY = "CalviliaQosLibrary";
		internal const string DEFAULT_QOS_PROFILE = "DefaultQosProfile";
		internal const string CUSTOM_DEFAULT_QOS_PROFILE = "CustomDefaultQosProfile";
		internal const string STATE_INFORMATION_QOS_PROFILE = "StateInformationQosProfile";
		internal const string CUSTOM_STATE_INFORMATION_QOS_PROFILE = "CustomStateInformationQosProfile";
		internal const string CONTINUOUS_DATA_QOS_PROFILE = "ContinuousDataQosProfile";
		internal const string CUSTOM_CONTINUOUS_DATA_QOS_PROFILE = "CustomContinuousDataQosProfile";
		internal const string REMOTE_COMMAND_QOS_PROFILE = "RemoteCommandQosProfile";
		internal const string CUSTOM_REMOTE_COMMAND_QOS_PROFILE = "CustomRemoteCommandQosProfile";
		internal const string LIVELINESS_QOS_PROFILE = "LivelinessQosProfile";
		internal const string LIVELINESS_INFO_QOS_PROFILE = "LivelinessInfoQosProfile";
		internal const string CUSTOM_LIVELINESS_QOS_PROFILE = "CustomLivelinessQosProfile";
		internal const string CUSTOM_LIVELINESS_INFO_QOS_PROFILE = "CustomLivelinessInfoQosProfile";
	}
}
