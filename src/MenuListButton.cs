/*
 * Base type for menu rows. One container instance holds Buttons and sets the checked and selected
 * flags of its rows. Subclasses draw each row through DisplayButton. Rows are looked up by Id, and
 * results come back in the order of the ids requested.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public abstract class MenuListButton {
	[Serializable]
	public class ButtonInfo {
		public Rect backgroundRect;
		public Rect nameRect;
	}

	public string Id { get; set; }
	public string Name { get; set; }

	public bool IsChecked { get; private set; }
	public bool IsBought { get; set; }
	public bool IsSelected { get; set; }

	public string Description { get; protected set; }

	public Texture2D ButtonBackground { get; set; }
	public GUISkin MenuSkin { get; set; }
	public ButtonInfo Info { get; set; }
	public ButtonInfo CheckedInfo { get; set; }

	public Font ButtonNameFont { get; set; }

	public List<MenuListButton> Buttons { get; protected set; }

	public abstract void DisplayButton(float padding, bool handleTap);
	
	public void UncheckAll() {
		foreach (MenuListButton b in Buttons) {
			b.IsChecked = false;
		}
	}

	public void UnselectAll() {
		foreach (MenuListButton b in Buttons) {
			b.IsSelected = false;
		}
	}

	/// <summary>
	/// A bought row is forced to unchecked. Any other row toggles, so a second tap unchecks it.
	/// </summary>
	public void SetChecked(MenuListButton button) {
		bool val = button.IsChecked;

		if (button.IsBought) {
			button.IsChecked = false;
		}
		else {
			button.IsChecked = !val;
		}
	}

	public void SetSelected(MenuListButton button) {
		// A row counts as selected exactly when it is bought.
		button.IsSelected = button.IsBought;
	}

	MenuListButton GetButtonById(string id) {
		// First throws InvalidOperationException when no row has the id. With duplicate ids, the
		// earliest row wins.
		return Buttons.Where(button => button.Id == id).First();
	}

	public List<MenuListButton> GetButtonsById(List<string> ids) {
		return ids.Select(id => GetButtonById(id)).ToList();
	}

	/// <summary>
	/// Keeps the order of ids and drops rows that are already bought.
	/// </summary>
	public List<MenuListButton> GetNonBoughtButtonsById(List<string> ids) {
		return GetButtonsById(ids).Where(button => !button.IsBought).ToList();
	}
}
