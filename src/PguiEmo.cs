/*
 * Maps a role emotion to an action id set on the prefab and plays that action on the sprite.
 */
using UnityEngine;

public class PguiEmo : MonoBehaviour {

    public XNSprite xnSprite;
    public int normalID;
    public int jumpID;
    public int doubleJupmID;
    public int dieID;
    public int dashID;
    public int hurtID;
    public int sliceID;
    public void SetEmo( RoleEmo emo )
    {
        // Emotions without a case fall back to action 0.
        int id = 0;
        switch (emo)
        {
            case RoleEmo.Normal:
                id = normalID;
                break;
            case RoleEmo.Jump:
                id = jumpID;
                break;
            case RoleEmo.DoubleJump:
                id = doubleJupmID;
                break;
            case RoleEmo.Die:
                id = dieID;
                break;
            case RoleEmo.Dash:
                id = dashID;
                break;
            case RoleEmo.Hurt:
                id = hurtID;
                break;
            case RoleEmo.Slice:
                id = sliceID;
                break;
            default:
                break;
        }

        xnSprite.Action = id;
        xnSprite.Play();
    }
}
