/*
 * Lists the possible results of an MQTT credential request. Values are implicit, starting from
 * Minted at zero.
 */
using ElreTec.Controller.CloudWebService;
using ElreTec.DebugTools;

namespace ElreTec.Model.CloudV2 {
	/// <summary>Outcome of an MQTT credential request.</summary>
	public enum MqttCredentialOutcome {
		Minted,
		Exempt,
		FeatureDark,
		Forbidden,
		Error
	}
}
