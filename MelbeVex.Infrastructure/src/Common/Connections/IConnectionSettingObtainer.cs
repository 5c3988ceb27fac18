/*
 * Reads and saves connection settings under a settable SettingName: COM settings, client settings
 * and a live message interval held as a double.
 */
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Led;

namespace MelbeVex.Infrastructure.Common.Connections;
public interface IConnectionSettingObtainer
{
	string SettingName { get; set; }
	ComConnectionInformation GetComConnectionSettings();
	ClientConnectionInformation GetConnectionSettings();
	double GetLiveMessageInterval();
	/// <summary>
	/// Each Save method returns a value of the same type it takes, so a caller can keep the
	/// returned settings.
	/// </summary>
	ComConnectionInformation SaveComConnectionSettings(ComConnectionInformation connection);
	ClientConnectionInformation SaveConnectionSettings(ClientConnectionInformation connection);
	double SaveLiveMessageInterval(double interval);
}
