/*
 * Declares two internal enums. One says whether a command gets or sets a value. The other records
 * the state of the last operation, where fail is zero and so is the default.
 */
using ElreTec.Controller;
using ElreTec.Controller.UsbProtocol;
using ElreTec.DebugTools;
using UsbLibrary;

namespace ElreTec.Controller.UsbProtocol {
	enum Commands {
		get,
		set
	}

	enum LastOperation {
		fail,
		pending,
		success
	}
}
