/*
 * Bobs its object vertically in real time: timer wraps every arrowT seconds, and y is set to minus
 * curve(timer) times arrowA.
 */
using UnityEngine;
public class PguiTutorialsArrow : MonoBehaviour
{
    /// <summary>
    /// The default curve is flat at 0, so nothing moves until a curve is set in the inspector.
    /// </summary>
    public AnimationCurve curve = AnimationCurve.Linear(0.0f, 0f, 1f, 0f);
    public float arrowT = 1f;
    public float arrowA = 20f;

    private float saveTime;
    private float timer;

    private Transform myTransform;

    private void Awake()
    {
        myTransform = transform;
    }

    private void Start()
    {
        saveTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        float deltaTime = Time.realtimeSinceStartup - saveTime;
        saveTime = Time.realtimeSinceStartup;

        // Wraps by subtracting one period, e.g. arrowT 1 with timer 0.9 plus 0.2 gives 0.1.
        timer = timer + deltaTime >= arrowT ? timer + deltaTime - arrowT : timer + deltaTime;

        myTransform.localPosition = new Vector2(0, -curve.Evaluate(timer) * arrowA);
    }
}
