/*
 * Scrolls the background in step with the player's current speed and shifts it vertically while
 * the player is above the start height. There are two modes. Layer mode moves GameObjects
 * registered with AddBgLayer and wraps them horizontally. UV mode scrolls the UV rects of three
 * UITextures given to SetUITextre and offsets their parents. Nothing runs until Init has cached
 * the game instance and one of the two setup methods has set effective.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgourndPanel : MonoBehaviour
{

    UITexture topTexture;
	UITexture middleTexture;
	UITexture bottomTexture;
 
	public float topMoveFactor = 0f;
	public float middleMoveFactor = 0f;
	public float bottomMoveFactor = 0f;

	/// <summary>
	/// Per-layer settings: the object to move, the horizontal wrap distance, the scroll multiplier,
	/// and the multiplier for the vertical jump offset.
	/// </summary>
	public struct layerInfo
	{
		public GameObject layerObject;
		public float width;
		public float moveFactor;
		public float jumpFactor;
	}

    /// <summary>
    /// Chooses the mode in BGUpdate: true scrolls the three UITextures' UVs, false moves the
    /// registered layer objects.
    /// </summary>
    public bool useUVMoveBackground = false;

    /// <summary>
    /// Vertical shift in pixels when the player is at twice jumpHighMax above the start height;
    /// smaller heights scale linearly.
    /// </summary>
    public float playerJumpSceenReviseDistance = 50f;

    /// <summary>
    /// Selects which of Update or FixedUpdate drives BGUpdate; the other one returns at once.
    /// </summary>
    public bool useFixedUpdate = true;
    bool effective = false;
    float usedTime = 0f;

	List<layerInfo> bgLayers;
	/// <summary>
	/// Unrounded positions kept parallel to bgLayers by index, so fractional movement builds up
	/// across frames while the transforms get rounded values.
	/// </summary>
	List<Vector2> bgLayersPosition;
	//角色跳跃的最大高度
	float jumpHighMax;

	public void Init ()
	{
        gameMain = MGameMain.GetInstance();
		// Needs MGameMain to have roleBebinPosition and oneMetrePixel set before it is called;
		// this is two metres above the start height.
		jumpHighMax = gameMain.roleBebinPosition.y + 2f * gameMain.oneMetrePixel;
		initOver = true;
	}
	bool initOver = false;

	MGameMain gameMain;

	void Update () 
    {
		if (!initOver || useFixedUpdate)
			return;

        BGUpdate(Time.deltaTime);
    }

    void FixedUpdate()
    {
		if (!initOver || !useFixedUpdate)
			return;

        BGUpdate(Time.fixedDeltaTime);
    }

    void BGUpdate(float deltaTime)
    {
        if (gameMain.IsGamePause)
            return;
        if (effective && MGameMain.GetInstance().Player != null)
        {
            float playerSpeed = MGameMain.GetInstance().Player.GetNowSpeed();

            if (!useUVMoveBackground)
            {
                //角色运动一帧所移动的像素距离
                float delta = deltaTime * playerSpeed;

                // Example: with a start y of 100 and a metre of 100 pixels, jumpHighMax is 300. A
                // player at y 250 gives 150 / 600 * 50 = 12.5.
                float playerJumpDeltaY = (gameMain.Player.GetPosition().y - gameMain.roleBebinPosition.y) / (jumpHighMax * 2f) * playerJumpSceenReviseDistance;

                for (int i = 0; i < bgLayers.Count; i++)
                {
                    float x = bgLayersPosition[i].x - delta * bgLayers[i].moveFactor;
                    // Wraps by one width once a layer has scrolled a full width left. Example:
                    // width 512 and x -515 becomes -3, which suits art that repeats every width.
                    if (x < -bgLayers[i].width)
                    {
                        x += bgLayers[i].width;
                    }

                    float y = bgLayersPosition[i].y;

                    // Layer 0 never moves vertically; for the others y is replaced only while the
                    // player is above the start height, otherwise the last stored y is kept.
                    if (playerJumpDeltaY > 0 && i != 0)
                        y = -playerJumpDeltaY * bgLayers[i].jumpFactor;

                    bgLayers[i].layerObject.transform.localPosition = new Vector3(Mathf.Round(x), Mathf.Round(y), 0);    
                    bgLayersPosition[i] = new Vector2( x, y );
                }
            }
            else
            {
                float delta = deltaTime * playerSpeed;
                // Adds the scroll distance divided by a width to the UV x offset; UV offsets run
                // 0..1 across the texture.
                topTexture.uvRect = new Rect(topTexture.uvRect.x + delta * topMoveFactor / topTexture.mainTexture.width, 0, 1, 1);
                middleTexture.uvRect = new Rect(middleTexture.uvRect.x + delta * middleMoveFactor / middleTexture.width, 0, 1, 1);
                bottomTexture.uvRect = new Rect(bottomTexture.uvRect.x + delta * bottomMoveFactor / bottomTexture.width, 0, 1, 1);

                float playerPositionY = gameMain.Player.GetPosition().y;
                float roleBebinPositionY = gameMain.roleBebinPosition.y;
                // Parents are only repositioned while the player is above the start height.
                if (playerPositionY > roleBebinPositionY)
                {
					float playerJumpDeltaY = (playerPositionY - roleBebinPositionY) / (jumpHighMax * 2f) * playerJumpSceenReviseDistance;
                    topTexture.transform.parent.localPosition = new Vector3(0,Mathf.Round( -playerJumpDeltaY * topMoveFactor ), 0);
                    middleTexture.transform.parent.localPosition = new Vector3(0, Mathf.Round( -playerJumpDeltaY * middleMoveFactor ), 0);
                    bottomTexture.transform.parent.localPosition = new Vector3(0, Mathf.Round( -playerJumpDeltaY * bottomMoveFactor ), 0);
                }

            }
        }
    }

   public void SetUITextre (UITexture top, UITexture middle, UITexture bottom)
    {
        topTexture = top;
        middleTexture = middle;
        bottomTexture = bottom;
        effective = true;
    }

    /// <summary>
    /// Both lists are created lazily and appended together so their indices stay matched; the
    /// layer's current local position becomes its starting stored position.
    /// </summary>
    public void AddBgLayer(GameObject ob, float half, float moveFactor, float jumpFactor)
    {
        layerInfo newinfo;
        newinfo.layerObject = ob;
        newinfo.width = half;
        newinfo.moveFactor = moveFactor;
        newinfo.jumpFactor = jumpFactor;

        if (bgLayers == null)
        {
            bgLayers = new List<layerInfo>();
        }
        if(bgLayersPosition == null)
        {
            bgLayersPosition = new List<Vector2>();
        }
        bgLayers.Add(newinfo);
        bgLayersPosition.Add(ob.transform.localPosition);

        effective = true;
    }

}
