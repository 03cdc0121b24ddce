/*
 * An NGUI widget that draws one frame at a time from a list of custom frames and steps through
 * them as an animation. Frames are built by addFrame and addCurveFrame from tile names, positions
 * and colours through XSpriteSource, and OnFill copies the current frame's vertices and uvs into
 * NGUI's buffers with one tint colour per vertex. LateUpdate advances a fractional frame counter
 * at frameSpeed after an initial delay, and loops or stops according to LoopTimes. SetSpriteDync
 * stores the sprite path used for tile lookups and clears the frame list, so frames are added
 * after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("EVNOLOR/ForNGUI/XNCustomSprite")]
public   class XNCustomSprite:UIWidget
{
    #region spritevar
    //渲染参数
    [SerializeField] [HideInInspector]
    Texture mTexture;
    [HideInInspector]
	[SerializeField] 
    private Rect mRect = new Rect(0f, 0f, 1f, 1f);
	[HideInInspector]
	[SerializeField] 
    Material mMat;
	[SerializeField] [HideInInspector]
	Shader mShader;
	/// <summary>
	/// Cached premultiplied-alpha flag: -1 means not yet computed, 1 premultiplied, 0 not; reset
	/// whenever the material or shader changes.
	/// </summary>
	int mPMA = -1;
	/// <summary>
	/// Index into frames of the frame OnFill draws.
	/// </summary>
	[SerializeField] int sequenceIndex = 0;
	//内部变量
	XSpriteData.DataFormat format = XSpriteData.DataFormat.Rectangles;
	//播放控制
	public float frameSpeed = 24;
	int frameTotal = 0;
	bool isPlaying = false;
	/// <summary>
	/// Fractional playback position in frames; its floor is the frame to show, e.g. frameSpeed 24
	/// over 0.05 s adds 1.2.
	/// </summary>
	float frameDelay = 0;
	#endregion
	public IFrameEvent frameEvent;
	public string currframekeyname;
	public bool cantPlay;
	[SerializeField] public bool playAwake = false;
	[SerializeField] bool _playOnce = true;
	public bool playOnce {
		get
		{
			return _playOnce;
		}
		set
		{
			_playOnce = value;
			// Keeps LoopTimes in step: one pass when playing once, 0 for endless looping.
			LoopTimes = _playOnce ? 1 : 0;
		}
	}
	public float delay = 0f;
	public float curr_delay = 0f;
	public bool useRealTime = false;
	/// <summary>
	/// Number of complete passes before playback stops; 0 loops without end.
	/// </summary>
	public int LoopTimes = 0;
	float lastFrameRealTime = 0;
	float realTimeDelta;
	int playedCount = 0;
	string sprite;
	List<XCustomSpriteFrame> frames;
	public float scale = 1;
    #region NGUIImpletment
    public override Texture mainTexture
    {
        get
        {
            return mTexture;
        }
        set
        {
            // Only a real change detaches the widget from its panel, so its geometry is placed
            // again with the new texture.
            if (mTexture != value)
            {
                mTexture = value;
                RemoveFromPanel();
            }
        }
    }
	public string mat_label = "_ngui";
    public override Material material
    {

        get
        {

            return mMat;
        }
        set
        {

            if (mMat != value)
            {
                MarkAsChanged();
                // Clearing drawCall and mPMA forces a new draw call and a fresh
                // premultiplied-alpha check for the new material.
                drawCall = null;
                mMat = value;
                mPMA = -1;
                MarkAsChanged();
            }
        }
    }

    public override Shader shader
    {
        get
        {
            if (mMat != null)
            {
                return mMat.shader;
            }
            if (mShader == null)
            {
                // Fallback when neither material nor shader is set; found once and cached in
                // mShader.
                mShader = Shader.Find("Unlit/Transparent Colored");
            }
            return mShader;
            
        }
        set
        {
            if (mShader != value)
            {
                mShader = value;
                if (mMat == null)
                {
                    mPMA = -1;
                    MarkAsChanged();
                }
            }
        }
    }
    public bool premultipliedAlpha
    {
        get
        {
            if (mPMA == -1)
            {
                Material mat = material;
                // Premultiplied alpha is detected only by the shader name containing
                // "Premultiplied".
                mPMA = ((mat != null) && (mat.shader != null) && mat.shader.name.Contains("Premultiplied")) ? 1 : 0;

            }
            return (mPMA == 1);

        }
    }
    public Rect uvRect
    {
        get
        {
            return mRect;
        }
        set
        {
            if (mRect != value)
            {
                mRect = value;
                MarkAsChanged();
            }
        }
    }
    public override Vector4 drawingDimensions
    {
        get
        {
            // Pixel offset-based dimensions
            float mOffsetL = 0;
            float mOffsetT = 0;
            float mOffsetR = 0;
            float mOffsetB = 0;
            Texture tex = mainTexture;
            // Uses the texture's size when present, otherwise the widget's own size.
            Rect inner = (tex != null) ? new Rect(0, 0, tex.width, tex.height) : new Rect(0, 0, mWidth, mHeight);
            Vector2 offset = pivotOffset;
            int w = Mathf.RoundToInt(inner.width);
            int h = Mathf.RoundToInt(inner.height);
            // Odd sizes are divided by the next even number, e.g. w = 33 gives x0 = 34 and v.z =
            // 33/34; with width 100 and a centred pivot that yields x from -50 to about 47.06,
            // while w = 32 gives -50 to 50.
            float x0 = (w & 1) == 0 ? w : w + 1;
            float y0 = (h & 1) == 0 ? h : h + 1;
            Vector4 v = new Vector4(mOffsetL / x0, mOffsetT / y0, (w - mOffsetR) / x0, (h - mOffsetB) / y0);
            v.x -= offset.x;
            v.y -= offset.y;
            v.z -= offset.x;
            v.w -= offset.y;
            v.x *= mWidth;
            v.y *= mHeight;
            v.z *= mWidth;
            v.w *= mHeight;
            return v;
        }
    }
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null)
        {
            int w = tex.width;
            // Odd texture sizes are bumped to even, e.g. 33x20 becomes 34x20, matching the even
            // divisor in drawingDimensions.
            if ((w & 1) == 1) ++w;
            int h = tex.height;
            if ((h & 1) == 1) ++h;
            width = w;
            height = h;
        }
        base.MakePixelPerfect();
    }
    public void Release()
    {
        if (frames != null) frames.Clear();
        frames=null;
        // Goes through the property setter so the widget also leaves its panel before the fields
        // are cleared.
        mainTexture = null;
        drawCall = null;
        mTexture = null;
        mMat = null;
       mShader=null;
        mPMA=-1;
        this.frameEvent =null;
        mat_label =null;
    }
    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        // Without frames nothing is drawn.
        if (frames == null  || frames.Count == 0) return;
	
		Color colorF = this.color;
		colorF.a *= finalAlpha;
		// The widget colour, faded by finalAlpha, is the single tint; premultiplied shaders get it
		// with alpha applied to RGB.
		Color32 color = premultipliedAlpha ? NGUITools.ApplyPMA(colorF) : colorF;
		// An index past the last frame, e.g. after removeFrame, falls back to the first frame.
		if (sequenceIndex >= frames.Count) sequenceIndex = 0;
		var _vertices = frames[sequenceIndex].vertices;
		var len = _vertices.Length;
		for(int i=0;i<len;i++){
			verts.Add(_vertices[i]);
		}

		var _uvs = frames[sequenceIndex].uvs;
		var lenuv = _uvs.Length;
		for(int i=0;i<lenuv;i++){
			uvs.Add(_uvs[i]);
		}  
		// One colour per vertex, so the count follows the vertex array rather than the uv array.
		var lenc = len;
		for(int i=0;i<lenc;i++){

			cols.Add(color);
		}


    }
    #endregion
   
    void OnDestroy()
    {
        Release();
    }
    #region MonoBehaviour
    protected override void   Awake (){

		base.Awake ();
		
      
		isPlaying = playAwake;
		curr_delay = delay;
		lastFrameRealTime = Time.realtimeSinceStartup;
		// The frame list is created here; the add, remove and clear methods rely on it existing.
		frames = new List<XCustomSpriteFrame>();

	}

	protected override  void  OnStart (){

		base.OnStart ();
	
		scale = 1;
		// LoopTimes is reset from _playOnce at start, replacing any value set before.
		LoopTimes = _playOnce?1:0;

	}

	void LateUpdate ()
	{
		// With one frame or none there is nothing to animate.
		if (frames == null  || frames.Count <=1) return;

		float realTimeNow = Time.realtimeSinceStartup;
		realTimeDelta = realTimeNow - lastFrameRealTime;
		lastFrameRealTime = realTimeNow;
		// The start delay always counts down in real time, whatever useRealTime says.
		if (curr_delay > 0)curr_delay-=realTimeDelta;
		if (curr_delay > 0) return;
		else if (curr_delay < 0) curr_delay = 0;
		
		if (isPlaying==true)
		{
			float deltaTime = useRealTime ? realTimeDelta : Time.deltaTime;
			frameDelay += deltaTime * frameSpeed;
			
			// Acts only when the counter crosses into a later frame. Example: frameTotal 4,
			// sequenceIndex 3, frameDelay reaches 4.3: it wraps to 0.3; with LoopTimes 1
			// playedCount becomes 1 and playback stops on frame 3 and the event fires, otherwise
			// sequenceIndex becomes 0.
			if (Mathf.FloorToInt(frameDelay) > sequenceIndex)
			{
				if (frameDelay >= frameTotal)
				{
					if (LoopTimes == 0)
					{
						frameDelay = frameDelay % frameTotal;
					}
					else
					{
						frameDelay = frameDelay % frameTotal;
						playedCount++;
						
						if (playedCount == LoopTimes)
						{
							isPlaying = false;//如果这帧停止，挪下一帧检查
						}
					}
				}
				if(isPlaying){
					// mChanged makes NGUI call OnFill again with the new frame.
					sequenceIndex = (int)frameDelay % frameTotal;
					mChanged=true;
				}
				else if(frameEvent != null) {
					// Fires once, on the update that ends the final pass.
					frameEvent.OnTrigger(gameObject);
					
				}
			}
		}

		
	}

	#endregion

    #region SpriteSys

	public void SetSpriteDync(string path,string label,string shader)
	{
		this.sprite = path;

		// The callback applies the material when loading completes; the frame list is emptied
		// straight after the load is started.
		XSpriteSource.Instance.LoadSpriteFromStreamingAssets(this, path, format, (o) => {
			refreshSpriteData(path,label);
        }, shader, 1, label);
        frames.Clear();
        this.frameTotal = 0;
	}

	void refreshSpriteData(string path, string label)
	{
		string shortpath = path;
		string shortpath1 = string.Empty;
		
		this.mat_label = label;
		
		int index = path.LastIndexOf("/");
		// The material key is the part after the last '/', e.g. "ui/fx/spark" gives "spark".
		shortpath1 = index >= 0 ? path.Substring(index+1) : path;

		this.material = XSpriteSource.GetSingleton().GetMaterial(shortpath1, label);
		// The texture comes from the material, so a material without a main texture leaves none.
		this.mainTexture = material.mainTexture;
		
	}

	List<int> getTileid(string tiles){
		List<int> tileid = new List<int>();
		
		// A comma after the first character splits the string into several tile names, e.g. "a,b"
		// gives two ids; otherwise the whole string is one name, each resolved against the stored
		// sprite path.
		if(tiles.IndexOf(',')>0){
			string[] tiles1 = tiles.Split(',');
			for(int i= 0 ;i <tiles1.Length;i++)
				tileid.Add(XSpriteTool.Instance.getTileIndex(this.sprite,tiles1[i]));
		}
		else{
			tileid.Add(XSpriteTool.Instance.getTileIndex(this.sprite,tiles));
		}
		return tileid;
				
	}

	public void addFrameByConfig(string framekey,string source_path,string customtiles = null){
		// Frame construction is handed to XSpriteTool, which receives this widget.
		XSpriteTool.Instance.addCustomFrameByConfig(framekey,this,source_path,true,customtiles);

	}

	public void addFrame(string framekey,string tiles,List<Vector3> position,List<Color> color)
	{	frames.Add(XSpriteSource.Instance.CustomFrameData(framekey,sprite,getTileid(tiles),position,color,XSpriteData.DataFormat.Rectangles,mat_label,0,null));
		frameTotal = frames.Count;	
	}

	public void addCurveFrame(string framekey,string tiles,XPoint[] beziers,Color color,int length = 25,int startwidth = 25,int endwidth=25){
		currframekeyname = framekey;
		// The single colour is wrapped in a list; only this overload records currframekeyname.
		addCurveFrame(framekey,tiles,beziers,new List<Color>{color},length,startwidth,endwidth);
	}
		
	public void addCurveFrame(string framekey,string tiles,XPoint[] beziers,List<Color> color,int length = 25,int startwidth = 25,int endwidth=25){
		// Length, start width and end width travel with the frame as its extra parameters.
		int[] custometers = new int[]{length,startwidth,endwidth};
		var position = new List<Vector3>();
		for(int i=0;i<length;i++){
			// Samples length points at i/length, so the curve end at 1 is not included, e.g.
			// length 4 gives 0, 0.25, 0.5 and 0.75.
			var percent = (float)i/length;
			var p = PathRender.GetBezierPosition(beziers,percent);
			position.Add(new Vector3(p.x,p.y));
		}

		// Built with mode 1 and the curve parameters.
		frames.Add(XSpriteSource.Instance.CustomFrameData(framekey,sprite,getTileid(tiles),position,color,XSpriteData.DataFormat.Rectangles,mat_label,1,custometers));
		frameTotal = frames.Count;	
	}

	public void removeFrame(int index)
	{
		frames.RemoveAt(index);
		// Keeps frameTotal equal to the list size after removal.
		frameTotal = frames.Count;
	}

	public void clearFrame(){

		frames.Clear();
		frameTotal = 0;
	}


	public void Play()
	{
		// When cantPlay is set the call changes nothing; otherwise playback restarts at the first
		// frame with a fresh loop count and delay.
		if (cantPlay) return;
		isPlaying = true;
        sequenceIndex = 0;
		frameDelay = 0;
		playedCount = 0;
		curr_delay = delay;
        mChanged = true;
	}

    #endregion
}
