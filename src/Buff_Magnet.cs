/*
 * Magnet buff that enlarges the pickup radius on either the current pet's magnet, when a pet
 * exists and canPetUsed is set, or the player's own magnet. It can attach an activation effect to
 * the chosen magnet, and it starts a looping sound. Clearing ends the effect, releases the pet's
 * magnet mode, removes the radius entry and stops the sound.
 */
using UnityEngine;

public class Buff_Magnet : Buff {
	
	private GameCharacter player;
    public Effect activationEffectPrefab;
    private Effect aEffect;
    /// <summary>
    /// The magnet chosen at activation is kept so that the radius entry keyed by instance ID is
    /// removed from the same object.
    /// </summary>
    private MagnetObject magent;
    public float magneticForceRadius = 300;
    public bool canPetUsed = true;
	
	protected override void _ActiveBuffImpl()
	{
		player = MGameMain.GetInstance().Player.GetComponent<GameCharacter>();
        if (MGameMain.GetInstance().currentPet != null && canPetUsed)
        {//宠物磁力！
            MGameMain.GetInstance().currentPet.UsedMagnet();
            magent = MGameMain.GetInstance().currentPet.Magent;
        }
        else
        {//玩家磁力
            magent = player.Magnet;
        }
        if (activationEffectPrefab)
        {
            // The effect is parented to the chosen magnet, placed at its centerPoint and scaled
            // 1.5.
            aEffect = ObjectFactory.CreateObject(activationEffectPrefab, magent.transform) as Effect;
            aEffect.transform.localPosition = magent.centerPoint;
            aEffect.transform.localScale = Vector3.one * 1.5f;
            aEffect.StartEffect();
        }
        magent.AddMagnet(GetInstanceID(), magneticForceRadius);
        AudioManager.Instance().PlayLoop(AudioIDManager.Single.magnetBuffAudio, true);
	}

    protected override void _ClearBuff()
    {
        if (aEffect)
            aEffect.OverEffect();
        // The pet condition is evaluated again at clear time rather than remembered from
        // activation.
        if (MGameMain.GetInstance().currentPet != null && canPetUsed)
        {//宠物磁力！
            MGameMain.GetInstance().currentPet.ExitMagnet();
        }
        magent.RemoveMagnet(GetInstanceID());
        AudioManager.Instance().StopLoop(AudioIDManager.Single.magnetBuffAudio);
    }
}
