/*
 * Fires the pet's bullets in sky mode. Init must run first: it picks the bullet prefab, speed and
 * power for the selected doraemon and level, and anchors the muzzle on the pet or the player. Fire
 * plays muzzle effect 4 through eemt, which must already be set, and raises a flag; the next
 * WeaponUpdate spawns one bullet at the anchor plus firePos and clears the flag.
 */
using UnityEngine;

public class SkyWeapon {
    
    private Buttle buttlePrefab;
    public Vector2 orgPos = new Vector2(35f, 55f);
    private Transform firePoint;
    
    private int flySpeed;
    private int firePower;
    
    private float fireDelay;
    
    public Vector2 firePos;
    
    public EffectEmitter eemt;

    private bool firing;
    private bool dorafrie;

    public SkyWeapon() { }

    public void Init() {
        int doraemonID = SourcesManager.Instance.GetSelectedDoraemon();
        // Levels are 1-based, while lv_data is indexed from 0.
        int level = SourcesManager.Instance.GetDoraemonLevel((ushort)doraemonID) - 1;

        string[] buttles = new string[]{
            "BM-Buttle/BM-Buttle_Normal",
            "BM-Buttle/SkButtle_FrozenBall",
            "BM-Buttle/BM-Buttle_Normal",
            "BM-Buttle/BM-Buttle_Normal",
            "BM-Buttle/BM-Buttle_Normal"
        };

        // The doraemon ID indexes this five-entry path list directly, so it must be 0 to 4.
        buttlePrefab = ((GameObject)Resources.Load(buttles[doraemonID])).GetComponent<Buttle>();

        DoraActtackLevel lvData = SkyModeConfig.Single.lv_data[doraemonID][level];

        flySpeed = lvData.speed;
        firePower = lvData.power;

        if (SkyModeConfig.Single.doraFrie) {
            firePoint = MGameMain.GetInstance().currentPet.CacheTransform;

            firePos = orgPos = SkyModeConfig.Single.doraFrieOffset[doraemonID];
        } else {
            firePoint = MGameMain.GetInstance().Player.CacheTransform;
        }
    }

    public void WeaponUpdate() {
        if (firing) {
            firing = false;

            var bullet = (Buttle)ObjectFactory.CreateObject(buttlePrefab, MGameMain.GetInstance().elementLayer);
            bullet.speed = flySpeed;
            bullet.attack = firePower;
            bullet.attackObstacle = true;
            bullet.penetration = false;
            bullet.Transform.position = (Vector2)firePoint.position + firePos;
            
            bullet.StartMove();
        }
    }

    public void Fire() {
        
// 为了让子弹出来的响应更快 将开火与创建子弹放在两个阶段
        eemt.Bron(4, (Vector2)firePoint.position + firePos);
        fireDelay = 0.1f;
        firing = true;
    }
}
