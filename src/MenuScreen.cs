using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A menu's screen: draws its handlers inside and outside a scroll view, lays out series of list rows,
/// and shows a dialog over them; while the dialog is open the handlers take no taps.
/// </summary>
public class MenuScreen : MonoBehaviour {
	[Serializable]
	public class ButtonsSeriesInfo {
		public Rect titleRect;
		public float buttonHeight;
	}

	[Serializable]
	public class DialogInfo {
		public enum DialogButtonsType {
			Ok,
			YesNo
		}

		public Rect titleRect;
		public Rect textRect;
		// Ok, or Yes
		public Rect okRect;
		public Rect noRect;
	}

	public delegate void GUIHandler(bool handleTap);
	public event GUIHandler OnScrollViewGUI;
	public event GUIHandler OnNonScrollViewGUI;

	public Rect scrollViewRect;
	public DialogInfo dialogInfo;

	private Vector2 scrollPosition;
	private bool dialogShown;
	private string dialogTitle;
	private string dialogText;
	private DialogInfo.DialogButtonsType dialogButtons;
	private Action onYes;
	private Action onNo;
	private Action onOk;

	void OnGUI() {
		bool handleTap = !dialogShown;
		if (OnScrollViewGUI != null) {
			Rect view = Tools.ScaleRect(scrollViewRect);
			scrollPosition = GUI.BeginScrollView(view, scrollPosition, new Rect(0f, 0f, view.width, view.height));
			OnScrollViewGUI(handleTap);
			GUI.EndScrollView();
		}
		if (OnNonScrollViewGUI != null) {
			OnNonScrollViewGUI(handleTap);
		}
		if (dialogShown) {
			DrawDialog();
		}
	}

	/// <summary>
	/// Draws the title, then each row one under another; returns the height used, in layout units.
	/// </summary>
	public float DisplayButtonsSeries(string title, List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap) {
		GUI.Label(Tools.ScaleRect(info.titleRect), title, new GUIStyle() { font = GUI.skin.font, alignment = TextAnchor.MiddleLeft });
		float height = info.titleRect.y + info.titleRect.height;
		foreach (MenuListButton button in buttons) {
			button.DisplayButton(height, handleTap);
			height += info.buttonHeight;
		}
		return height;
	}

	/// <summary>
	/// Yes and Ok run onYes and onOk; No runs onNo. A null action just closes the dialog.
	/// </summary>
	public void ShowDialog(string title, string text, DialogInfo.DialogButtonsType buttons, Action onYes, Action onNo, Action onOk) {
		dialogTitle = title;
		dialogText = text;
		dialogButtons = buttons;
		this.onYes = onYes;
		this.onNo = onNo;
		this.onOk = onOk;
		dialogShown = true;
	}

	private void DrawDialog() {
		GUIStyle style = new GUIStyle() { font = GUI.skin.font, alignment = TextAnchor.MiddleCenter };
		GUI.Label(Tools.ScaleRect(dialogInfo.titleRect), dialogTitle, style);
		GUI.Label(Tools.ScaleRect(dialogInfo.textRect), dialogText, style);
		if (dialogButtons == DialogInfo.DialogButtonsType.Ok) {
			if (AudioController.ButtonSound(Tools.ScaleRect(dialogInfo.okRect), "Ok")) {
				CloseDialog(onOk);
			}
		} else {
			if (AudioController.ButtonSound(Tools.ScaleRect(dialogInfo.okRect), "Yes")) {
				CloseDialog(onYes);
			}
			if (AudioController.ButtonSound(Tools.ScaleRect(dialogInfo.noRect), "No")) {
				CloseDialog(onNo);
			}
		}
	}

	private void CloseDialog(Action action) {
		dialogShown = false;
		if (action != null) {
			action();
		}
	}
}
