/*
 * Base for pooled projectiles. The pool hooks reset flags on reuse and clear the hit record on
 * return. Obstacle and player hit tests compare a scaled world rectangle against each target and
 * record the IDs struck, so a penetrating bullet hits each target once. Bomb only marks the bullet
 * as destroying; subclasses extend it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 子弹
/// </summary>
public abstract class Buttle : PoolMonoBehaviour, IMoveObject {
    #region 可设置
    public int attack; //伤害值
    public Vector2 hitRect; //子弹的碰撞体积
    public Vector2	hitCenter;
    public bool penetration; //穿透
    [HideInInspector]
    public	RoleHitTestType	roleHitTestType;
    [HideInInspector]
    public	float	speed;
    [HideInInspector]
    public	bool	attackObstacle;
    [HideInInspector]
    public	bool	attackPlayer;
    [HideInInspector]
    public	bool	attackBoss;
    #endregion
    protected	bool	destroying;
	
	#region 攻击目标记录
	/// <summary>
	/// 记录该子弹已经攻击过的目标对象的id，防止诸如穿透弹二次攻击之前攻击过的目标
	/// </summary>
	protected	List<int>	attackedObjectIDs 	=	new List<int> ();
	#endregion

	public override void ResetObject ()
	{
		used	=	true;
		gameObject.SetActive (true);
		destroying	=	false;
		CacheTranform.localRotation	=	Quaternion.identity;
        // All three target flags are cleared on reuse, so the spawner has to set them after
        // ResetObject for the bullet to hit anything.
        attackObstacle = attackPlayer = attackBoss = false;
	}
	
	public override void Uninstall (Action onComplete)
	{
		used	=	false;
		gameObject.SetActive (false);
		// The hit record is emptied when the bullet goes back to the pool, so a reused bullet can
		// strike its earlier targets again.
		attackedObjectIDs.Clear ();
		if (onComplete != null) {
			onComplete ();
		}
	}

	public override bool Prestrain ()
	{
		return false;
	}

	#region IMoveObject接口实现
	/// <summary>
	/// 缓存的cache
	/// </summary>
	/// <value>The cache tranform.</value>
	public Transform CacheTranform {
		get {
			return this.Transform;
		}
	}
	#endregion

	#region 对子弹父类对外接口定义
	
	/// <summary>
	/// 开始真正的移动逻辑
	/// </summary>
	public abstract void StartMove ();

	public virtual void Move (float worldMovedDis)
	{
	}

	/// <summary>
	/// 对障碍碰撞检测
	/// </summary>
	/// <param name="obsList">障碍的列表引用</param>
	public virtual void HitTest (List<ObstacleBase> obsList)
	{
		if (destroying) {
			return;
		}
		if(attackObstacle){
			for (int i = obsList.Count - 1; i >= 0; i--) {
				int instanceId = obsList [i].GetInstanceID ();
				// Obstacles whose instance IDs are already recorded are skipped, so a penetrating
				// bullet damages each obstacle only once.
				if (!CheckIsAttacked (instanceId) 
				    && VTools.CheckRectIntersect (GetRectOnWorld (), obsList [i].GetRectOnWorld ())) {
					attackedObjectIDs.Add (instanceId);
					obsList [i].UnderAttack (attack);
					if (!penetration) {
						Bomb ();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 对Boss炸弹命中检查
	/// </summary>
	/// <returns><c>true</c>, if for boss was hit, <c>false</c> otherwise.</returns>
	/// <param name="bossRect">boss所有范围矩形.</param>
	/// <param name="bossID">boss的InstanceID.</param>
	public virtual	bool	HitTestForBoss(Rect[] bossRect, int bossID)
	{
		// By default a bullet never hits the boss; subclasses override this.
		return	false;
	}

	public virtual bool HitTestForRole ()
	{
		if (destroying) {
			return false;
		}
		GameCharacter role = MGameMain.GetInstance ().Player;
        if (attackPlayer && VTools.CheckRectIntersect(GetRectOnWorld (),role.GetRectOnWorld (roleHitTestType))) {
			MGameMain.GetInstance().gameFlow.AttackPlayer(role, attack);
			// destroying is checked again after the damage call, so Bomb is not run twice if the
			// bullet was already bombed.
			if (destroying == false)
				Bomb();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The hit box is hitRect scaled by the absolute lossy scale and centred at localPosition plus
	/// the scaled hitCenter. For example, hitRect 40x20, hitCenter (10,0), scale (-2,1) and
	/// position (100,50) give a box 80x20 with x = 100 + 20 - 40 = 80 and y = 50 - 10 = 40.
	/// </summary>
	public virtual Rect GetRectOnWorld ()
	{
		Vector2 nowPosition = (Vector2)Transform.localPosition;
		Vector2 parentScale = (Vector2)Transform.lossyScale;
		float rw = hitRect.x * Mathf.Abs (parentScale.x);
		float rh = hitRect.y * Mathf.Abs (parentScale.y);
		float rx = nowPosition.x + hitCenter.x * Mathf.Abs (parentScale.x) - rw * 0.5f;
		float ry = nowPosition.y + hitCenter.y * Mathf.Abs (parentScale.y) - rh * 0.5f;
		Rect myRect = new Rect (rx, ry, rw, rh);
		return myRect;
	}
	
	public virtual void Bomb(){
		destroying = true;
	}
	#endregion
	
	#region 子弹分类辅助方法
	/// <summary>
	/// 检测目标是否曾经被攻击过
	/// </summary>
	/// <returns><c>true</c>, if is attacked was checked, <c>false</c> otherwise.</returns>
	/// <param name="id">目标的ID</param>
	protected bool CheckIsAttacked (int id) {
		for (int i = 0; i < attackedObjectIDs.Count; i++) {
			if (id.Equals (attackedObjectIDs [i])) {
				return true;
			}
		}
		return false;
	}
	#endregion
	
}
