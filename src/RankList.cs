/*
 * Ranking list. RankList sizes itself from SourcesManager's rank list length and lets the UIList
 * base create the rows. Each RankItem points its rank, name, level, score, crown and character
 * widgets at its row index and refreshes them.
 */
using UnityEngine;


public class RankInfo {
    public int week_top_score;
}

public class RankItem : UIListitem
{
    public AutoSetLable pRank;

    public AutoSetLable pName;

    public AutoSetLable pLevel;

    public AutoSetLable pScore;

    public AutoSetXNSpriteOnIcon pCrown;

    public AutoSetXNSpriteOnIcon pChar;

    public XNSprite bg;

    [HideInInspector]
    public int bg_index;
    [HideInInspector]
    public string uid;

    void Start() {
        bg_index = 54;
    }

    /// <summary>
    /// Forces the background to bg_index every frame, so a bg_index set after Start takes over from
    /// the 54 set there.
    /// </summary>
    void Update()
    {
        if (bg.Action != bg_index)
        {
            bg.Action = bg_index;
        }
    }

    public void ResetData(int id)
    {
        pRank.arg = id;
        pName.arg = id;
        pLevel.arg = id;
        pScore.arg = id;
        pCrown.arg = id;
        pChar.arg = id;

        pRank.Refresh();
        pName.Refresh();
        pLevel.Refresh();
        pScore.Refresh();
        pCrown.Refresh();
        pChar.Refresh();
    }
}

public class RankList : UIList
{
    void Start()
    {
        list_showline_max = 8;
    }

    public void InitData()
    {
        base.InitData();
    }

    public override void ResetItem(UIListitem item, int index)
    {
        (item as RankItem).ResetData(index);
    }

    public void Refresh()
    {
        // An empty rank list keeps the previous rows, since Init and InitData run only when there
        // is at least one entry.
        total = SourcesManager.Instance.GetRankListLen();
        if (total > 0)
        {
            Init();
            InitData();
        }
    }

}
