/*
 * Singleton that reads and writes the player's resources, roles, secret items, shop stock,
 * missions, tasks, achievements, gifts and settings. Persistent values go through DataRWiter under
 * keys built from a prefix plus a name from the public name arrays, and static tables come from
 * Configer the same way. An id passed in is therefore an index into the matching array, and
 * reordering an array changes which stored key each id reaches. Most mutators call
 * DataRWiter.instance.SaveData("dr") right after SetData, but the settings setters leave that to
 * SaveSettings. Task, achievement and gift data exist only in memory after the matching Load or
 * DownLoadGift call.
 */
using UnityEngine ;
using System.Collections.Generic ;
using LitJson ;

public class SourcesManager
{
    /// <summary>
    /// In-memory object cache behind SaveCache, GetCache and RemoveCache; nothing in it is written
    /// to DataRWiter.
    /// </summary>
    private Dictionary<string, object> _memory = null ;

    /// <summary>
    /// Stays null until LoadTask; while null, GetTaskListLen reports 0 and the index-based task
    /// getters throw NullReferenceException.
    /// </summary>
    private TaskData[] _task = null;
    /// <summary>
    /// Stays null until LoadAchievement; same rules as _task: the length getter reports 0 and the
    /// index getters throw.
    /// </summary>
    private TaskData[] _achievement = null;
    /// <summary>
    /// Per-item values indexed like himi_item_name, all 0 at start and held only in memory, so they
    /// reset each run.
    /// </summary>
    private int[] _dora_upgrade_item = null;
    private byte[] _missions;
    private int _week_top_score;

    /// <summary>
    /// Gift key to gift id map supplied by DownLoadGift; every other gift method dereferences it or
    /// its snapshots, so DownLoadGift must run first.
    /// </summary>
    private Dictionary<string,int> _gifts = null;
    /// <summary>
    /// _temp_gift_ids and _temp_gift_keys are parallel snapshots of _gifts rebuilt by RefreshGift,
    /// so position i in both arrays describes the same gift.
    /// </summary>
    private int[] _temp_gift_ids ;
    private string[] _temp_gift_keys;

    /// <summary>
    /// Maps each name in source_name, char_name, himi_item_name and shop_item_name to its index
    /// within its own array. The upgrade-way lookups use it to turn a resource name read from
    /// config into a small id.
    /// </summary>
    private Dictionary<string, int> _obj_ids = null;

    /// <summary>
    /// The order sets the resource ids: index 0 is the diamond key used by UseDiamond, 1 the coin
    /// key used by UseCoin, and 2 the energy key, which is stored as a float.
    /// </summary>
    public string[] source_name = new string[]{"钻石", "钱币", "铜锣烧" } ;
    // Kinds of goods by their index in source_name.
    public enum GoodKind { EnergyPack = 2 }
    /// <summary>
    /// Position in this array is the role id accepted by every role method, and the name is
    /// embedded in that role's storage and config keys.
    /// </summary>
    public string[] char_name = new string[]{"大雄", "小夫", "静香", "胖虎" } ;
    public string[] himi_item_name = new string[]{"材质变换机", "机器人药丸收回磁铁", "印象灯", "超级手套", 
        "防护罩", "速成珍珠", "印象贝雷帽", "万宝槌", "筋斗云饵料", "采钱蜂", "幸运月", "隐身棒" };
    public string[] shop_item_name = new string[]{"超级护盾", "冲刺披风", "时间漏斗", "金币加成", "神秘道具"};

    public string[] stage_item_name = new string[] { "材质转换机", "机器人药丸收回磁铁", "放大灯", "火车烟囱", 
        "云瓦斯", "制裁按钮", "竹蜻蜓" } ;
    public string[] stage_score_item_name = new string[] {"铜币", "银币", "金币", "红色分数", "紫色分数"
        , "彩币"} ;
    public string[] stage_object_name = new string[] {"大炮", "弹簧", "金砖", "矮工程怪", "金属三角怪", "黑刺球",
        "矮蜗牛摩托", "矮电塔", "高电塔", "黑导弹", "黄小鸟", "吊臂"} ;

    public string[] gift_name = new string[] {"打折超值礼包", "打折土豪礼包", "体验礼包", "成长礼包", "超值礼包", 
        "土豪礼包", "小伙伴礼包", "哆啦A梦礼包A", "哆啦A梦礼包B", "哆啦A梦礼包C", "哆啦A梦开启"} ;

    /// <summary>
    /// Eagerly created; with the constructor private, this is the only instance.
    /// </summary>
    public static readonly SourcesManager Instance = new SourcesManager() ;

    private SourcesManager()
    {
        _memory = new Dictionary<string,object>() ;
        _obj_ids = new Dictionary<string,int>() ;
        _dora_upgrade_item = new int[himi_item_name.Length] ;
        // Names must be unique across the four arrays because Dictionary.Add throws
        // ArgumentException on a repeated key. Stage item names are not registered.
        int len = source_name.Length ;
        for(int i = 0 ; i < len ; i++)
        {
            _obj_ids.Add(source_name[i], i) ;
        }
        len = char_name.Length ;
        for(int i = 0 ; i < len ; i++)
        {
            _obj_ids.Add(char_name[i], i) ;
        }
        len = himi_item_name.Length ;
        for(int i = 0 ; i < len ; i++)
        {
            _obj_ids.Add(himi_item_name[i], i) ;
        }
        len = shop_item_name.Length ;
        for(int i = 0 ; i < len ; i++)
        {
            _obj_ids.Add(shop_item_name[i], i) ;
        }
    }

    #region 本地缓存

    public void SaveCache(string key, object value)
    {
        // Dictionary.Add throws ArgumentException when the key is already cached, so a value is
        // replaced by calling RemoveCache first.
        _memory.Add(key, value) ;
    }

    public bool RemoveCache(string key)
    {
        // Returns false when the key was not cached.
        return _memory.Remove(key) ;
    }

    public object GetCache(string key)
    {
        // A missing key yields null instead of throwing, so callers cannot tell it apart from a
        // cached null value.
        if(_memory.ContainsKey(key))
        {
            return _memory[key] ;
        }
        return null ;
    }

#endregion

    public void SetDemo()
    {

    }

    #region 接口部分

    public string GetUserID()
    {
        // Unity's per-device identifier, used here as the user id.
        return SystemInfo.deviceUniqueIdentifier;
    }

    public bool RefreshRankList(RankInfo rank)
    {
        bool ret = false ;
        return ret ;
    }

    public string GetRankUserID(int index)
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public int GetRankWeekTopScore()
    {
        return _week_top_score ;
    }

    public int GetRankListLen()
    {
        return 0 ;
    }

    public string GetRankerName(int id)
    {
        return string.Empty ;
    }

    public uint GetRankerLeveL(int id)
    {
        return 1 ;
    }

    public uint GetRankerScore(int id)
    {
        return 0 ;
    }

    public uint GetRankerChar(int id)
    {
        return 0 ;
    }

    public bool IsRankerReception(int id)
    {
        return false ;
    }

    //增
    public void AddSource(int sourceid, int value)
    {
        // The key is built from the resource name, for example sourceid 1 reads and writes the
        // coin key as an int. Id 2 (GoodKind.EnergyPack) is stored as a float, and unboxing a
        // boxed value as any other type throws InvalidCastException.
        string path = "dr_资源_" + source_name[sourceid] ;
        if(sourceid == 2){
            DataRWiter.SetData(path, (float)DataRWiter.GetData(path) + value) ;
        }else{
            DataRWiter.SetData(path, (int)DataRWiter.GetData(path) + value) ;
        }
        DataRWiter.instance.SaveData("dr") ;
    }
    //减
    public void UseDiamond(int count)
    {
        // No balance check is made here; Enough performs that test as a separate call.
        int curhold = (int)DataRWiter.GetData("dr_资源_钻石") ;
        DataRWiter.SetData("dr_资源_钻石" , curhold - count) ;
        DataRWiter.instance.SaveData("dr");
    }
    //增
    public void GainDiamond(int count)
    {
        int curhold = (int)DataRWiter.GetData("dr_资源_钻石") ;
        DataRWiter.SetData("dr_资源_钻石" , curhold + count) ;
        DataRWiter.instance.SaveData("dr");
    }
    //查
    public int GetDiamond()
    {
        return (int)DataRWiter.GetData("dr_资源_钻石") ;
    }
    //减
    public void UseCoin(int count)
    {
        int curhold = (int)DataRWiter.GetData("dr_资源_钱币") ;
        DataRWiter.SetData("dr_资源_钱币" , curhold - count) ;
        DataRWiter.instance.SaveData("dr");
    }
    //增
    public void GainCoin(int count)
    {
        int curhold = (int)DataRWiter.GetData("dr_资源_钱币") ;
        DataRWiter.SetData("dr_资源_钱币" , curhold + count) ;
        DataRWiter.instance.SaveData("dr");
    }
    //查
    public int GetCoin()
    {
        return (int)DataRWiter.GetData("dr_资源_钱币") ;
    }
    //减
    public void UseEnergy(float count)
    {
        // Energy is boxed as a float, matching the float branch of AddSource for id 2.
        float curhold = (float)DataRWiter.GetData("dr_资源_铜锣烧") ;
        DataRWiter.SetData("dr_资源_铜锣烧" , curhold - count) ;
        DataRWiter.instance.SaveData("dr");
    }
    //增
    public void GainEnergy(float count)
    {
        float curhold = (float)DataRWiter.GetData("dr_资源_铜锣烧") ;
        DataRWiter.SetData("dr_资源_铜锣烧" , curhold + count) ;
        DataRWiter.instance.SaveData("dr");
    }
    //查
    public float GetEnergy()
    {
        return (float)DataRWiter.GetData("dr_资源_铜锣烧") ;
    }

    //查
    public bool Enough(bool useCoin , int need)
    {
        // Passes when the holding is at least the need: with 100 coins, a need of 100 gives true
        // and a need of 101 gives false.
        if(useCoin){
            if((int)DataRWiter.GetData("dr_资源_钱币") >= need) return true ;
        }else {
            if((int)DataRWiter.GetData("dr_资源_钻石") >= need) return true ;
        }
        return false ;
    }

    //解锁
    public void UnlockRole(ushort id)
    {
        // The early return keeps an already owned role from raising the owned count a second time.
        short curlevel = GetRoleLevel(id) ;
        if(curlevel > 0)return ;

        //保存正在拥有的角色个数
        short count = (short)DataRWiter.GetData("dr_人物_拥有_数量") ;
        DataRWiter.SetData("dr_人物_拥有_数量" , (short)(count + 1)) ;

        // Level 1 marks the role as owned; GetRoleHold and the early return above both treat level
        // 0 as not owned.
        DataRWiter.SetData("dr_人物_" + char_name[id] + "_等级" , (short)1) ;
        DataRWiter.instance.SaveData("dr") ;
    }

    //升级
    public void UpgradeRole(ushort id ,ushort addlevel)
    {
        short curlevel = GetRoleLevel(id) ;
        
        //保存升级次数
        int level = (int)DataRWiter.GetData("dr_人物_升级_次数") ;
        DataRWiter.SetData("dr_人物_升级_次数", level + 1) ;

        DataRWiter.SetData("dr_人物_" + char_name[id] + "_等级" , (short)(curlevel + addlevel)) ;
        DataRWiter.instance.SaveData("dr");
    }

    //选中
    public void ChangeRole(short id)
    {
        // The id is boxed as a short, which is the type GetSelectedRole unboxes.
        DataRWiter.SetData("dr_人物_当前选中_ID", id) ;
        DataRWiter.instance.SaveData("dr") ;
    }

    //查
    public bool GetRoleHold(ushort id)
    {
        return GetRoleLevel(id) > 0 ;
    }

    //查
    public short GetRoleLevel(ushort id)
    {
        return (short)DataRWiter.GetData("dr_人物_" + char_name[id] + "_等级") ;
    }

    //查
    public short GetRoleMaxLevel(ushort id)
    {
        // The config value is boxed as an int, so it is unboxed as int before narrowing to short.
        return (short)(int)Configer.GetConfig("data_人物_" + char_name[id] + "_最高等级.b") ;
    }

    //查 
    public bool IsRoleMaxLevel(ushort id)
    {
        // Exact equality: a stored level above the configured maximum also reports false.
        return GetRoleMaxLevel(id) == GetRoleLevel(id) ;
    }

    //查
    public byte GetRoleUpgradeWay(ushort id, int level)
    {
        string ret = string.Empty ;
        // Level 0 reads the purchase key, and any other level n reads the upgrade key for level
        // n+1, so level 2 reads the "3级" key. The resource name found there is mapped through
        // _obj_ids to its index in its own array, so the coin name gives 1; a name not registered
        // throws KeyNotFoundException.
        if(level == 0){
            ret = (string)Configer.GetConfig("data_人物_" + char_name[id] + "_1级_购买所需_资源.st") ;
        }else{
            ret = (string)Configer.GetConfig("data_人物_" + char_name[id] + "_" + (level + 1) + "级_升级所需_资源.st") ;
        }
        return (byte)_obj_ids[ret] ;
    }

    //查
    public int GetRoleUpgradeNeed(ushort id, int level)
    {
        // Uses the same level-to-key mapping as GetRoleUpgradeWay: 0 reads the purchase amount, n
        // reads the amount for level n+1.
        if(level == 0){
            return (int)Configer.GetConfig("data_人物_" + char_name[id] + "_1级_购买所需_数量.i");
        }
        return (int)Configer.GetConfig("data_人物_" + char_name[id] + "_" + (level+1) +"级_升级所需_数量.i") ;
    }

    //查
    public short GetSelectedRole()
    {
        return (short)DataRWiter.GetData("dr_人物_当前选中_ID") ;
    }

    //查
    public ushort GetRoleCount()
    {
        return (ushort)char_name.Length;
    }

    //查
    public int GetRoleSkill(ushort id)
    {
        return (int)Configer.GetConfig("data_人物_" + char_name[id] + "_技能图标.i") ;
    }

    //查
    public int GetRoleHPValue(int id, int level = -1)
    {
        // With level -1 the stored level goes into the key unchanged, while an explicit level has
        // one added. A stored level of 2 reads the "2级" key, but passing level 2 reads the "3级"
        // key.
        if(level == -1){
            return (int)Configer.GetConfig("data_人物_" + char_name[id] + "_" + 
                GetRoleLevel((ushort)id) + "级_血量.b") ;
        }
        return (int)Configer.GetConfig("data_人物_" + char_name[id] + "_" + (level + 1) + "级_血量.b") ;
    }

    //查 获取技能的参数
    public float GetRoleSkillValue(int id , int level, int valueindex = 0)
    {
        // valueindex 0 reads the base parameter key, and valueindex k reads the key numbered k+1,
        // so 1 reads "技能参数2".
        if(valueindex == 0){
            return (float)Configer.GetConfig("data_人物_" + char_name[id] + "_" + 
                (level+1) + "级_技能参数.f") ;
        }

        return (float)Configer.GetConfig("data_人物_" + char_name[id] + "_" + 
            (level+1) + "级_技能参数" + (valueindex+1) + ".f") ;
    }

    //解锁
    public void UnlockDoraemon(ushort id)
    {
        // Ownership works as for roles: level 0 means not owned, and the early return stops the
        // counters below from rising twice for one item.
        short curlevel = GetDoraemonLevel(id) ;
        if(curlevel > 0)return ;

        //保存正在拥有的道具个数
        short count = (short)DataRWiter.GetData("dr_秘密道具_拥有_数量") ;
        DataRWiter.SetData("dr_秘密道具_拥有_数量" , (short)(count + 1)) ;

        //保存新加入
        count = (short)DataRWiter.GetData("dr_秘密道具_新加入_个数") ;
        DataRWiter.SetData("dr_秘密道具_新加入_个数" , (short)(count + 1)) ;

        DataRWiter.SetData("dr_秘密道具_" + himi_item_name[id] + "_等级" , (short)1) ;
        DataRWiter.instance.SaveData("dr") ;
    }

    //升级
    public void UpgradeDoraemon(ushort id , ushort addlevel)
    {
        short curlevel = GetDoraemonLevel(id) ;
        
        //保存升级次数
        int level = (int)DataRWiter.GetData("dr_秘密道具_升级_次数") ;
        DataRWiter.SetData("dr_秘密道具_升级_次数", level + 1) ;

        DataRWiter.SetData("dr_秘密道具_" + himi_item_name[id] + "_等级" ,
             (short)(curlevel+addlevel)) ;
        DataRWiter.instance.SaveData("dr");
    }

    //选中
    public void ChangeDoraemon(ushort id)
    {
        // The ushort id is boxed as a short so GetSelectedDoraemon can unbox it as short.
        DataRWiter.SetData("dr_秘密道具_当前选中_ID", (short)id) ;
        DataRWiter.instance.SaveData("dr") ;
    }

    //查
    public short GetSelectedDoraemon()
    {
        return (short)DataRWiter.GetData("dr_秘密道具_当前选中_ID");
    }

    //查
    public short GetDoraemonLevel(ushort id)
    {
        // Stored level 0 means not owned, and GetDoraemonHold tests for level above 0.
        return (short)DataRWiter.GetData("dr_秘密道具_" + himi_item_name[id] + "_等级") ;
    }

    //查 返回最高等级
    public short GetDoraemonMaxLevel(ushort id)
    {
        return (short)(int)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_最高等级.b") ;
    }

    //查 
    public bool IsDoraemonMaxLevel(ushort id)
    {
        return GetDoraemonLevel(id) == GetDoraemonMaxLevel(id) ;
    }

    //查
    public string GetDoraemonHimiItem(ushort id)
    {
        return himi_item_name[id] ;
    }

    //查
    public ushort GetDoraemonQuality(ushort id){
        return 0 ;
    }

    //查
    public bool GetDoraemonHold(ushort id)
    {
        return GetDoraemonLevel(id) > 0;
    }

    //查
    public byte GetDoraemonUpgradeWay(ushort id, int level)
    {
        string ret = string.Empty ;
        // Uses the same level-to-key and name-to-id mapping as GetRoleUpgradeWay, under the secret
        // item prefix.
        if(level == 0){
            ret = (string)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_1级_购买所需_资源.st") ;
        }else{
            ret = (string)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_" + (level + 1) + "级_升级所需_资源.st") ;
        }
        return (byte)_obj_ids[ret] ;
    }

    //查
    public int GetDoraemonUpgradeNeed(ushort id, int level)
    {
        if(level == 0){
            return (int)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_1级_购买所需_数量.i");
        }
        return (int)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_" + (level+1) +"级_升级所需_数量.i") ;
    }

    //查
    public ushort GetDoraemonCount()
    {
        return (ushort)himi_item_name.Length;
    }

    //查 获取技能的参数
    public float GetDoraemonSkillValue(int id , int level, int valueindex = 0)
    {
        // valueindex 0 reads a float key. Any other index reads a ".b" key numbered valueindex+1,
        // unboxed as int and widened to the float result, so valueindex 2 reads "能力参数3.b".
        if(valueindex == 0){
            return (float)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_" + (level+1) + "级_能力参数.f") ;
        }

        return (int)Configer.GetConfig("data_秘密道具_" + himi_item_name[id] + "_" + (level+1) + "级_能力参数" + (valueindex+1) + ".b") ;
    }

    //查
    public int GetDoraemonUpgradeItemLevel(int index)
    {
        // Reads the in-memory array; index must lie below himi_item_name.Length or
        // IndexOutOfRangeException is thrown.
        return _dora_upgrade_item[index] ;
    }

    //设置
    public void SetDoraemonUpgradeItemLevel(int index , int level)
    {
        _dora_upgrade_item[index] = level ;
    }
    //道具
    //查
    public string GetStageItemName(ushort id)
    {
        return string.Empty ;
    }

    //查
    public string GetStageItemDescription(ushort id)
    {
        return string.Empty ;
    }

    //查
    public int GetUpgradeStageItemNeed(ushort id)
    {
        return 0 ;
    }

    //查
    public ushort GetStageItemLevel(ushort id)
    {
        return 0 ;
    }

    //升级
    public void UpgradeStageItem(ushort id , ushort addlevel)
    {

    }

    //获取物品的名字
    public string GetShopItemName(ushort id)
    {
        return shop_item_name[id] ;
    }

    //获取物品的价格
    public int GetShopItemPrice(ushort id)
    {
        // The price comes from config only; BuyShopItem does not consult it.
        return (int)Configer.GetConfig("data_商城物品_" + shop_item_name[id] + "_购买所需_数量.i") ;
    }

    //查
    public short GetShopItemCount(ushort id)
    {
        return (short)DataRWiter.GetData("dr_商城物品_" + shop_item_name[id] + "_个数") ;
    }

    //添加
    public void BuyShopItem(ushort id , ushort count)
    {
        // Only raises the stored count and saves; it charges nothing. The sum is cast back to
        // short to match the stored type.
        short cur = GetShopItemCount(id) ;
        DataRWiter.SetData("dr_商城物品_" + shop_item_name[id] + "_个数" , (short)(cur + count)) ;
        DataRWiter.instance.SaveData("dr") ;
    }

    //载入
    public void LoadMission(byte[] mission_data)
    {
        _missions = mission_data ;
    }

    //查
    public byte GetMissionState(int id)
    {
        // Each mission's state is a byte under a key built from its id, the same key
        // SetMissionState writes.
        return (byte)DataRWiter.GetData("dr_挑战模式_第_" + id + "_关") ;
    }

    //设置
    public void SetMissionState(int id, byte result)
    {
        DataRWiter.SetData("dr_挑战模式_第_" + id + "_关" , result) ;
        DataRWiter.instance.SaveData("dr") ;
    }

    //查
    public int GetMissionTotal()
    {
        // Stored as a short, then widened to the int return type.
        return (short)DataRWiter.GetData("dr_挑战模式_第") ;
    }
    
    //查
    public int GetMissionStar()
    {
        return (int)DataRWiter.GetData("dr_挑战模式_闯关星数") ;
    }

    //载入
    public void LoadTask(TaskData[] taskdata)
    {
        _task = taskdata ;
    }

    //查
    public int GetTaskID(int index)
    {
        return _task[index].taskid ;
    }

    //查
    public int GetTaskListLen()
    {
        // Reports 0 before LoadTask so callers can loop over the list safely.
        return (_task == null ? 0 : _task.Length) ;
    }

    //查
    public string GetTaskContent(int index)
    {
        return _task[index].content ;
    }

    //查
    public int GetTaskReword(int index)
    {
        return _task[index].reowrd ;
    }

    //查
    public int GetTaskRewordCount(int index)
    {
        return _task[index].reowrdcount ;
    }

    //查
    public int GetTaskProgress(int index)
    {
        return _task[index].progressvalue ;
    }
    
    //查
    public int GetTaskFinished(int index)
    {
        return _task[index].maxvalue ;
    }

    //查
    public bool GetTaskState(int index)
    {
        // The key uses the list index, not the task id, so completion flags follow positions in
        // the list.
        return (bool)DataRWiter.GetData("everyday_每日任务_" + index +"_内容_是否完成") ;
    }

    //获取任务的在列表中的索引
    public int GetTaskIndexByID(int id)
    {
        // Linear search that returns the first index with a matching id, or -1 when none matches.
        for(int i = 0 ; i < _task.Length ; i++)
        {
            if(_task[i].taskid == id) { 
                return i ; 
            }
        }
        return -1 ;
    }

    //载入
    public void LoadAchievement(TaskData[] taskdata)
    {
        _achievement = taskdata ;
    }

    //查
    public int GetAchievementID(int index)
    {
        return _achievement[index].taskid ;
    }

    public int GetAchievementListLen()
    {
        return (_achievement == null ? 0 : _achievement.Length) ;
    }

    //查
    public string GetAchievementContent(int index)
    {
        return _achievement[index].content ;
    }

    //查
    public int GetAchievementReword(int index)
    {
        return _achievement[index].reowrd ;
    }

    //查
    public int GetAchievementRewordCount(int index)
    {
        return _achievement[index].reowrdcount ;
    }

    //查
    public int GetAchievementProgress(int index)
    {
        return _achievement[index].progressvalue ;
    }
    
    //查
    public int GetAchievementFinished(int index)
    {
        return _achievement[index].maxvalue ;
    }

    //查
    public bool GetAchievementState(int index)
    {
        // As with tasks, completion is keyed by list index rather than by achievement id.
        return (bool)DataRWiter.GetData("achievement_成就任务_" + index +"_内容_是否完成") ;
    }

    //获取任务的在列表中的索引
    public int GetAchievementIndexByID(int id)
    {
        // Linear search that returns the first matching index, or -1 when none matches.
        for(int i = 0 ; i < _achievement.Length ; i++)
        {
            if(_achievement[i].taskid == id) { 
                return i ; 
            }
        }
        return -1 ;
    }

    public void DownLoadGift(Dictionary<string,int> gifts)
    {
        // Replaces the whole map and rebuilds the snapshot arrays, so earlier snapshot indices no
        // longer apply.
        _gifts = gifts ;
        RefreshGift() ;
    }

    public int TotalGift()
    {
        return _gifts.Count ;
    }

    public int[] GetGiftID()
    {
        return _temp_gift_ids ;
    }

    public string[] GetGiftKey()
    {
        return _temp_gift_keys ;
    }

    public string GetKeyByID(int id)
    {
        string key = null ;
        int len = _temp_gift_ids.Length ;
        // Returns the key at the first matching id, or null when the id is absent, which
        // RemoveGift(string) then ignores.
        for(int i = 0 ; i < len ; i++)
        {
            if (id == _temp_gift_ids[i])
            {
                key = _temp_gift_keys[i] ;
                return key ;
            }
        }
        return key  ;
    }

    public void RemoveGiftAt(int index)
    {
        // index refers to the current snapshot; every removal rebuilds it, so entries after the
        // removed one can move to new positions.
        RemoveGift(_temp_gift_keys[index]) ;
    }

    public void RemoveGift(int id)
    {
        RemoveGift(GetKeyByID(id)) ;
    }

    public void RemoveGift(string key)
    {
        // Null, empty or unknown keys are ignored and the snapshots are left as they are.
        if(key != null && key.Length > 0 && _gifts.ContainsKey(key))
        {
            _gifts.Remove(key) ;
            RefreshGift() ;
        }
    }

    public void RefreshGift()
    {
        // Both arrays are sized to the current count and filled in the dictionary's enumeration
        // order with one shared index.
        _temp_gift_ids = new int[_gifts.Count] ;
        _temp_gift_keys = new string[_gifts.Count] ;

        int index = 0 ;
        foreach(KeyValuePair<string,int> kv in _gifts)
        {
            _temp_gift_keys[index] = kv.Key ;
            _temp_gift_ids[index] = kv.Value ;
            index++ ;
        }
    }

    //------------------设置-------------------//
    public bool GetEnableSound(){
        return (bool)DataRWiter.GetData("dr_设置_音效") ;
    }
    public bool GetEnableMusic(){
        return (bool)DataRWiter.GetData("dr_设置_音乐") ;
    }
    public bool GetEnableFluency(){
        return (bool)DataRWiter.GetData("dr_设置_流畅模式") ;
    }
    public bool IsVisiButton(){
        return (bool)DataRWiter.GetData("dr_设置_显示按钮");
    }
    public bool IsRightJump(){
        return (bool)DataRWiter.GetData("dr_设置_操作习惯");
    }
    /// <summary>
    /// The setters and toggles below change the stored value without saving; SaveSettings writes
    /// them out.
    /// </summary>
    public void EnableSound(bool enable){
        DataRWiter.SetData("dr_设置_音效" , enable) ;
    }
    public void EnableMusic(bool enable){
        DataRWiter.SetData("dr_设置_音乐" , enable) ;
    }
    public void EnableFluency(bool enable){
        DataRWiter.SetData("dr_设置_流畅模式" , enable) ;
    }
    public void VisiButton(bool visiable){
        DataRWiter.SetData("dr_设置_显示按钮" , visiable) ;
    }
    public void RightJump(bool dir){
        DataRWiter.SetData("dr_设置_操作习惯" , dir) ;
    }

    //切换
    public void ChangeSoundState(){
        // Flips the stored boolean: true becomes false and false becomes true.
        DataRWiter.SetData("dr_设置_音效" , !(bool)DataRWiter.GetData("dr_设置_音效")) ;
    }
    public void ChangeMusicState(){
        DataRWiter.SetData("dr_设置_音乐" , !(bool)DataRWiter.GetData("dr_设置_音乐")) ;
    }

    public void ChangeFluencyState(){
        DataRWiter.SetData("dr_设置_流畅模式" , !(bool)DataRWiter.GetData("dr_设置_流畅模式")) ;
    }

    public void ChangeButtonState(){
        DataRWiter.SetData("dr_设置_显示按钮" , !(bool)DataRWiter.GetData("dr_设置_显示按钮")) ;
    }
    public void ChangeCtrlState(){
        DataRWiter.SetData("dr_设置_操作习惯" , !(bool)DataRWiter.GetData("dr_设置_操作习惯")) ;
    }
    //保存
    public void SaveSettings(){
        DataRWiter.instance.SaveData("dr") ;
    }

    public JSONArray GetContinueRunNeedDiamond()
    {
        // Both cost arrays are indexed by the continue count that ContinueRun receives.
        return (JSONArray)Configer.GetConfig("data_无尽模式_接力钻石消耗.arr") ;
    }

    public JSONArray GetContinueRunNeedRMB()
    {
        return (JSONArray)Configer.GetConfig("data_无尽模式_接力短代消耗.arr") ;
    }

    //count 代表的是连续挽回的次数
    public void ContinueRun(byte count, INetWorkEvent nEvt)
    {
        JSONArray arr = (JSONArray)Configer.GetConfig("data_无尽模式_接力短代消耗.arr") ;
        int money = arr[count].AsInt ;
        // A zero paid cost at this count means the continue is paid in diamonds instead.
        if(money == 0){
            JSONArray dia = (JSONArray)Configer.GetConfig("data_无尽模式_接力钻石消耗.arr") ;
            int diaamount = dia[count].AsInt ;
            int curamount = (int)DataRWiter.GetData("dr_资源_钻石") ;
            // With a cost of 20 and 15 diamonds held, left is -5, so nothing is saved and the fail
            // event fires; with 30 held, 10 is saved and success fires.
            int left = curamount - diaamount ;
            if(left >= 0){
                DataRWiter.SetData("dr_资源_钻石" , left) ;
                DataRWiter.instance.SaveData("dr") ;
                nEvt.OnEvent(Config.Code.ON_DATA_UPDATE_SUCCESS, null) ;
            }else{
                nEvt.OnEvent(Config.Code.ON_DATA_UPDATE_FAIL, null) ;
            }
        }else{
            // A nonzero cost goes through the Sales push and leaves diamonds untouched. Success is
            // reported only when the result is 0 and CheckPush returns non-null for the code.
            Sales.Instance.Push("第二次复活推送", (result,code)=>{
                if(result == 0 && Sales.Instance.CheckPush(code) != null)
                {
                    nEvt.OnEvent(Config.Code.ON_DATA_UPDATE_SUCCESS, null) ;
                }
                else{
                    nEvt.OnEvent(Config.Code.ON_DATA_UPDATE_FAIL, null) ;
                }
            }) ;
        }
    }
    #endregion
}
