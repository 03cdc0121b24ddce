/*
 * A pause dialog that stretches its background to the game height and reports the choice through
 * Event_Click. Cancel sends 0 and destroys the dialog. Exit sends 1 and leaves the dialog open for
 * the listener.
 */
using UnityEngine;

public class PguiPauseScreen : MonoBehaviour {

	public UISprite background;
	public UILabel contentLabel;

	public delegate void CallBack_Click(int selected);
	public event CallBack_Click Event_Click;
	
	void Start() {
		// The height is the game height truncated to int, plus one. For example, 640.5 gives 641.
		background.height = (int)MGameMain.GetInstance().gameHeight + 1;
	}
	
	void OnDestroy() {

	}
	
	public void SetContentText(string str) {

		contentLabel.text = str;
	}

	public void OnCanelClick() {
		AudioManager.Instance().Play(AudioIDManager.Single.clickBottonAudio);
		if(Event_Click != null) {
			Event_Click(0);
		}
		Destroy(gameObject);
	}

	public void OnExitClick() {
		AudioManager.Instance().Play(AudioIDManager.Single.clickBottonAudio);
		if(Event_Click != null) {
			Event_Click(1);
		}
	}

	/// <summary>
	/// Controller keys: keya acts as cancel, keyb acts as exit, and start does nothing.
	/// </summary>
	void OnTORLANIXCtrlButtonClick(string key) {
		switch (key) {
		case "keya":
			OnCanelClick();
			break;
		case "keyb":
			OnExitClick();
			break;
		case "start":
			break;
		}
	}
}
