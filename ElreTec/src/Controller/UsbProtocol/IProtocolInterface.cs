/*
 * Contract for a USB protocol layer. It sends command frames, registers sockets, can be reset, and
 * exposes a lock object for transmit synchronisation.
 */

namespace ElreTec.Controller.UsbProtocol {
	public interface IProtocolInterface {

		bool SendFrame(CommandFrame cmdFrame);

		void RegisterSocket(ISocketInterface socket);

		void Reset();
		object SyncTxLock { get; set; }
	}
}
