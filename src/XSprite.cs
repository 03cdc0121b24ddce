/*
 * Plays frame animations on a mesh. It gets sprite data from the shared XSpriteSource, turns each
 * action into a list of frame ids, and draws the chosen frame into this object's mesh through
 * XSpriteData.RenderSPX. Data is loaded in Awake from spriteFile or from an id assigned earlier,
 * or later through SetSprite or LoadDataByBytes. LateUpdate advances a fractional frame counter,
 * maps its whole part through actions[actionIndex] to a frame id, and redraws only when that id or
 * the color changes. Action, SequenceFrame and Play reposition the same shared counters, so they
 * need data loaded first.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[ExecuteInEditMode]
[AddComponentMenu("EVNOLOR/XSprite")]
public class XSprite : MonoBehaviour {
	
	[SerializeField][HideInInspector] private int sprite_id = -1;
	[HideInInspector][SerializeField] private string sortingLayer;
	public Color color = Color.white ;
	[SerializeField][HideInInspector] private int sortingOrder;
	
	public float frameSpeed = 24;
	public TextAsset spriteFile ;
	public Material spriteMaterial ;
	public bool playOnAwake = true ;
	public int LoopTimes = 1 ;
	public int targetAction;
	public bool useRealTime = false ;
	
	private Mesh mesh ;
	private MeshFilter meshFilter ;
	private int[][] actions ;
	private int frameIndex = 0 ;
	
	private int sequenceIndex = 0 ;
	
	private int actionIndex = 0 ;
	private string actionName ;
	
	private int frameTotal = 0 ;
	
	private bool isPlaying = false ;
	private float frameDelay = 0 ;
	
	private XSpriteData xspd ;
	private XSpriteSource xsps ;
	
	private float lastFrameRealTime ;
	private float realTimeDelta ;
	private int playedCount = 0 ;
	
	[HideInInspector]public bool  canUseActionName = false ;
	[HideInInspector]public string spriteFilePath ;
	private XSpriteData.DataFormat format = XSpriteData.DataFormat.UNITY_ENGINE ;
	
	private bool renderThisFrame = false;
	private Color lastColor ;

	// Use this for initialization
	void Awake () {
		renderer.sortingOrder = SortingOrder;
		renderer.sortingLayerName = SortingLayer ;
		// DontSave keeps the generated mesh out of saved scenes, since the component also runs in
		// edit mode.
		Mesh.hideFlags = HideFlags.DontSave;
		canUseActionName = false;
		if(spriteFile){
			LoadData();
		}else if( sprite_id != -1 ){
			LoadDataByID(sprite_id);
		}
	}
	
	
	// Update is called once per frame
	void LateUpdate () {
		
		// The real-time stamp is refreshed every frame, even while paused, so the first delta
		// after resuming is a single frame's length.
		float time = Time.realtimeSinceStartup;
		realTimeDelta = time -lastFrameRealTime ;
		lastFrameRealTime = time;
		
		if(isPlaying){
			
			float deltatime = useRealTime ? realTimeDelta : Time.deltaTime ;
			
			// frameDelay counts frames as a float. With frameSpeed 24 and a 10-frame action, it
			// reaches 10.3 after about 0.43 seconds and wraps to 0.3. With LoopTimes 1,
			// playedCount then hits 1, playback stops and CallBack_PlayOver runs. LoopTimes 0
			// wraps forever.
			frameDelay+=deltatime*frameSpeed;
			if( Mathf.FloorToInt(frameDelay) > sequenceIndex ){
				
				if( frameDelay >= frameTotal ){
					if(LoopTimes == 0){
						frameDelay %= frameTotal ;
					}else{						
						frameDelay %= frameTotal ;
						playedCount++;
						if(playedCount == LoopTimes){
							isPlaying = false ;
						}
					}
				}
				
				if(isPlaying){
					sequenceIndex = (int)frameDelay ;
					frameIndex = actions[actionIndex][sequenceIndex] ;
					renderThisFrame = true ;
				}else{
					if(CallBack_PlayOver != null) CallBack_PlayOver();
				}
			}
		}
		
		// A color change alone also forces a redraw of the current frame.
		if(lastColor != color){
			lastColor = color ;
			renderThisFrame = true ;
		}
		
		if( renderThisFrame ){
			renderThisFrame = false;
			
			// White uses the RenderSPX overload without a color.
			if(color == Color.white)
				xspd.RenderSPX(Mesh,frameIndex);
			else
				xspd.RenderSPX(Mesh,frameIndex,color);
		}
		
	}
	
	public XSpriteData XSPData{
		get{
			return xspd ;
		}
	}
	
	

	public Mesh Mesh{
		get{
			// The cached mesh is reused only while the filter still has a mesh. Otherwise it is
			// re-read from the filter, and a new Mesh is created when none exists.
			if( mesh != null && MeshFilter.sharedMesh ){
				return mesh ;
			}
			
			if( MeshFilter.mesh == null ){
				mesh = MeshFilter.mesh = new Mesh();
			}else{
				mesh = MeshFilter.mesh ;
			}
			
			return mesh ;
		}
		set{
			mesh = MeshFilter.mesh = value ;
		}
	}
	
	public int GetSpriteTotalFrames( int action ){

		if( xspd == null )
		{
			return 0 ;
		}

		return actions[action].Length ;
	}
	
	public XPoint GetSpriteFrameFristPoint( int action ,int frame ){
		
		if( xspd == null )
		{
			return null ;
		}
		
		int fid = actions[action][frame] ;
		return new XPoint( xspd.getFrameEdge(fid,0),xspd.getFrameEdge(fid,1) );
	}
	
	public XPoint GetSpriteFrameLastPoint( int action ,int frame ){
		
		if( xspd == null )
		{
			return null ;
		}
		
		int fid = actions[action][frame] ;
		return new XPoint( xspd.getFrameEdge(fid,2),xspd.getFrameEdge(fid,3) );
	}
	
	public float GetSpriteFrameEdge( int dir ){
		if( xspd == null )
		{
			return 0 ;
		}
		
		return xspd.getFrameEdge(frameIndex,dir);
	}
	
	public float GetSpriteFrameEdge( int action,int frame, int dir ){
		if( xspd == null )
		{
			return 0 ;
		}
		
		int fid = actions[action][frame] ;
		return xspd.getFrameEdge(fid,dir);
	}
	
	


	
	/// <summary>
	/// Loads by path and starts playing from the start of the current action. An invalid id or
	/// missing data returns without changing playback.
	/// </summary>
	public void SetSprite( string path )
	{
		xsps = XSpriteSource.GetSingleton();

		sprite_id = xsps.LoadSprite(path,format,"",1);

		if(sprite_id < 0)
		    return ;
		
		xspd = xsps.GetSpriteData(sprite_id,format);
		
		
		if(xspd == null)
			return ;
		
		actions = xspd.getActions() ;
		
		
		sequenceIndex = 0 ;
		frameDelay = 0  ;
		playedCount = 0 ;
		
		frameIndex = actions[actionIndex][sequenceIndex] ;
		frameTotal = actions[actionIndex].Length ;
		
		isPlaying = true ;
	}
	
	/// <summary>
	/// Only sets an id when none is assigned; Awake then loads it through LoadDataByID if no
	/// spriteFile is set.
	/// </summary>
	public void SetSpriteBeforStart(int sprite)
	{
		if(sprite_id != -1)
			return ;
		
		
		sprite_id = sprite;
	}

	public void LoadData(){
		xsps = XSpriteSource.GetSingleton();
		// An id already assigned takes priority over spriteFile.
		if(sprite_id == -1)
		sprite_id = xsps.LoadSprite(spriteFile,spriteMaterial,format,"",1);
		
		xspd = xsps.GetSpriteData(sprite_id,format);
		renderer.sortingLayerName = SortingLayer ;
		renderer.sortingOrder = sortingOrder;
		actions = xspd.getActions() ;
		
		
		sequenceIndex = 0 ;
		frameDelay = 0  ;
		// An out-of-range targetAction falls back to action 0.
		actionIndex = targetAction < TotalAction ? targetAction : 0 ;
		frameIndex = actions[actionIndex][sequenceIndex] ;
		frameTotal = actions[actionIndex].Length ;
		if(playOnAwake){
			Play(false);
		}
		
		if(color == Color.white)
			xspd.RenderSPX(Mesh,frameIndex);
		else
			xspd.RenderSPX(Mesh,frameIndex,color);
	}
	
	
	public void LoadDataByBytes(byte[] bytes,Material meterial){
		xsps = XSpriteSource.GetSingleton();
		// The cache name is the MD5 digest in hex without zero padding per byte, so bytes 0x0A and
		// 0xFF become "aff", not "0aff".
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] result = md5.ComputeHash(bytes);
		StringBuilder sb = new StringBuilder();
		foreach (byte b in result){
			sb.Append(System.Convert.ToString(b,16));
		}
		string _name = sb.ToString();
		
		
		if(sprite_id == -1)
			sprite_id = xsps.LoadSprite(bytes,_name,meterial,format,"",1);
		
		xspd = xsps.GetSpriteData(sprite_id,format);
		renderer.sortingLayerName = SortingLayer ;
		renderer.sortingOrder = sortingOrder;
		actions = xspd.getActions() ;
		
		
		sequenceIndex = 0 ;
		frameDelay = 0  ;
		actionIndex = targetAction < TotalAction ? targetAction : 0 ;
		frameIndex = actions[actionIndex][sequenceIndex] ;
		frameTotal = actions[actionIndex].Length ;
		if(playOnAwake){
			Play(false);
		}
		
		if(color == Color.white)
			xspd.RenderSPX(Mesh,frameIndex);
		else
			xspd.RenderSPX(Mesh,frameIndex,color);
	}
	
	
	/// <summary>
	/// Unlike LoadData, this sets no sorting values and does not start playback.
	/// </summary>
	void LoadDataByID(int id){
		if( xsps == null ){
			xsps = XSpriteSource.GetSingleton();
		}
		xspd = xsps.GetSpriteData(id,format);
		actions = xspd.getActions() ;
		
		
		sequenceIndex = 0 ;
		frameDelay = 0  ;
		actionIndex = targetAction < TotalAction ? targetAction : 0 ;
		frameIndex = actions[actionIndex][sequenceIndex] ;
		frameTotal = actions[actionIndex].Length ;
		
		if(color == Color.white)
			xspd.RenderSPX(Mesh,frameIndex);
		else
			xspd.RenderSPX(Mesh,frameIndex,color);
	}
	
	
	private MeshFilter MeshFilter{
		get{
			if(meshFilter == null){
				meshFilter = gameObject.GetComponent<MeshFilter>();
			}
			return meshFilter ;
		}
	}
	
	/// <summary>
	/// Playback position is kept; only the running state and loop count reset.
	/// </summary>
	public void Reset(){
		isPlaying = playOnAwake;
		playedCount = 0 ;
	}
	
	/**
	 * 继续播放动画
	 */
	public void Play(bool recover=false){
		isPlaying = true ;
		if(!recover){
			playedCount = 0 ;
			sequenceIndex = 0 ;
			frameDelay = 0 ;
		}
	}
	
	/**
	 * 暂停动画
	 */
	public void Pause(){
		isPlaying = false ;
	}
	
	public bool IsPlaying{
		get{
			return isPlaying;
		}
	}
	
	/**
	 * 获取或设置当前播放的帧的index
	 */
	public int Frame{
		// Sets a frame id directly without drawing it; while playing, the next frame step replaces
		// it.
		set{
			frameIndex = value;
		}
		get{
			return frameIndex;
		}
	}
	
	public int SequenceFrame {
		set{
			int frame = frameIndex ;
			// With no actions, the value is used as the frame id itself. An out-of-range value
			// changes nothing but still resyncs frameDelay.
			if(actions.Length == 0){
				frameIndex = sequenceIndex = value ;
			}else if (value < actions[actionIndex].Length)
			{
			    sequenceIndex = value ;
				frameIndex = actions[actionIndex][value] ;
			}
			if(frame != frameIndex){
				if(color == Color.white)
					xspd.RenderSPX(Mesh,frameIndex);
				else
					xspd.RenderSPX(Mesh,frameIndex,color);
			}
			
			// Syncing frameDelay lets playback continue from the chosen position instead of
			// jumping back.
			frameDelay = sequenceIndex ;
			
		}
		get{
			return sequenceIndex  ;
		}
	}
	
	/**
	 * 当前播放的Action的index 
	 */
	public int Action{
		set{
			// Out-of-range values are ignored; a valid one restarts the action at its first frame
			// and clears the loop count.
			if(value < actions.Length){
				
				int frame = frameIndex ;
				
				frameTotal = actions[value].Length ;
				
				actionIndex = value ;
				
				sequenceIndex = 0 ;
				frameDelay = 0 ;
				
				
				
				frameIndex = actions[actionIndex][sequenceIndex] ;
				frameTotal = actions[actionIndex].Length ;
				
				playedCount = 0 ;
				
				if(frame != frameIndex){
					if(color == Color.white)
						xspd.RenderSPX(Mesh,frameIndex);
					else
						xspd.RenderSPX(Mesh,frameIndex,color);
				}
				
				if(canUseActionName){
					actionName = XSpriteTool.Instance.getActions(spriteFilePath)[value] ;
				}
				
			}
		}
		get{
			return actionIndex ;
		}
	}
	
	
	public System.Action CallBack_PlayOver;
	
	public string ActionName{
		set{
			
			// canUseActionName is cleared in Awake, so it must be set afterwards, with
			// spriteFilePath, for names to resolve.
			if(canUseActionName){
			
				int index = XSpriteTool.Instance.getActionIndex(spriteFilePath,value);
				
				if(index != -1){
					actionName = value ;
					Action = index ;
				}else{
					Debug.LogError(spriteFilePath+"动作名字错误:"+value);
				}
			
			}
			
		}
		get{
			return actionName ;
		}
	}
	
	public string[] ActionNames{
		get{
			if(canUseActionName){
				return XSpriteTool.Instance.getActions(spriteFilePath) ;
			}else
		 	    return null ;
		}
	}
	
	public int TotalAction{
		get{
			
			if(actions == null ){
				return 0;
			}
			
			return actions.Length ;
		}
	}
	
	public int TotalFrameInCurrentAction{
		get{
			return frameTotal;
		}
	}

	public string SortingLayer 
	{
		set
		{
			sortingLayer = value;
			renderer.sortingLayerName = sortingLayer;
		}
		get
		{
			return sortingLayer;
		}
	}
	
	public int SortingOrder 
	{
		set
		{
			sortingOrder = value;
			renderer.sortingOrder = sortingOrder;
		}
		get
		{
			return sortingOrder;
		}
	}

	public Rect[] GetHitRect()
	{
		// Hit data is indexed by frame id and read in groups of four. Values [10, 50, 30, 20] give
		// Rect(10, 20, 20, 30), and a trailing partial group is ignored.
		int [] hitRects = xspd.hit[Frame] ;
	
		int valLen = hitRects.Length / 4 ;
		Rect [] rects = new Rect[valLen] ;
		for(int i=0;i<valLen;i++)
		{
			int st = i*4 ;
		    Rect rect = new Rect(hitRects[st],hitRects[st+3],hitRects[st+2] - hitRects[st] , hitRects[st+1] - hitRects[st+3]);
			rects[i] = rect ;
		}
		return rects ;
	}
	
	public Rect[] GetSlotPoint()
	{
		int[] slotRects = xspd.adomment[Frame] ;
		
		if(slotRects==null)
			return new Rect[0] ;
		
		int valLen = slotRects.Length / 4 ;
		Rect [] rects = new Rect[valLen] ;
		for(int i=0;i<valLen;i++)
		{
			int st = i*4 ;
		    Rect rect = new Rect(slotRects[st],slotRects[st+3],slotRects[st+2] - slotRects[st] , slotRects[st+1] - slotRects[st+3]);
			rects[i] = rect ;
		}
		return rects ;
	}
	
}
