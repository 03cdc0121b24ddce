/*
 * Pulls nearby items toward a magnet point while at least one magnet source is registered.
 * AddMagnet and RemoveMagnet keep a table of keys and strengths: the first entry starts a scanning
 * coroutine, and removing the last entry stops it. On each pass the coroutine sums all strengths
 * into one radius and starts magnetic tracing on every eligible on-scene item inside that radius.
 * It then waits 1/fps seconds before the next pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagnetObject : MonoBehaviour
{
    public Effect_ItemFlyTrail trailEffect = null;

    public float effectWidth = 0.6f;
    public float inflectionPointRadius = 100;
    public float usedTime = 0.5f; // 吸力生效后，靠近磁铁到被吸取所花的时间
    public float delayRange = 0.3f; // 执行吸取动作时最大延迟时间

    public float fps = 10;

    /// <summary>
    /// Maps each source key to its strength. Dictionary.Add throws on a duplicate key, so each
    /// source needs its own key.
    /// </summary>
    private Dictionary<int, float> magnetTable = null;

    [HideInInspector]
    public Vector2 centerPoint = Vector2.zero; // 磁铁中心点

    private Transform myTransform = null;

    private IEnumerator ienumFind = null;
    private bool actived = false;
    public bool IsActiving { get { return actived; } }

    void Awake()
    {
        myTransform = transform;
        magnetTable = new Dictionary<int, float>();
        actived = false;
    }

    IEnumerator Coro_FindItem()
    {
        while (true)
        {
            List<ItemBase> items = MGameMain.GetInstance().gameFlow.GetOnSceneItemList();

            Vector2 magnetPoint = GetMagnetPoint();
            float nowMagnet = GetNowMagnet();
            // Compares squared distances so no square root is needed. Strengths 100 and 50 give a
            // radius of 150, so items within 22500 squared units qualify.
            float sqrMagnet = nowMagnet * nowMagnet;

            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i] != null)
                {
                    // Only items in the Node or FlyShake state that are not marked noMagnetic are
                    // pulled. The state is checked again on every pass.
                    if (items[i].nowAffectedType == ItemBase.AffectedType.Node || items[i].nowAffectedType == ItemBase.AffectedType.FlyShake)
                    {
                        if (!items[i].noMagnetic)
                        {
                            if ((items[i].GetPosition() - magnetPoint).sqrMagnitude <= sqrMagnet)
                            {
                                items[i].StartMagneticTracing(this, usedTime);
                            }
                        }
                    }
                }
            }

            // WaitForSeconds uses scaled time, so with fps 10 the scan repeats every 0.1 s of game
            // time and halts while time is frozen.
            yield return new WaitForSeconds(1.0f / fps);
        }
    }

    public void AddMagnet(int key, float magnet)
    {
        magnetTable.Add(key, magnet);
        if (magnetTable.Values.Count == 1)
        {
            actived = true;
            ienumFind = Coro_FindItem();
            StartCoroutine(ienumFind);
        }
    }

    public void RemoveMagnet(int key)
    {
        magnetTable.Remove(key);
        if (magnetTable.Values.Count == 0)
        {
            actived = false;
            StopCoroutine(ienumFind);
            ienumFind = null;
        }
    }

    // 获取总磁铁吸力
    private float GetNowMagnet()
    {
        float all = 0;
        Dictionary<int, float>.Enumerator em = magnetTable.GetEnumerator();
        while (em.MoveNext())
        {
            all += em.Current.Value;
        }
        return all;
    }

    public Vector2 GetMagnetPoint()
    {
        Vector3 localScale = myTransform.localScale;
        // Scales centerPoint by the transform's scale and adds it to the local position. For
        // example, position (100,0), scale 2 and centerPoint (10,20) give (120,40).
        Vector2 center = myTransform.localPosition + new Vector3(this.centerPoint.x * localScale.x, this.centerPoint.y * localScale.y, 0);
        return center;
    }
}
