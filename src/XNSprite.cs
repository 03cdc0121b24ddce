/*
 * An NGUI widget that draws frames from sprite data held by XSpriteSource, organised as actions,
 * each an array of frame ids. actionIndex and sequenceIndex pick a position in the current action,
 * frameIndex is the frame id there, and OnFill copies that frame's vertices, uvs and colours into
 * NGUI's buffers. Sprite data arrives through LoadData in Awake or through the SetSprite methods,
 * which call refreshSpriteData to fetch actions, material and texture. LateUpdate advances the
 * frame counter, holds the last frame after LoopTimes passes, then fires frameEvent and selects
 * the next action named by the sprite data.
 */
using UnityEngine;
using System;


[AddComponentMenu("EVNOLOR/ForNGUI/XNSprite")]
[ExecuteInEditMode]
public   class XNSprite:UIWidget
{
	#region spritevar
	[SerializeField] [HideInInspector]
	Texture mTexture;
	[SerializeField] [HideInInspector]
    private Rect mRect = new Rect(0f, 0f, 1f, 1f);
	[SerializeField] [HideInInspector]
	Material mMat;
	  [SerializeField] [HideInInspector]
	Shader mShader;
	
	int mPMA = -1;
	
	/// <summary>
	/// Current action and position within it, serialized so they survive in the editor.
	/// </summary>
	[SerializeField] int actionIndex = 0;
	[SerializeField] int sequenceIndex = 0;

	//渲染参数
	XSpriteData xspd;
	/// <summary>
	/// actions[a][s] is the frame id shown at position s of action a.
	/// </summary>
	int[][] actions;
	/// <summary>
	/// Frame id at the current position; hit and slot tables are indexed by it.
	/// </summary>
	int frameIndex;
   
	//内部变量
	XSpriteData.DataFormat format = XSpriteData.DataFormat.Rectangles;
	int frameTotal = 0;
	bool isPlaying = false;
	float frameDelay = 0;
	/// <summary>
	/// Frames advanced per second of elapsed time.
	/// </summary>
	public float frameSpeed = 40;
	XSpriteSource xsps;
	#endregion
	public IFrameEvent frameEvent;
	public TextAsset spriteFile;

	[HideInInspector]
	public string spriteFilePath;

	public string mat_label = "_ngui";

	/// <summary>
	/// Last requested action, stored even before sprite data exists; the asynchronous SetSprite
	/// callbacks apply it.
	/// </summary>
	int TargetAction = 0;
	public bool cantPlay;
	[SerializeField] public bool playAwake = false;
	[SerializeField] bool _playOnce = true;
	public float scale = 1;
	public int targetAction{
		set{
			TargetAction = value;

		}
		get{
			return TargetAction;
		}
	}

	public bool playOnce {
		get
		{
			return _playOnce;
		}
		set
		{
			_playOnce = value;
			LoopTimes = _playOnce ? 1 : 0;
		}
	}
	public float delay = 0f;
	public float curr_delay = 0f;
	public bool useRealTime = false;
	public int LoopTimes = 0;
	float lastFrameRealTime = 0;
	float realTimeDelta;
	int playedCount = 0;

    #region nguiimpletment
	/// <summary>
	/// Id of the loaded sprite in XSpriteSource; -1 means none yet.
	/// </summary>
	int sprite_id=-1;
	
    public override Texture mainTexture
    {
        get
        {
            return mTexture;
        }
        set
        {
            if (mTexture != value)
            {
                mTexture = value;
                RemoveFromPanel();
            }
        }
    }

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
            Rect inner = (tex != null) ? new Rect(0, 0, tex.width, tex.height) : new Rect(0, 0, mWidth, mHeight);
            Vector2 offset = pivotOffset;
            int w = Mathf.RoundToInt(inner.width);
            int h = Mathf.RoundToInt(inner.height);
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
        mainTexture = null;
        drawCall = null;
        mTexture = null;
        mMat = null;
        mShader=null;
        mPMA=-1;
		xspd=null;
		actions=null;
		frameEvent = null;
		spriteFile =null;
		mat_label =null;
		spriteFilePath =null;
    }
    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        if ( actions == null) return;

		// The frame id is recomputed from the position before drawing.
		frameIndex = actions[actionIndex][sequenceIndex];

    
        Color colorF = this.color;
        colorF.a *= finalAlpha;
        Color32 color = premultipliedAlpha ? NGUITools.ApplyPMA(colorF) : colorF;
		// Vertices are looked up by action and position, while uvs and colours use the frame id.
		Vector3[] _vertices = xspd.GetFrameVertices(actionIndex,sequenceIndex);
		int len = _vertices.Length;
		for(int i=0;i<len;i++){
			verts.Add(_vertices[i]);
		}

		Vector2[] _uvs = xspd.GetFrameUVs(frameIndex);
		var lenuv = _uvs.Length;
		for(int i=0;i<lenuv;i++){
			uvs.Add(_uvs[i]);
		}  
		Color[] _colors = xspd.GetFrameColors(frameIndex);
		var lenc = _colors.Length;
		// With per-vertex colours each is multiplied by the tint; otherwise the tint is repeated
		// once per colour entry.
		if(xspd.IsWithColor())
		for(int i=0;i<lenc;i++){
			var origincolor = _colors[i];
			cols.Add((Color32)(origincolor*color));
		}
		else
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
		targetAction = 0;
		// Loads the sprite named by spriteFile, or the id set earlier by SetSpriteBeforStart.
		LoadData ();

	}

	protected override  void  OnStart (){

		base.OnStart ();

		scale = 1;
		LoopTimes = _playOnce?1:0;

	}

	void LateUpdate ()
	{
		// Nothing advances until actions are loaded.
		if (actions == null) return;
		
		float realTimeNow = Time.realtimeSinceStartup;
		realTimeDelta = realTimeNow - lastFrameRealTime;
		lastFrameRealTime = realTimeNow;
		// The start delay counts down in real time, whatever useRealTime says.
		if (curr_delay > 0)curr_delay-=realTimeDelta;
		if (curr_delay > 0) return;
		else if (curr_delay < 0) curr_delay = 0;
		
		if (isPlaying==true)
		{
			float deltaTime = useRealTime ? realTimeDelta : Time.deltaTime;
			frameDelay += deltaTime * frameSpeed;
			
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
							//停靠在哪一帧
                            sequenceIndex = frameTotal - 1;
							frameIndex = actions[actionIndex][sequenceIndex];
                            mChanged = true;
							isPlaying = false;
						}
					}
				}
				if(isPlaying){
					// No modulo is needed because frameDelay was already wrapped. Example:
					// frameTotal 5, frameDelay 4.6 plus 0.8 gives 5.4, wrapped to 0.4, so with
					// LoopTimes 0 position 0 is shown.
					sequenceIndex = (int)frameDelay;
					frameIndex = actions[actionIndex][sequenceIndex];
                    mChanged = true;
				}
				else {
					//如果有下一个action
					int actionid = xspd.NextActionID(actionIndex);
					if(frameEvent != null) {
						frameEvent.OnTrigger(gameObject);

					}
					if(actionid >=0)Action = actionid;
				}
			}
		}

		
	}

	#endregion

    #region SpriteSys
	public float GetSpriteFrameEdge(int dir){
		// Returns 0 when no sprite data is loaded.
		if(xspd == null) return 0;
		return xspd.getFrameEdge(frameIndex,dir);
	}
	public float GetSpriteFrameEdge(int action,int frame,int dir){
		if(xspd == null) return 0;
		// Translates the action and position into a frame id before the lookup.
		var frameid = actions[action][frame];
		return xspd.getFrameEdge(frameid,dir);
	}
	public void SetSpriteAndPlay(string path ,string action,string label,string shader){

		XSpriteSource.Instance.LoadSpriteFromStreamingAssets(this, path, format, (o) => {
				
			// Loading is asynchronous; the callback refreshes with the last requested action and
			// then starts the named action.
			refreshSpriteData(o,targetAction,path,label);
			Play(action);
		}, shader ,1,label);
	}

	public void SetSpriteAndStop(string path ,string action,int frame,string label,string shader){

		XSpriteSource.Instance.LoadSpriteFromStreamingAssets(this, path, format, (o) => {
				
			refreshSpriteData(o,targetAction,path,label);
			SetAction(action);
			// Selects the named action and rests on the given position without playing.
			Stop(frame);
		}, shader,1,label);
	}

	public void SetSpriteDync(string path,string label,string shader)
	{
		XSpriteSource.Instance.LoadSpriteFromStreamingAssets(this, path, format, (o) => {
				
			refreshSpriteData(o,targetAction,path,label);
           
        }, shader, 1, label);
	}

	public void SetSprite(string path,float scale,string label)
	{
		// Synchronous load; needs xsps, which LoadData in Awake or an earlier refresh sets.
		refreshSpriteData(xsps.LoadSprite(path,format,label,scale),actionIndex,path,label);
	}
	public  void SetAction(string name ){
		
		// The name is resolved against the sprite path stored by refreshSpriteData.
		Action = XSpriteTool.Instance.getActionIndex(this.spriteFilePath,name);

	}

	public void SetShader(string shader){
		this.material = xsps.GetMaterialByShader(spriteFilePath,shader);
	}

	/// <summary>
	/// Stops early when the id is negative or the data is missing; otherwise resets the counter,
	/// keeps the position if it fits the action, and takes the material keyed by the file name
	/// after the last '/'.
	/// </summary>
	void refreshSpriteData(int sprite_id,int action,string path,string label)
	{
		xsps = XSpriteSource.GetSingleton();
		if(sprite_id < 0)return;
		xspd = xsps.GetSpriteData(sprite_id,format);
		if(xspd ==null) return;
		actions = xspd.getActions();
		frameDelay = 0;
        actionIndex = action;
        frameTotal = actions[action].Length;
        if (sequenceIndex >= frameTotal)
        {
            sequenceIndex = 0;
        }
        frameIndex = actions[action][sequenceIndex];

        string shortpath = path;
        string shortpath1 = string.Empty;
        int index = path.LastIndexOf("/");
        shortpath1 = index >= 0 ? path.Substring(index+1) : path;

        material = xsps.GetMaterial(shortpath1, label);
		// Reloading the same sprite id only replaces the material; texture, path and id stay as
		// they were.
		if(this.sprite_id == sprite_id) return;
        // The texture is taken only from materials that have a main texture slot.
        if (material.HasProperty("_MainTex"))
        {
            mainTexture = material.mainTexture;
        }
		this.spriteFilePath = path;

		this.sprite_id = sprite_id;
	}
	public void SetSpriteBeforStart(int sprite){
		// Takes effect only before any sprite is loaded, letting LoadData skip loading from
		// spriteFile.
		if(sprite_id != -1) return;
		this.sprite_id = sprite;
	}

	public void LoadData()
	{
		xsps = XSpriteSource.GetSingleton();
		bool loadAtRuntime = true;
		
		if (loadAtRuntime && sprite_id < 0)
		{
			sprite_id = xsps.LoadSprite(spriteFile,mMat,format,mat_label,scale);
		}
		if(sprite_id < 0) return;
		
		xspd = xsps.GetSpriteData(sprite_id,format);
		if(xspd !=null){
		actions = xspd.getActions();
		frameTotal = actions[actionIndex].Length;
		// Falls back to position 0 when the stored position is past the action's end.
		frameIndex = actions[actionIndex][sequenceIndex < frameTotal ? sequenceIndex : 0];
		}
		if (sequenceIndex>=frameTotal)
		{
			sequenceIndex = 0;
			frameDelay = 0;
		}
		// Material and texture come only from spriteFile; a preset id leaves the material as
		// serialized.
		if(spriteFile!=null)
        {
               
		     material = xsps.GetMaterial(spriteFile.name, mat_label);
             mainTexture = material.mainTexture;
        }
	}



	public void Play()
	{
		if (cantPlay) return;
		isPlaying = true;
		// SequenceFrame updates frameDelay and requests a redraw only when the frame id changes.
		SequenceFrame = 0;		
		playedCount = 0;
		curr_delay = delay;
	}
	
	public void Play(int action , int frame , int playcount,float delay)
	{
		// The action is applied even when cantPlay blocks playback; frame -1 keeps the current
		// position.
		Action=action;
		if (frame>=0)
            SequenceFrame=frame;
		if (cantPlay) return;
		isPlaying = true;
		// playcount seeds the pass counter, e.g. LoopTimes 3 and playcount 1 leave two more
		// passes.
		playedCount = playcount;
		curr_delay = delay;
	}

	public void Play(string name)
	{
		Play(XSpriteTool.Instance.getActionIndex(spriteFilePath,name),-1,0,delay);
	}
	public void Play(string name,int frame)
	{
		Play(XSpriteTool.Instance.getActionIndex(spriteFilePath,name),frame,0,delay);
	}

    public void Play(int action)
    {

		Play (action,-1,0,delay);
        
    }
	
	public void Play(int action ,int frame)
	{
		Play (action,frame,0,delay);
	}

    public void Pause()
    {
		isPlaying = false;
    }
	

	public void Stop(int frame = 0)
	{
		// Moves to the given position and halts there.
		SequenceFrame=frame;
		isPlaying = false;
	}
	
	public bool IsPlaying
	{
		get
		{
			return isPlaying;
		}
		set
		{
		}
	}
	
	public int Frame
	{
		get
		{
			return frameIndex;
		}
		set
		{
			frameIndex = value;
		}
	}
	
	public int SequenceFrame
	{
		get
		{
			return sequenceIndex;
		}
		set
		{
			// Without loaded actions the position is not changed.
			if ( actions == null) return;
			int pframe = frameIndex;
			if (actions.Length == 0)
			{
				// With an empty action table the position and frame id both take the value.
				frameIndex = sequenceIndex = value;
			}
			else
			{
				// Positions past the action's end are ignored.
				if (value < actions[actionIndex].Length)
				{
					sequenceIndex = value;
					frameIndex = actions[actionIndex][value];
				}
			}
			
			if (pframe != frameIndex)
			{
				// frameDelay is aligned with the new position so LateUpdate continues from there.
				frameDelay = sequenceIndex;
				mChanged = true;
			}
		}
	}
	
	public int Action
	{
		get
		{
			return actionIndex;
		}
		set
		{
			// Negative values are ignored; the request is remembered as targetAction even before
			// actions load.
			if(value < 0) return;
			targetAction = value;
			if (actions == null ) return;
			
			if ( actionIndex < actions.Length)
			{
				int pframe = frameIndex;
				if (value >= actions.Length)
				{
					// An action id past the table is logged and ignored.
					Debug.Log("Action" + value + "不存在");
					return;
				}
				
				frameTotal = actions[value].Length;
				
				actionIndex = value;
				
				// The position is kept when it fits the new action, otherwise playback restarts at
				// 0.
				if (actions[actionIndex].Length <= sequenceIndex)
				{
					sequenceIndex = 0;
					frameDelay = 0;
				}
				frameIndex = actions[actionIndex][sequenceIndex];
				frameTotal = actions[actionIndex].Length;
				
				if (pframe != frameIndex)
					mChanged = true;
			}
		}
	}


	public int TotalAction
	{
		get
		{
			// Requires loaded actions.
			return actions.Length;
		}
	}
	
	public int TotalFrameInCurrentAction
	{
		get
		{
			return frameTotal;
		}
	}
	
	//计算碰撞
	public Rect[] GetHitRect()
	{
		// Returns an empty array when there is no hit data or the frame id is past the table.
		if (xspd == null || xspd.hit == null || Frame >= xspd.hit.Length)
			return new Rect[0];
		int[] arrays = xspd.hit[Frame];
		if(arrays ==null) return new Rect[0];
		// Four ints per rectangle, trailing extras ignored; e.g. {10, 40, 30, 20} gives x 10, y
		// 20, width 20, height 20.
		int len = arrays.Length / 4;
		Rect[] rects = new Rect[len];
	
		for (int i = 0; i < len; i++)
		{
			int j = i * 4;
	     	Rect rect =  new Rect(
							arrays[j],
							arrays[j + 3],
							arrays[j + 2] - arrays[j],
							arrays[j + 1] - arrays[j + 3]
							);
			rects[i]=rect;
		}
		return rects;
		
	}

	public Rect[] GetSlotPoint(){
		// Same four-int layout as GetHitRect, read from adomment for the current frame id.
		var arrays = xspd.adomment[Frame];
		if(arrays ==null) return new Rect[0];
		int len = arrays.Length / 4;
		Rect[] rects = new Rect[len];
		
		for (int i = 0; i < len; i++)
		{
			int j = i * 4;
			Rect rect =  new Rect(
				arrays[j],
				arrays[j + 3],
				arrays[j + 2] - arrays[j],
				arrays[j + 1] - arrays[j + 3]
				);
			rects[i]=rect;
		}
		return rects;
	}
    #endregion
}
