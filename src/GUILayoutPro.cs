/*
 * Draws immediate-mode layout widgets: a dropdown popup and an integer text field. Every popup
 * shares one static open state, so only the popup whose index equals openedPopupIndex shows its
 * list, drawn as GUI window 2. The caller must pass the returned value back in as selected on the
 * next frame.
 */
using System;
using UnityEngine;

public class GUILayoutPro
{
	private static int openedPopupIndex = -1;
	private static Rect openedPopupWinRect = new Rect (0, 0, 0, 0);

	static int popupSelected;
	static Vector2 scrollViewVector = Vector2.zero;

	public static int Popup (int selected, string[] displayedOptions,uint index)
	{
		return Popup (string.Empty, selected, displayedOptions,index);
	}
	
	public static int Popup (string label, int selected, string[] displayedOptions,uint index)
	{
		int result = selected;
		bool isChange = false;
		GUILayout.BeginHorizontal ();
		if (!string.IsNullOrEmpty (label))
			GUILayout.Label (label);
		if (GUILayout.Button (displayedOptions [selected])) {
			popupSelected = result;
			isChange = true;
			openedPopupIndex = (int)index;
			// Rows are 25 pixels high, so the list scrolls to put the selected row second:
			// selected 4 gives a scroll of 75.
			scrollViewVector = new Vector2(0, Mathf.Max(0, popupSelected - 1 )*25);
		}
		Rect lr = GUILayoutUtility.GetLastRect();
		GUILayout.EndHorizontal ();
	
		if (openedPopupIndex == index) {
			// During the Layout event GetLastRect returns the dummy rect (0,0,1,1), so the window
			// rect is recomputed only on other events and kept as is otherwise.
			if(!lr.Equals(new Rect(0,0,1,1))){
				float height = displayedOptions.Length * 25 + 10;
				if(lr.y + height > Screen.height - 25){
					// With 10 options the height is 260, and at lr.y 400 on a 600-pixel screen it
					// is cut to 175.
					height = Screen.height - 25 - lr.y;
				}
				float width = 100;
				for(int i = 0 ; i < displayedOptions.Length ;i ++){
					// The width is at least 100, otherwise 16 pixels per character, so an
					// 8-character option gives 128.
					float currentWidth = (float)displayedOptions[i].Length * 16;
					if(width < currentWidth){
						width = currentWidth;
					}
				}
				openedPopupWinRect = new Rect(lr.x,lr.y + lr.height,width,height);
			}
			GUI.SetNextControlName("Window");
			GUI.Window (2, openedPopupWinRect, winID => {
				GUILayout.BeginArea(new Rect(0,0,openedPopupWinRect.width,openedPopupWinRect.height));
				scrollViewVector = GUILayout.BeginScrollView(scrollViewVector,false,false);
				popupSelected = GUILayout.SelectionGrid (popupSelected, displayedOptions, 1);
				GUILayout.EndScrollView();
				GUILayout.EndArea();
			}, string.Empty);
			// Picking a different row returns it and closes the popup.
			if(popupSelected != result){
				result = popupSelected;
				openedPopupIndex = -1;
			}
			if(Input.GetMouseButton(0)){
				Vector2 mousePos = Input.mousePosition;
				// Input.mousePosition counts y from the bottom and GUI rects count from the top,
				// so y is flipped before the hit test.
				Vector2 temp = new Vector2(mousePos.x,Screen.height - mousePos.y);
				if(!openedPopupWinRect.Contains(temp)){
					openedPopupIndex = -1;
				}
			}
		}
		if (isChange) {
			GUI.FocusWindow(2);
			isChange = false;
		}
		return result;
	}
	
	public static int IntParse(int num){
		return IntParse(string.Empty, num);
	}

	public static int IntParse(string label, int num){
		GUILayout.BeginHorizontal();
		if(!string.IsNullOrEmpty(label))
			GUILayout.Label(label);
		string text = GUILayout.TextField(num.ToString());
		GUILayout.EndHorizontal();
		int temp;
		// Text that is not an integer, such as 12a, keeps the previous value.
		if (Int32.TryParse (text, out temp)) {
			return temp;
		}
		return num;
	}
}
