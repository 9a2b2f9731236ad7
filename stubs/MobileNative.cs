// Stand-in for Mobile Native dialogs: logs them; a rate dialog stays open until a test presses one of its buttons.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs {
	// The open dialog waiting for the player's choice, or null.
	public static MobileNativeRateUs Shown { get; private set; }

	public event Action<MNDialogResult> OnComplete;
	private readonly string title, message, rate, remind, decline;

	public MobileNativeRateUs(string title, string message, string rate, string remind, string decline) {
		this.title = title;
		this.message = message;
		this.rate = rate;
		this.remind = remind;
		this.decline = decline;
	}

	// The dialog opens no store page here, so the addresses are not kept.
	public void SetAndroidAppUrl(string url) {
	}

	public void SetAppleId(string appleId) {
	}

	public void Start() {
		Debug.Log("Rate dialog: " + title + " / " + message + " [" + rate + "] [" + remind + "] [" + decline + "]");
		Shown = this;
	}

	// Presses a button of the open dialog; false when no dialog is open or it has no such button.
	public static bool Press(string buttonText) {
		MobileNativeRateUs dialog = Shown;
		if (dialog == null) {
			return false;
		}
		MNDialogResult result;
		if (buttonText == dialog.rate) {
			result = MNDialogResult.RATED;
		} else if (buttonText == dialog.remind) {
			result = MNDialogResult.REMIND;
		} else if (buttonText == dialog.decline) {
			result = MNDialogResult.DECLINED;
		} else {
			return false;
		}
		Shown = null;
		if (dialog.OnComplete != null) { dialog.OnComplete(result); }
		return true;
	}

	internal static void Reset() {
		Shown = null;
	}
}

public class MobileNativeMessage {
	public MobileNativeMessage(string title, string message) {
		Debug.Log("Message: " + title + " / " + message);
	}
}
