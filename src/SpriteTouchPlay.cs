using System;
using UnityEngine;

/// <summary>
/// Plays a one-shot reaction only while the sprite is in its idle action; OnTrigger returns it to
/// the idle loop.
/// </summary>
public class SpriteTouchPlay : MonoBehaviour, IFrameEvent {

    public int org_action;
    public int[] target_action;
    public XNSprite sprite;

    private void Awake() {
        sprite.Action = org_action;
    }

    private void Start() {
        sprite.frameEvent = this;
    }

    /// <summary>
    /// An out-of-range index is ignored, and taps during a reaction are ignored.
    /// </summary>
    public void ChangeActionAt(int index) {
        if (sprite.Action == org_action) {
            if (index >= target_action.Length) {
                return;
            }
            sprite.Action = target_action[index];
            sprite.LoopTimes = 1;
            sprite.Play();
        }
    }

    public void ChangeAction() {
        if (sprite.Action == org_action) {
            sprite.Action = target_action[UnityEngine.Random.Range(0, target_action.Length)];
            sprite.LoopTimes = 1;
            sprite.Play();
        }
    }

    /// <summary>
    /// LoopTimes 0 is set for idle and 1 for reactions, so only reactions reach this end callback
    /// and restore idle.
    /// </summary>
    public void OnTrigger(object o) {
        if (sprite.Action != org_action) {
            sprite.Action = org_action;
            sprite.LoopTimes = 0;
            sprite.Play();
        }
    }

}
