/*
 * Lists the request codes used by the controller, numbered from one.
 */
using ElreTec.Controller.Database;
using ElreTec.DebugTools;
using System.Data.SqlTypes;
using System.Net.Mail;
using System.Security.Principal;
using System.Windows.Forms;

using MessageBox = System.Windows.Forms.MessageBox;
using ElreTec.Controller.UsbProtocol;


using System.Windows;
using Microsoft.Win32;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Controller.CloudWebService;
using ElreTec.Model.Reporting;
using ElreTec.Model.CloudV2;
using ElreTec.Properties;
using ElreTec.Shared.Devices;
using static System.Net.Mime.MediaTypeNames;

namespace ElreTec.Controller {
	/// <summary>
	/// Only DISCOVER_NETWORK_REQ has an explicit value, and each later member is one higher. So
	/// PC_STARTED is 4, APP_DATA is 9 and FORWARD_CMD_ALI is 14. Inserting or reordering members
	/// shifts every code after that point. Zero is not a member, so a default value of this enum
	/// matches no request.
	/// </summary>
	public enum Requests {
		DISCOVER_NETWORK_REQ = 1,
		BIND_DEVICE_REQ,
		GET_BINDING_TABLE_REQ,
		PC_STARTED,
		PC_STOPPED,
		SET_TIME_REQ,
		GET_TIME_REQ,
		PING_DEVICE_REQ,
		APP_DATA,
		GET_CONFIG_REQ,
		SET_CONFIG_REQ,
		SD_CARD_ERASE,
		FORWARD_CMD_AS,
		FORWARD_CMD_ALI
	}
}
