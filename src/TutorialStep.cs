/*
 * Serializable settings for one tutorial step, editable in Unity's inspector.
 */
using UnityEngine;

[System.Serializable]
public class TutorialStep
{
    public string name;
    public string labelTitleSprite;
    public string labelText;
    public Rect cursorRect;
    public bool berthTop;
    public bool showArrow;
}
