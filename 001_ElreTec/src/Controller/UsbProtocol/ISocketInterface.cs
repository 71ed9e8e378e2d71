/*
 * Contract for an endpoint, identified by Id, that is handed incoming command frames to parse.
 */
using ElreTec.Shared.Device;

namespace ElreTec.Controller.UsbProtocol {
	public interface ISocketInterface {

		int Id { get; set; }

		void ParseMessage(CommandFrame cmdFrame);

	}
}
