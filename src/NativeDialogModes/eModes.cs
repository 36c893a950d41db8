/*
 * Two native dialog modes; WEBVIEW_DIALOG_MODE is zero and the default.
 */
using UnityEngine;

namespace NativeDialogModes {
	public enum eModes{
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
