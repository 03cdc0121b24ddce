/*
 * Animates a LineRenderer laser: its width pulses between lineWidth and lineWidth plus
 * lineChangedWidth, shaped by lineWidthCurve, and its textures scroll to make a ripple. lineTime
 * ping-pongs between 0 and 1. A random starting phase and texture offset keep several lasers from
 * pulsing in step.
 */
using UnityEngine;

/// <summary>
/// 激光
/// </summary>
public class Eff_Laser : MonoBehaviour {

    /// <summary>
    /// 初始线宽
    /// </summary>
    public float lineWidth = 50;
    /// <summary>
    /// 最大变化线宽
    /// </summary>
    public float lineChangedWidth = 50;
    /// <summary>
    /// 变化周期
    /// </summary>
    public float lineWidthChangeTime = 1f;
    public AnimationCurve lineWidthCurve = AnimationCurve.Linear(0,0,1,1);
    /// <summary>
    /// 波纹变化速度
    /// </summary>
    public float uvSpeed = 1;
    /// <summary>
    /// 波纹排序层级名
    /// </summary>
    public string sortLayer;
    /// <summary>
    /// 波纹排序次序
    /// </summary>
    public int sortOrder;
    /// <summary>
    /// 材质引用
    /// </summary>
    private Material material;
    /// <summary>
    /// 贴图偏移量x
    /// </summary>
    private float mainTexOX;

    /// <summary>
    /// 线组件
    /// </summary>
    LineRenderer lineRenderer;
    /// <summary>
    /// 线宽变化时间
    /// </summary>
    float lineTime;
    /// <summary>
    /// 线是否在增大
    /// </summary>
    bool lineChangBig;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetWidth(lineWidth,lineWidth);
        lineTime = UnityEngine.Random.Range(0f,0.5f);
        lineChangBig = true;
        lineRenderer.sortingLayerName = sortLayer;
        lineRenderer.sortingOrder = sortOrder;
        // Reading renderer.material gives this object its own material instance, so the offsets
        // set in Update affect only this laser.
        material = renderer.material;
        mainTexOX = UnityEngine.Random.Range(0f,1f);
    }
	
    void Update()
    {
        //線寬度变化
        if(lineChangBig)
        {
            // Each half of the cycle takes half of lineWidthChangeTime: with 1 s, lineTime rises
            // from 0 to 1 in 0.5 s and falls back in 0.5 s.
            lineTime += Time.deltaTime/(lineWidthChangeTime*0.5f);
            if(lineTime >=1)
            {
                lineTime = 1;
                lineChangBig = false;
            }
        }
        else
        {
            lineTime -= Time.deltaTime/(lineWidthChangeTime*0.5f);
            if(lineTime <= 0)
            {
                lineTime = 0;
                lineChangBig = true;
            }
        }
        // E.g. with the defaults and a linear curve at lineTime 0.5, the width is 50 + 0.5 * 50 =
        // 75.
        var lWidth = lineWidth + lineWidthCurve.Evaluate(lineTime) * lineChangedWidth;
        lineRenderer.SetWidth(lWidth,lWidth);
        //波紋变化
        mainTexOX = (mainTexOX + uvSpeed * Time.deltaTime) % 1;
        material.SetTextureOffset("_MainTex",new Vector2(1 - mainTexOX,0));
        material.SetTextureOffset("_NoiseTex",new Vector2(mainTexOX,0));
    }
}
