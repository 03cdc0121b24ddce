/*
 * Moves a UI object once from a bottom-based layout, designed for a 640-high screen, to the same
 * distance below the top of the actual scaled game height. This happens on the game-init event, or
 * on enable if a fight is running and no move has been done. used keeps the shift from being
 * applied twice.
 */
using UnityEngine;

/// <summary>
/// PGUI位置调整，因为在PGUI位置是以底部为基准， 而位置调整 是以顶部为基准
/// </summary>
public class PguiTool_TopPosition : MonoBehaviour
{
		bool used;

		void Awake ()
		{
				// Subscribed for the object's lifetime and removed in OnDestroy.
				GameEventCanter.GetInstance ().Event_MGame_Init += OnGameInit;
		}

		void OnDestroy ()
		{
				GameEventCanter.GetInstance ().Event_MGame_Init -= OnGameInit;
		}

		void OnGameInit ()
		{
				if (used)
						return;
				Transform t = transform;
				Vector3 oldPos = t.localPosition;
				// Distance from the top of 640: y 600 gives 40. With gameHeight × gameScale 720,
				// the new y is 680.
				float nscreenOldHeight = 640 - oldPos.y;
				t.localPosition = new Vector3 (oldPos.x, MGameMain.GetInstance ().gameHeight * MGameMain.GetInstance ().gameScale - nscreenOldHeight, oldPos.z);
				used = true;
		}

		/// <summary>
		/// Raises the enable event.
		/// </summary>
		void OnEnable ()
		{
				if (!used && GameData.GetInstance ().gameFighting) {
						Transform t = transform;
						Vector3 oldPos = t.localPosition;
						float nscreenOldHeight = 640 - oldPos.y;
						t.localPosition = new Vector3 (oldPos.x, MGameMain.GetInstance ().gameHeight * MGameMain.GetInstance ().gameScale - nscreenOldHeight, oldPos.z);
						used = true;
				}
		}


		/// <summary>
		/// Changeds the positon.
		/// </summary>
		/// <returns>The positon.</returns>
		/// <param name="pos">x,y</param>

		public static Vector3 ChangedPositonForTop (Vector3 pos)
		{
				// Same mapping as the instance methods, with no run-once guard; each call shifts
				// the given position.
				float nscreenOldHeight = 640 - pos.y;//原设定高度为640，
				return new Vector3 (pos.x, MGameMain.GetInstance ().gameHeight * MGameMain.GetInstance ().gameScale - nscreenOldHeight, pos.z);
		}
}
