/*
 * Builds the enemies, bosses, enemy bullets and items of a side-scrolling sky shooting mode, along
 * with the item and bullet behaviours they use. Each creator loads the prefab paths listed in
 * SkyConfig through Resources.Load and spawns copies into the main element layer via
 * ObjectFactory. SkyEnemyCreator copies its public flow state, effect emitter, bullet creator and
 * item creator onto each enemy or boss it spawns, so those fields must be assigned before
 * spawning. Two eager singletons, SkyModeConfig and SkyStageData, read JSON text from streaming
 * assets in coroutines and fill arrays indexed by level, stage or wave; their data must be loaded
 * before it is read. Spawned objects join the game flow's move list and its obstacle or bullet
 * lists, and leave those lists when removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Holoville.HOTween;

/// <summary>
/// 彈幕創建
/// </summary>
public class SkyEnemyButtleCreator
{
    private FlowSkyState _flowsky;
    private EffectEmitter _eemt;
    /// <summary>
    /// Holds one component per path in SkyConfig.enemy_buttle_perfab; the index is the bullet id
    /// passed to CreateButtle.
    /// </summary>
    private Buttle[]     buttles;
    /// <summary>
    /// Offset added to the spawn position for ids 0, 1 and 3 but not id 2, so pos (200,100) starts
    /// those bullets at (120,135).
    /// </summary>
    private Vector2 firePos = new Vector2(-80f,35f);

    public SkyEnemyButtleCreator(FlowSkyState flowsky,EffectEmitter eemt)
    {
        this._flowsky = flowsky;
        this._eemt    = eemt;
        string[] pn   = SkyConfig.Instance.enemy_buttle_perfab;
        int len       = pn.Length;
        buttles       = new Buttle[len];
        for(int i=0;i<len;i++)
        {
          // Each loaded prefab's SkyEnemyButtle component is stored as the base type Buttle, and
          // CreateButtle casts the created object back to SkyEnemyButtle.
          buttles [i] = ((GameObject)Resources.Load(pn [i])).GetComponent<SkyEnemyButtle>();
        }
    }	

     public void CreateButtle(int id,Vector2 pos)
    {
        // Uses angle 0 and fly speed 600, so ids 0, 1 and 3 get speed -600, while for id 2 the 600
        // becomes a multiplier of the sky speed.
        CreateButtle(id,0,600,pos);
    }
    /// <summary>
    /// 創建彈幕
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="pos">Position.</param>
    public void CreateButtle(int id,float angle,float flyspeed,Vector2 pos)
    {
        // An id outside the range of buttles throws here, before any setup; every other bullet
        // gets attack 1, targets the player, does not penetrate, uses the SkySTG hit test and
        // shares this creator's emitter and flow state.
        SkyEnemyButtle l_buttle     = ((SkyEnemyButtle)ObjectFactory.CreateObject(buttles[id],MGameMain.GetInstance().elementLayer));
        l_buttle.attack             = 1;
        l_buttle.eemt               = this._eemt;
        l_buttle.attackPlayer       = true;
        l_buttle.penetration        = false;
        l_buttle.flowsky            = this._flowsky;
        l_buttle.roleHitTestType    = RoleHitTestType.SkySTG;
        // Ids other than 0 to 3 get only the shared setup above and are neither positioned nor
        // started.
        switch (id) 
        {
            case 0: //直線彈丸
            case 1: 
              // The speed is negated so a positive fly speed sends the bullet toward lower x.
              l_buttle.speed        = -flyspeed;
              l_buttle.SetPos(pos + firePos);
              l_buttle.StartMove();
            break;
            case 2:  //預備彈丸
               // 17 acts as a floor on the sky speed, so speed is -max(skySpeed,17)*flyspeed:
               // skySpeed 10 with flyspeed 2 gives -34, and skySpeed 20 gives -40.
               int oldspeed = 17;
               if (this._flowsky.skySpeed < oldspeed)
               {
                 l_buttle.speed     = -oldspeed * flyspeed;
               }else{
                 l_buttle.speed     = -this._flowsky.skySpeed * flyspeed;
               }
               l_buttle.SetPos(pos);
               // The bullet appears at pos without firePos and tweens for 0.25 seconds to
               // pos+(-10,-35); StartMove runs only as the tween's completion callback, so it
               // holds still until then.
               HOTween.To(l_buttle.Transform,0.25f,new TweenParms().Prop("localPosition",(Vector3)(pos+new Vector2(-10,-35))).OnComplete(l_buttle.StartMove));
            break;
            case 3:
               //誘導彈
               l_buttle.speed       = -flyspeed;
               // The base velocity is the negated speed along x, and it is later rotated by angle
               // degrees about z.
               Vector2 vec          = new Vector2(l_buttle.speed,0);
               l_buttle.SetPos(pos + firePos);
               l_buttle.StartMove();
               // Set after StartMove because in SkyNormalButtle StartMove rewrites move to
               // (speed,0). For example, angle 90 turns (-600,0) into (0,-600).
               l_buttle.move        = (Vector2)(Quaternion.Euler(0,0,angle) * vec);
            break;
        }
    }
}
/// <summary>
/// 創建敵人
/// </summary>
public class SkyEnemyCreator
{
    public FlowSkyState flowsky;
    public SkyEnemyButtleCreator buttle_creator;
    public SkyItemCreator item_creator;
    public EffectEmitter eemt;
    /// <summary>
    /// Triangle sprite data from SkyConfig.enemy_flash_trace; CreateEnemy fetches an enemy's path
    /// from it by move_trace_id.
    /// </summary>
    private XSpriteData  spr2trace;
    private GameObject[] enemys_perfab;
    private GameObject[] sky_boss_perfab;
    private MGameFlow flow;
    private MGameMain main;
    private float waitTime;
    private bool firing;

    public SkyEnemyCreator(MGameFlow flow,MGameMain main)
    {
        this.flow       = flow;
        this.main       = main;
        string[] pn     = SkyConfig.Instance.enemys_perfab;
        int elen        = pn.Length;
        enemys_perfab   = new GameObject[elen];
        for (int i = 0; i < elen; i++)
        {
          enemys_perfab [i]= ((GameObject)Resources.Load(pn[i]));
        }
        string[] bn     = SkyConfig.Instance.boss_perfab;
        int blen        = bn.Length;
        sky_boss_perfab = new GameObject[blen];
        for (int i = 0; i < blen; i++) 
        {
           sky_boss_perfab [i] = ((GameObject)Resources.Load(bn[i]));
        }
        XSpriteSource line_srcp          = XSpriteSource.GetSingleton();
        // The trace sprite is loaded once through the XSpriteSource singleton, and the returned id
        // is used to fetch its triangle data.
        int lineid                       = line_srcp.LoadSprite(SkyConfig.Instance.enemy_flash_trace, XSpriteData.DataFormat.Triangles, "", 1);
        spr2trace                        = line_srcp.GetSpriteData(lineid,XSpriteData.DataFormat.Triangles);
    }

    public void CreateEnemy(EnemyDis enemy_prop,int[] with)
    {
        // json_id indexes enemys_perfab; stage entries with a negative json_id are boss entries
        // that carry boss_id for CreateBoss.
        SkyEnemy enemy         = (SkyEnemy)ObjectFactory.CreateObject(enemys_perfab[enemy_prop.json_id],main.elementLayer);
        Transform l_tf         = enemy.transform;
        l_tf.localScale        = Vector3.one;
        enemy.eemt             = this.eemt;
        enemy.flowsky          = this.flowsky;
        // init comes first, and then each optional step below is chosen by a field of the same
        // EnemyDis.
        enemy.init(enemy_prop);
        enemy.setWith(with,this.item_creator);
        // A non-negative move_trace_id selects a path from spr2trace; with a negative id,
        // SkyStageData.parseData fills in explicit move and timeline data instead.
        if(enemy_prop.move_trace_id >= 0)
        {
          enemy.setTrace(XSpriteTool.Instance.getPath(this.spr2trace,enemy_prop.move_trace_id));
        }
        // Only enemies with an attack count above zero receive the bullet creator.
        if(enemy_prop.ac_count > 0)
        {
          enemy.readyFire(this.buttle_creator);
        }
        if(enemy_prop.lock_player)
        {
          enemy.lockTarget(MGameMain.GetInstance().Player.CacheTransform);
        }
        // Registering with the obstacle list happens last, once the enemy is fully configured.
        flow.AddObstacleAtSceneObstacleList(enemy);
    }

    public void CreateBoss(int id,int disx,int disy,int hp)
    {
        SkyBoss boss          = (SkyBoss)ObjectFactory.CreateObject(sky_boss_perfab[id],main.elementLayer);
        // The flow state keeps a reference to the newest boss, so a second boss replaces the first
        // in flowsky.boss.
        flowsky.boss          = boss;
        boss.flowsky          = this.flowsky;
        Transform l_tf        = boss.transform;
        l_tf.localScale       = Vector3.one;
        // Unlike enemies, the boss is placed directly at the given local position.
        l_tf.localPosition    = new Vector3(disx,disy);
        boss.init(hp,this.buttle_creator,this.item_creator);
        flow.AddObstacleAtSceneObstacleList(boss);
    }
}
/// <summary>
/// 敵人血條
/// </summary>
public class SkyEnemyHPBar : MonoBehaviour
{  
    public static GameObject perfab;
    public UITexture bar;
    /// <summary>
    /// The bar width when curr equals max.
    /// </summary>
    private int maxlen = 100;

	void Start ()
    {
   
    }

    public void setValue(float curr,float max)
    {
         // The width scales linearly and the cast truncates, so curr 30 of max 120 gives 25, and a
         // ratio of 0.333 gives 33.
         bar.width = (int)(maxlen * (curr/max));
    }
}
/// <summary>
/// 敵機尾跡輔助
/// </summary>
public class SkyEnemyTrace
{
   
}
/// <summary>
/// 道具創建器
/// </summary>
public class SkyItemCreator
{
    private GameObject[] _items;
    private FlowSkyState _flowsky;

    public SkyItemCreator(FlowSkyState flowsky)
    {
        string[] pn   = SkyConfig.Instance.item_perfab;
        int len       = pn.Length;
        _items        = new GameObject[len];
        for (int i = 0; i < len; i++) 
        {
          _items[i]   = (GameObject)Resources.Load(pn[i]);
        }
        _flowsky      = flowsky;
    }

    public void CreateItem(int[] with,float x,float y)
    {
        // Only the first element of with is read as the item id; for example, with {2,5} spawns
        // the item at index 2.
        int id        = with[0];
        ItemBase item = (ItemBase)ObjectFactory.CreateObject(_items[id],MGameMain.GetInstance().elementLayer);
        MGameMain.GetInstance().gameFlow.AddElementOnMoveList(item);
        Transform l_tf = item.transform;
        l_tf.localScale = Vector3.one;
        // Ids 0 and 3 share SkyCoin positioning, and only ids 1 and 2 also get the flow state; any
        // other id is created and added to the move list but never positioned.
        switch (id)
        {
            case 0:
            case 3: //金幣&寶石
              ((SkyCoin)item).SetPos(x,y);
            break;
            case 1://雲朵
              SkyKite kite = ((SkyKite)item);
              kite.SetPos(x,y);
              kite.flowsky = _flowsky;
            break;
            case 2://氣球
              SkyBalloon bloon = ((SkyBalloon)item);
              bloon.SetPos(x,y);
              bloon.flowsky = _flowsky;
            break;
        }
    }
}
/// <summary>
/// 用鷹穿過提高速度
/// </summary>
public class SkyKite : ItemBase
{
    [HideInInspector]
    public FlowSkyState flowsky;
    public float buf_time;
    private float _old_x;
    private float _old_y;
    private float sin_angle;
    private Transform _tf;
    private Transform _pet_tf;

    public override void ResetObject()
    {
        base.ResetObject();
        // Transforms are cached here, so ResetObject must run before SetPos, which uses _tf.
        _tf             = this.transform;
        _pet_tf         = MGameMain.GetInstance().currentPet.transform;
        // Random.value lies in [0,1], so the angle falls in [0,10].
        sin_angle       = UnityEngine.Random.value * 10; //給個隨機角度
    }

    public void SetPos(float x,float y)
    {
        this._old_x     = x;
        this._old_y     = y;
        _tf.localPosition= new Vector2(x,y);
    }

    public override void Move(float worldMovedDis)
    {
        // The item does not move while time is paused.
        if(Time.timeScale == 0)
        {
           return;
        }
        // Moves left by the full sky speed on each Move call; the step is not scaled by frame
        // time.
        CacheTranform.Translate(new Vector2(-flowsky.skySpeed,0));
        CheckOutScreen();
    }

    protected override void SetSize()
    {
        // Fixed 10 by 10 size, whatever the sprite's own size.
        spriteWidth = 10;
        spriteHeight= 10;
    }

    /// <summary>
    /// 撿起道具
    /// </summary>
    public override void PickItem()
    {
        base.PickItem();
        // On pickup, the flow state dashes for buf_time, which is set on the component.
        flowsky.Dash(buf_time);
    }
}
public class SkyModeConfig
{
    public delegate void CallBack(); 
    public List<DoraActtackLevel[]> lv_data;
    public float[] copter_energy;
    public float cloud_frame_speed;
    public float up_sky_use_time;
    public Vector3[] up_sky_action_pos;
    public bool useGravity;
    public bool doraFrie;
    public Vector2[] doraFrieOffset; //剛好跟UspriteTool內的序列對應
    public Vector3[] doraBase;
    public Vector3[] doraUp;
    public int ctrlType;
    public float touch_move_pixel;
    /// <summary>
    /// x holds the JSON top value and y holds the bottom value.
    /// </summary>
    public Vector2 sky_screen; //直升機的最高與最低點

    private SkyModeConfig () 
    {
       lv_data              = new List<DoraActtackLevel[]>();
    }

    /// <summary>
    /// Created eagerly; Load must finish before any field beyond lv_data is filled.
    /// </summary>
    public static readonly SkyModeConfig Single = new SkyModeConfig ();

    public IEnumerator Load(CallBack onLoaded)
    {

    // The yield waits for the read to finish before parsing the text.
    WWW www                             = new WWW(VTools.GetStreamingAssetsPath() + "sky_mode_cfg.txt");
    yield return www;
    parseData(www.text);

    if(onLoaded != null)
    	onLoaded();
    }

    private void parseData(string src)
    {
        JSONClass dobj          = JSONNode.Parse(src).AsObject;
        useGravity              = dobj["use_gravity"].AsBool;
        doraFrie                = dobj["dora_frie"].AsBool;
        ctrlType                = dobj["ctrl_type"].AsInt;
        touch_move_pixel        = dobj["touch_move_pixel"].AsFloat;
        // Top and bottom are read as ints and stored in a Vector2.
        sky_screen              = new Vector2(dobj["sky_screen"]["top"].AsInt,dobj["sky_screen"]["bottom"].AsInt);
        JSONClass action        = dobj["up_sky_action"].AsObject;
        up_sky_use_time         = action["usetime"].AsFloat;
        cloud_frame_speed       = dobj["cloud_frame_speed"].AsFloat;
        JSONArray path          = action["path"].AsArray;
        int l                   = path.Count;
        up_sky_action_pos       = new Vector3[l];
        for (int i = 0; i < l; i++) 
        {
           JSONClass data       = path[i].AsObject;
           up_sky_action_pos[i] = new Vector3(data["x"].AsFloat,data["y"].AsFloat,0);
        }
        // The node's text form is split on commas and each piece is parsed as a float, so the
        // number of entries is the comma count plus one.
        string[] pos            = dobj["copter_energy"].ToString().Split(',');
        int len                 = pos.Length;
        copter_energy           = new float[len];
        for (int i = 0; i < len; i++) 
        {
          copter_energy[i]      = float.Parse(pos[i]);
        }
        JSONArray upgrade       = dobj["dora_upgrade"].AsArray;
        len                     = upgrade.Count;
        doraUp                  = new Vector3[len];
        for (int i = 0; i < len; i++) 
        {
            JSONClass data      = upgrade[i].AsObject;
            // Each upgrade step stores power in x, super time in y and cool down in z.
            doraUp[i].x         = data["power"].AsInt;
            doraUp[i].y         = data["super_time"].AsFloat;
            doraUp[i].z         = data["cool_down"].AsFloat;
        }
        // One entry per level; doraBase, doraFrieOffset and lv_data share the index i.
        upgrade                 = dobj["dora_lv_data"].AsArray;
        len                     = upgrade.Count;
        doraFrieOffset          = new Vector2[len];
        doraBase                = new Vector3[len];
        for (int i = 0; i < len; i++) 
        {
            JSONClass data      = upgrade[i].AsObject;
            doraBase[i].x       = data["base_power"].AsInt;
            doraBase[i].y       = data["base_super_time"].AsFloat;
            doraBase[i].z       = data["base_cool_down"].AsFloat;
            JSONArray prop      = data["prop"].AsArray;
            int proplen         = prop.Count;
            DoraActtackLevel[] lvdata= new DoraActtackLevel[proplen];
            for (int j = 0; j < proplen; j++)
            {
                JSONClass lv    = prop[j].AsObject;
                DoraActtackLevel dd = new DoraActtackLevel();
                dd.effect       = lv["effect"].AsInt;
                dd.delay        = lv["delay"].AsFloat;
                dd.power        = lv["power"].AsInt;
                dd.speed        = lv["speed"].AsInt;
                lvdata[j]       = dd;
            }
            // lv_data is appended to while the arrays are replaced, so its indices line up with
            // doraBase after a single parse.
            lv_data.Add(lvdata);
            JSONClass offset    = data["fire_offest"].AsObject;
            doraFrieOffset[i]   = new Vector2(offset["ofx"].AsInt,offset["ofy"].AsInt);
        }
    }  

}
/// <summary>
/// 一般彈丸
/// </summary>
public class SkyNormalButtle : Buttle 
{
    public EffectEmitter eemt;
    public XSprite  spr;
    public int   action;
    public int   bom_ef_id;
    /// <summary>
    /// Velocity in units per second, applied in Move through Time.deltaTime.
    /// </summary>
    public Vector2 move;
    /// <summary>
    /// Frame rate of the explosion animation played by Coro_BombUpdate.
    /// </summary>
    public int fps = 24;
    private int nowFrame;
    private float frameTime;
    protected bool canHites;
    private MGameFlow flow;

    /// <summary>
    /// Draws the scaled hit rectangle around the world position when the object is selected in the
    /// editor.
    /// </summary>
    void OnDrawGizmosSelected () 
    {
         Vector2 pos    = Transform.position;
         Vector2 scale  = Transform.lossyScale;
         float w        = hitRect.x * scale.x;
         float h        = hitRect.y * scale.y; 
         Gizmos.DrawWireCube(pos,new Vector2(w,h));
    }

    public override void StartMove()
    {
        // At the default 24 fps, each explosion frame lasts about 0.0417 seconds.
        frameTime        = (1.0f/fps);
        canHites         = true;
        flow             = MGameMain.GetInstance().gameFlow;
        flow.AddElementOnMoveList(this);
        // The bullet joins both lists here, and NowRemove and Bomb each take it off both.
        flow.AddButtleAtSceneButtlesList(this); //賽入碰撞去
        // Movement is purely horizontal at speed, so a negative speed moves the bullet left.
        move             = new Vector2(speed,0);
    }

    public void SetPos(Vector2 pos)
    {
        Transform.localPosition = pos;
    }

    public override void Move(float worldMovedDis) 
    { 
        // Bounds are in local coordinates, and a bullet beyond x 1500 or below x -500 is deleted.
        if (Transform.localPosition.x > 1500f
             || Transform.localPosition.x < -500) //右邊刪除
        {
            NowRemove();      
        } 
        else 
        { 
            // At speed -600 and 60 frames per second, the bullet moves about 10 units left per
            // frame.
            Transform.Translate(move * Time.deltaTime);
        }
    }

    /// <summary>
    /// 直接刪除
    /// </summary>
    public void NowRemove() 
    {
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
        ObjectFactory.DeteleObject(this);
    }

    /// <summary>
    /// 爆炸消除
    /// </summary>
    public override void Bomb() 
    {    
        // The bullet leaves both lists before the explosion plays, so it neither moves nor hits
        // during the animation.
        destroying      = true;
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
        eemt.Bron(bom_ef_id,Transform.position,-1);
        // Started by name, so Coro_BombUpdate must keep this exact name.
        StartCoroutine("Coro_BombUpdate");
    }

    IEnumerator Coro_BombUpdate()
    {
        // Plays the current action's frames from nowFrame, holding each for frameTime, and then
        // deletes the object. Six frames at 24 fps take about 0.25 seconds.
        int count=spr.TotalFrameInCurrentAction;
        while(nowFrame<count)
        {
            spr.SequenceFrame       = nowFrame;
            yield return new WaitForSeconds(frameTime);
            nowFrame++;
        }
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject() 
    {   
        base.ResetObject();
        spr.SequenceFrame       = 0;
        // Resetting nowFrame lets a reused bullet play its explosion from the first frame.
        nowFrame                = 0;
    }

    public override Rect GetRectOnWorld() 
    {
        Vector2 lpos    = Transform.localPosition;
        Vector2 scale   = Transform.lossyScale;
        float w         = hitRect.x * scale.x;
        float h         = hitRect.y * scale.y; 
        // The rectangle is centred on the local position, so position (100,50) with hitRect
        // (20,10) at scale 1 gives Rect(90,45,20,10).
        return new Rect(lpos.x-w*0.5f,lpos.y-h*0.5f,w,h);
    }
}
/// <summary>
/// 儲存回合資料
/// </summary>
public class SkyStageData
{
  public delegate void CallBack();
  public int current_stage_index;
  public StageConfig[] stage_cfg; //使用中的回合資料
  /// <summary>
  /// One array per stage, giving each wave's time in order.
  /// </summary>
  public List<float[]> enemys_time;
  public List<float[]> items_time;
  public StageConfig[] dash_cfg;  //使用中的回合資料(跑道模式)
  /// <summary>
  /// One array per dash stage, giving each item's time.
  /// </summary>
  public List<float[]> dash_items_time;

  private SkyStageData () 
  {
       current_stage_index = 0;
       enemys_time  = new List<float[]>();
       items_time   = new List<float[]>();
       dash_items_time = new List<float[]>();
  }

  public static readonly SkyStageData Single = new SkyStageData ();

  /// <summary>
  /// The stage file is parsed first and then the dash file; the callback runs only after both are
  /// done.
  /// </summary>
  public IEnumerator Load(CallBack onLoaded)
    {

     WWW www                = new WWW(VTools.GetStreamingAssetsPath() + "sky_stage_config.txt");
     yield return www;
     stage_cfg      = parseData(enemys_time,items_time,www.text);
     www            = new WWW(VTools.GetStreamingAssetsPath() + "sky_dash_config.txt");
     yield return www;
     // Passing null for the enemy list skips wave parsing, so dash stages keep bash and boss_mark
     // unset.
     dash_cfg       = parseData(null,dash_items_time,www.text);
     if(onLoaded != null)
      onLoaded();
    }

  /// <summary>
  /// Returns one StageConfig per element of the JSON array and appends one time array per stage to
  /// each list that is given; those list indices match cfg only if the lists start empty.
  /// </summary>
  private StageConfig[] parseData(List<float[]> enemytime,List<float[]> itemtime,string src)
  {
     JSONArray dobj          = JSONNode.Parse(src).AsArray;
     int l                   = dobj.Count;
     StageConfig[] cfg       = new StageConfig[l];

     for (int i = 0; i < l; i++) 
     {
        cfg[i]               = new StageConfig();
        cfg[i].scroll_spd    = dobj[i]["scroll_spd"].AsInt;
        if(enemytime != null)//敵人資料(如果有的話)
        {
           cfg[i].boss_mark  = new List<int>();
           JSONArray wave    = dobj[i]["bash"].AsArray;
           int waveLen       = wave.Count;
           float[] cd        = new float[waveLen];
           EnemyBash[] eb    = new EnemyBash[waveLen];
           for (int j = 0; j < waveLen; j++) 
             {  
             eb[j]           = new EnemyBash();
             JSONClass data  = wave[j].AsObject;
             JSONArray enemy = data["enemy"].AsArray;
             int l2          = enemy.Count;
             EnemyDis[] cfg2 = new EnemyDis[l2];
             for (int k = 0; k < l2; k++) 
             {  
                 JSONClass tp= enemy[k].AsObject;
                 cfg2[k]     = new EnemyDis();
                 cfg2[k].json_id   = tp["jid"].AsInt;
                 cfg2[k].hp        = tp["hp"].AsInt;
                 cfg2[k].pow       = 1;
                 // A negative jid marks a boss entry, which reads only boss id and offsets.
                 if(cfg2[k].json_id < 0)//boss？
                 {
                   cfg2[k].boss_id = tp["boss"].AsInt;
                   cfg2[k].offset_x= tp["ofx"].AsInt;
                   cfg2[k].offset_y= tp["ofy"].AsInt;
                   // The wave index is added once per boss entry, so two bosses in wave 3 add 3
                   // twice.
                   cfg[i].boss_mark.Add(j); //紀錄第幾波有BOSS
                 }else
                 {
                   cfg2[k].count  = tp["count"].AsInt;
                   cfg2[k].gap     = tp["gap"].AsFloat;
                   cfg2[k].move_trace_id = tp["mt"].AsInt;
                   cfg2[k].offset_x= tp["ofx"].AsInt;
                   cfg2[k].offset_y= tp["ofy"].AsInt;
                   cfg2[k].ac_count = tp["ac_count"].AsInt;
                   cfg2[k].lock_player = tp["lock_player"].AsBool;
                   // Attack delay and interval are read only for enemies that attack.
                   if(cfg2[k].ac_count > 0)
                   {
                     cfg2[k].ac_delay= tp["ac_delay"].AsFloat;
                     cfg2[k].interval= tp["interval"].AsFloat;
                   }
                   // Explicit movement is read only when no trace path is used.
                   if(cfg2[k].move_trace_id < 0)
                   {
                     cfg2[k].ai  = tp["ai"].AsInt;
                     cfg2[k].recycle_move = tp["recycle_move"].AsInt;
                     JSONArray move = tp["move"].AsArray;
                     int l3 = move.Count;
                     cfg2[k].move = new EnemyMove[l3];
                     cfg2[k].timeline = new float[l3];
                     for (int x = 0; x < l3; x++) 
                     {
                         EnemyMove mm;
                         mm = new EnemyMove();
                         // timeline[x] is the start time paired with move[x].
                         cfg2[k].timeline[x] = move[x]["time"].AsFloat;
                         mm.use_time=move[x]["usetime"].AsFloat;
                         JSONArray p= move[x]["path"].AsArray;
                         int l4 = p.Count;
                         mm.path= new Vector3[l4];
                         for (int y = 0; y < l4; y++) 
                         {
                            // Path points are read as ints, with z set to 0.
                            mm.path[y] = new Vector3(p[y]["x"].AsInt,p[y]["y"].AsInt,0);
                         }
                         cfg2[k].move[x]=mm;
                     }
                   }
                 }
             }
             eb[j].enemys    = cfg2;
             cd[j]           = data["time"].AsFloat;
             JSONArray with  = data["with"].AsArray;
             int withlen     = with.Count;
             // with stays null when a wave lists no items, and then the loop below does not run.
             if(withlen > 0)
             eb[j].with      = new int[withlen];
             for (int x = 0; x < withlen; x++) 
             {
                JSONClass tp = with[x].AsObject;
                eb[j].with[x]= tp["jid"].AsInt;
             }
           }
           // Appended once per stage, so enemys_time[i] matches the waves of cfg[i].
           enemytime.Add(cd);
           cfg[i].bash      = eb;
        }

        if(itemtime != null)//道具道具(如果有的話)
        {
           JSONArray item   = dobj[i]["items"].AsArray;
           int l2           = item.Count;
           ItemDis[] cfg2   = new ItemDis[l2];
           float[] cd       = new float[l2];
           for (int k = 0; k < l2; k++) 
           {  
             cfg2[k]        = new ItemDis();
             JSONClass tp   = item[k].AsObject;
             cfg2[k].id     = tp["jid"].AsInt;
             cfg2[k].y      = tp["y"].AsInt;
             cfg2[k].count  = tp["count"].AsInt;
             cfg2[k].interval= tp["interval"].AsFloat;
             // cd[k] is the spawn time paired with items[k].
             cd[k]          = tp["time"].AsFloat;    
           }
           itemtime.Add(cd);
           cfg[i].items     = cfg2;
        }
     }
    return cfg;      
  }
}
