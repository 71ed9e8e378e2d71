/*
 * Contract for an endpoint, identified by Id, that is handed incoming command frames to parse.
 */

namespace ElreTec.Controller.UsbProtocol {
	public interface ISocketInterface {

		int Id { get; set; }

		void ParseMessage(CommandFrame cmdFrame);

	}
}
