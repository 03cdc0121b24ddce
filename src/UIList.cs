/*
 * Shows a long list with a fixed pool of rows. Init sizes the cells from the row prefab's collider
 * and allocates the pool, InitData builds one row every 0.08 s, and Update recycles rows while
 * scrolling. To recycle, it snaps the content back one cell, moves the clip range the opposite way
 * and rebinds each row through ResetItem. total and list_showline_max are never assigned here;
 * subclasses set them and fill the rows in ResetItem.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(UIScrollView))]
public class UIList : MonoBehaviour {
    public string item_path;
    public UIGrid.Arrangement arrangement;
    public UIPanel parent_panle;
    public UIPanel panle;

    private GameObject item;
    private UIListitem[] items;
    private int count;
    /// <summary>
    /// Set once in Init and never updated, which works because every shift snaps the content back
    /// by one cell.
    /// </summary>
    private float old_position;
    private float cell_gap;
    /// <summary>
    /// Data index shown in the first pool slot, kept between 0 and total - list_showline_max.
    /// </summary>
    private int offset_index;
    private int init_index;
    private int init_length;
    private UIScrollView uisv;

    protected int item_begin_ofx;
    protected int item_begin_ofy;
    protected Transform ltf;
    protected UIGrid grid;
    protected UIPanel panel;
    protected int list_showline_max;
    protected int total;
    protected float move_offset = 0;
    // 移动换活动条格子行距偏移，修正视觉差
    protected float move_unit = 90;

    private void Awake() {
        ltf = transform;
    }

    private void Start() {
        offset_index = 0;
        // Copies whatever cell_gap holds now; Init sets cell_gap from the row collider.
        move_unit = cell_gap;
    }

    private void Update() {
        // 条目刷新
        BeforUpdate();
        bool changeflag = false;
        if (ltf == null) return;
        float now_position = ltf.localPosition.y;
        Vector3 pk = Vector3.up;
        // Vertical example with cell_gap and move_unit 90 and old_position 0: dragging to y 95
        // moves the content to y 5 and sets offset_index to 1.
        bool offsetf1 = now_position - old_position > cell_gap;
        bool offsetf2 = now_position - old_position < 0;
        if (arrangement == UIGrid.Arrangement.Horizontal) {
            now_position = ltf.localPosition.x;
            pk = Vector3.left;
            offsetf1 = now_position - old_position + move_offset < 0;
            offsetf2 = now_position - old_position + move_offset > cell_gap;
        }
        Vector3 old_pos = ltf.localPosition;
        Vector3 new_pos = ltf.localPosition;
        // When total is not above list_showline_max, neither branch can fire, so short lists never
        // recycle.
        if (offset_index < total - list_showline_max && offsetf1) {
            new_pos -= pk * move_unit;
            changeflag = true;
            offset_index++;
        } else if (offset_index > 0 && offsetf2) {
            new_pos += pk * move_unit;
            changeflag = true;
            offset_index--;
        }
        if (changeflag) {
            ltf.localPosition = new_pos;
            Vector3 delta_pos = new_pos - old_pos;
            // Offsetting the clip range by the negative shift keeps the visible window in place,
            // so the snap is not seen.
            Vector4 other_range = panel.clipRange;
            other_range.x -= delta_pos.x;
            other_range.y -= delta_pos.y;
            panel.clipRange = other_range;
            for (int i = 0; i < list_showline_max; i++) {
                this.ResetItem(items[i], i + offset_index);
            }
        }
    }

    /// <summary>
    /// Runs via InvokeRepeating; after init_length rows it cancels itself and resets init_index.
    /// </summary>
    void initPhase() {
        this.OnAddItem();
        init_index++;
        if (init_index >= init_length) {
            init_index = 0;
            CancelInvoke("initPhase");
        }
        RepositionGrid();
    }

    void OnAddItem() {
        GameObject go = (GameObject)Instantiate(item);
        items[init_index] = go.GetComponent<UIListitem>();
        go.GetComponent<UIDragScrollView>().scrollView = GetComponent<UIScrollView>();
        go.name = "item";
        go.transform.parent = gameObject.transform;
        // Assigning transform.parent keeps the world scale, so the local scale is reset to 1 after
        // reparenting.
        go.transform.localScale = new Vector3(1, 1, 1);
        this.ResetItem(items[init_index], init_index + offset_index);
    }

    public virtual void BeforUpdate() {

    }

    public virtual void ResetItem(UIListitem item, int index) {

    }

    public virtual void InitData() {
        if (total > 0) {
            if (total > list_showline_max) init_length = list_showline_max; else init_length = total;
            // 视图微调,修正UI不完美制作问题
            if (panel != null) {
                Transform pt = panel.transform;
                Vector4 pc = panel.clipRange;
                // Content moves by the offsets while the clip center moves back by the same
                // amount; the new position's z is 0.
                pt.localPosition = new Vector3(pt.localPosition.x + item_begin_ofx, pt.localPosition.y + item_begin_ofy);
                panel.clipRange = new Vector4(pc.x - item_begin_ofx, pc.y - item_begin_ofy, pc.z, pc.w);
            }
            InvokeRepeating("initPhase", 0.08f, 0.08f);
        }
    }

    public void Init() {
        // 深度调整
        panle.depth = parent_panle.depth + 1;
        // On the first call grid is still null, so nothing is cleared.
        ClearListView();
        grid = gameObject.GetComponent<UIGrid>();
        if (grid == null) grid = gameObject.AddComponent<UIGrid>();
        panel = gameObject.GetComponent<UIPanel>();
        if (panel == null) panel = gameObject.AddComponent<UIPanel>();
        if (this.uisv == null) this.uisv = gameObject.GetComponent<UIScrollView>();
        this.uisv.ResetPosition();
        item = (GameObject)Resources.Load(item_path);
        Vector3 item_scale = item.GetComponent<BoxCollider>().size;
        grid.cellHeight = item_scale.y;
        grid.cellWidth = item_scale.x;
        grid.arrangement = arrangement;
        offset_index = 0;
        if (arrangement == UIGrid.Arrangement.Vertical) {
            old_position = this.transform.localPosition.y;
            cell_gap = grid.cellHeight;
        } else if (arrangement == UIGrid.Arrangement.Horizontal) {
            old_position = this.transform.localPosition.x;
            cell_gap = grid.cellWidth;
        }
        init_index = 0;
        items = new UIListitem[list_showline_max];
    }

    public void RepositionGrid() {
        grid.repositionNow = true;
    }

    public UIListitem[] GetItemPool() {
        return this.items;
    }

    public void ClearListView() {
        if (grid == null) return;
        Transform t = grid.transform;
        int count = t.childCount;
        for (int i = 0; i < count; i++) {
            // Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
            // valid during the loop.
            Destroy(t.GetChild(i).gameObject);
        }
    }
    
}
