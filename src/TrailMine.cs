/*
 * Draws a 2D trail behind the object as a ribbon mesh on a separate "Trail" GameObject. LateUpdate
 * keeps a time-ordered list of points: it drops points older than time and, while emit is on, adds
 * one when the object has moved more than minVertexDistance. It then rebuilds the mesh with a
 * temporary point at the current position, so the head follows the object smoothly. Width, UV and
 * colour run from endWidth and endColor at the oldest point towards startWidth and startColor at
 * the newest. Update shifts every stored point by speed, so the trail can drift.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 移动物体拖尾
/// </summary>
public class TrailMine : MonoBehaviour
{

    public float startWidth = 50f;
    public float endWidth;
    public float time = 5f;
    public float minVertexDistance = 50f;
    public bool emit;
    public Color startColor = Color.white;
    public Color endColor = Color.white;
    public Material material;
    public Vector2 speed;
    public string sortLayer;
    public int sortOrder;

    private GameObject trail;
    private Mesh mesh;
    private Material trailMaterial;
    private Transform myTransform;
    private GameObject myGameObject;

    List<PositionInfo> positions;
    /// <summary>
    /// Sum of the distances between consecutive stored points. It is updated as points are added
    /// and expire, and it never includes the temporary head point.
    /// </summary>
    private float allLength;

    void Awake()
    {
        //获得自身组件
        myTransform = transform;
        myGameObject = this.gameObject;
    }

    void Start()
    {
        positions = new List<PositionInfo>();

        //创建挂载mesh的GameObject
        trail = new GameObject("Trail");
        // The trail object sits at the origin with an identity transform, so vertices written in
        // world coordinates appear where they were sampled.
        trail.transform.position = Vector3.zero;
        trail.transform.rotation = Quaternion.identity;
        trail.transform.localScale = Vector3.one;
        trail.layer = myGameObject.layer;
        //为GameObject添加组件并为相关的属性赋值
        MeshFilter meshFilter = trail.AddComponent(typeof(MeshFilter)) as MeshFilter;
        mesh = meshFilter.mesh;
        MeshRenderer renderer = trail.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        renderer.castShadows = false;
        renderer.receiveShadows = false;
		renderer.sortingLayerName = sortLayer;
		renderer.sortingOrder = sortOrder;
        // The material is copied so that this trail's renderer does not share the asset instance.
        trailMaterial = new Material(material);
        trail.renderer.material = trailMaterial;
    }

    void OnDestroy()
    {
        Destroy(trail.gameObject);
        trail = null;
        mesh = null;
        trailMaterial = null;
        myTransform = null;
        myGameObject = null;
    }

    void Update()
    {
        // Every stored point moves by the same step; for example, speed (-100,0) at 0.02 s moves
        // each point 2 units left. Segment lengths, and so allLength, are unchanged.
        if (emit && !speed.Equals(Vector2.zero))
        {
            Vector2 deltaPos = speed * Time.deltaTime;
            for (int i = positions.Count - 1; i >= 0; i--)
            {
                positions[i].position += deltaPos;
            }
        }
    }

    void LateUpdate()
    {
        //删除时间超过timeout的起始点
        while (positions.Count > 0)
        {
            // Points are appended in time order, so only the front can expire. Removing the front
            // subtracts its segment to the next point, and when the last point goes the mesh is
            // cleared and emitting stops.
            if (Time.time - positions[0].time >= time)
            {
                if (positions.Count > 1)
                    allLength -= (positions[1].position - positions[0].position).magnitude;
                positions.RemoveAt(0);
                if (positions.Count == 0)
                {
                    mesh.Clear();
                    emit = false;
                }
            }
            else
            {
                break; //由于是队列，时间越前的越靠前，后面的不用遍历了
            }
        }

        // Squared distances are compared; for example, minVertexDistance 50 requires a move of
        // more than 50 units (squared distance over 2500).
        if (emit)
        {
            //当距离大于设定值时，添加一个控制点
            if (positions.Count == 0 || ((Vector2)myTransform.position - positions[positions.Count - 1].position).sqrMagnitude > minVertexDistance * minVertexDistance)
            {
                if (positions.Count > 0)
                    allLength += ((Vector2)myTransform.position - positions[positions.Count - 1].position).magnitude;

                PositionInfo newPosition = new PositionInfo();
                newPosition.position = myTransform.position;
                newPosition.time = Time.time;
                positions.Add(newPosition);
            }
        }

        if (positions.Count > 0)//现在有一个点是多余的，去掉后面再加一个点，这样设计是为了保证首部不动，只有尾部动
        {
            // A temporary head point is added unless the object sits exactly on the last stored
            // point, and it is removed again after the mesh is built.
            bool addNewPosition = !(((Vector2)myTransform.position - positions[positions.Count - 1].position).sqrMagnitude == 0);
            if (addNewPosition)
            {
                PositionInfo newPosition = new PositionInfo();
                newPosition.position = myTransform.position;
                newPosition.time = Time.time;
                positions.Add(newPosition);
            }

            int size = positions.Count;
            Vector3[] vertices = new Vector3[size * 2];
            Vector2[] uvs = new Vector2[size * 2];
            Color[] colors = new Color[size * 2];

            // Each segment between neighbouring points is a quad made of two triangles, six
            // indices; a single point gives no triangles.
            int[] triangles = new int[(size - 1) * 2 * 3];

            float currentLength = 0;//走过的累计距离

            for (int i = 0; i < size; i++)
            {
                Vector2 point = positions[i].position;
                Vector2 normal = Vector2.right;

                // Points 0 and 1 keep the direction (1,0) and add no length. From index 2 on, the
                // direction is the normalised step from the previous point.
                if (i > 1)//需要两个点才有切线
                {
                    Vector2 delta = point - positions[i - 1].position;
                    normal = delta.normalized;
                    currentLength += delta.magnitude;
                }
                // For a unit direction this equals |x|, so normal1 = (-y*sign(x), |x|) is a
                // perpendicular with a non-negative y, and normal2 is its opposite. For example,
                // direction (0.6,0.8) gives (-0.8,0.6) and (0.8,-0.6).
                float hypotenuse = Mathf.Sqrt(normal.x * normal.x / (-normal.y * -normal.y + normal.x * normal.x));


				Vector2 normal1 = new Vector2(-normal.y * Mathf.Sign(normal.x), hypotenuse);
				Vector2 normal2 = new Vector2(normal.y * Mathf.Sign(normal.x), -hypotenuse);
                float currentRatio = allLength > 0 ? currentLength / allLength : 1;
                // Half-width on each side of the point; for example, startWidth 50, endWidth 0 and
                // ratio 0.5 give 12.5 per side.
                float currentWidth = ((startWidth - endWidth) * currentRatio + endWidth) * 0.5f;

                // The two vertices are swapped when moving left, so vertex 2i always lies on the
                // same side relative to the direction of travel and the triangle winding stays
                // consistent.
                if(normal.x < 0){
					vertices[i * 2] = point + normal1 * currentWidth;
					vertices[i * 2 + 1] = point + normal2 * currentWidth;
				}else{
					vertices[i * 2] = point + normal2 * currentWidth;
					vertices[i * 2 + 1] = point + normal1 * currentWidth;
				}

                // u runs along the trail with the length ratio; v is 0 on one edge and 1 on the
                // other.
                uvs[i * 2] = new Vector2(currentRatio, 0);
                uvs[i * 2 + 1] = new Vector2(currentRatio, 1);

                //渐变颜色
                Color c = (startColor - endColor) * currentRatio + endColor;
                colors[i * 2] = c;
                colors[i * 2 + 1] = c;
                if (i > 0)//从第二个点开始
                {
                    int offset = (i - 1) * 2 * 3;
                    int index = i * 2;
                    // Quad i uses triangles (2i-2, 2i-1, 2i) and (2i, 2i-1, 2i+1); for example,
                    // i=1 gives 0,1,2 and 2,1,3.
                    triangles[offset + 0] = index - 2;
                    triangles[offset + 1] = index - 1;
                    triangles[offset + 2] = index + 0;
                    triangles[offset + 3] = index + 0;
                    triangles[offset + 4] = index - 1;
                    triangles[offset + 5] = index + 1;
                }
            }

            if (addNewPosition)
            {
                positions.RemoveAt(positions.Count - 1);
            }
            // The mesh is cleared before assigning because the vertex count changes every frame,
            // and the new triangles must never refer to vertices from the old arrays.
            mesh.Clear();
            mesh.vertices = vertices;
            mesh.uv = uvs;
            mesh.colors = colors;
            mesh.triangles = triangles;
        }
    }

    private class PositionInfo
    {
        public Vector2 position;//本来是3维的，这样的话，深度渲染会有问题，所以改为2维的
        public float time;

        public PositionInfo() { }
    }
}
