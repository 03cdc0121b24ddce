/*
 * Flies a boss banana along a looping path for moveTime seconds and then deletes it through
 * ObjectFactory. Each frame Move advances the flight timer and picks one of four quarter-time
 * phases. It then adds an offset whose x points left in the forward phases and right in the
 * backward ones, and whose y points down or up by phase. The sizes of both parts come from the two
 * animation curves, sampled at the elapsed fraction of the flight.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ObstacleBossCircleBanana : ObstacleBoss 
{
	/// <summary>
	/// The four phases in time order; each covers one quarter of moveTime.
	/// </summary>
	private enum MoveState
	{
		MS_ForwardDown = 0,
		MS_ForwardUp,
		MS_BackwardUp,
		MS_BackwardDown,
	}
	
	private int accelerationX = 2000;
	private int accelerationY = 800;
	private float moveTime = 1.0f;

	public AnimationCurve accelerationXac;
	public AnimationCurve accelerationYac;

	private MoveState mMoveState;
	private float mBananaFlyTimer;
	
	public override Dictionary<string, object> AnalyzeParameter(JSONNode paramNode) {
		if (string.IsNullOrEmpty(paramNode.ToString()))
		{
			return null;
		}
		else
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add("moveTime", paramNode["moveTime"].AsFloat);
            values.Add("accelerationX", paramNode["accelerationX"].AsInt);
            values.Add("accelerationY", paramNode["accelerationY"].AsInt);
            return values;
		}
	}
	
	public override void InitParameter(Dictionary<string, object> param) 
	{
		moveTime = (float)param["moveTime"];
        accelerationX = (int)param["accelerationX"];
        accelerationY = (int)param["accelerationY"];
    }
	
	public override void Move(float worldMovedDis) {

		Vector2 now = Transform.localPosition;
		Vector2 offset = Vector2.zero;

		mBananaFlyTimer += Time.deltaTime;
		if (mBananaFlyTimer > moveTime)
		{
			// Clearing the timer here lets a reused instance start its flight from zero, since
			// this class has no ResetObject override.
			mBananaFlyTimer = 0.0f;
			ObjectFactory.DeteleObject(this);
		}
		else
		{
			//前下
			if (mBananaFlyTimer > 0 && mBananaFlyTimer < moveTime/ 4)
			{
				mMoveState = MoveState.MS_ForwardDown;
			}

			//前上
			if (mBananaFlyTimer >= moveTime/ 4 && mBananaFlyTimer < moveTime / 2)
			{
				mMoveState = MoveState.MS_ForwardUp;
			}
			//后上
			else if (mBananaFlyTimer >= moveTime / 2 && mBananaFlyTimer < 3 * moveTime / 4)
			{
				mMoveState = MoveState.MS_BackwardUp;
			}
			//后下
			else if (mBananaFlyTimer > 3 * moveTime / 4)
			{
				mMoveState = MoveState.MS_BackwardDown;
			}

			switch (mMoveState)
			{
				case MoveState.MS_ForwardDown:
				{
					// ratio is the elapsed fraction of the flight. With moveTime 1 at 0.3 s it is
					// 0.3, and with accelerationX 2000, a curve value of 0.5 and a 0.02 s frame,
					// the x offset is 20 plus the world movement, pointing left.
					float ratio = (float)mBananaFlyTimer * (1 / moveTime);
					offset.x = -(Mathf.Abs(worldMovedDis) + accelerationX * accelerationXac.Evaluate(ratio) * Time.deltaTime);
					offset.y = -accelerationY * accelerationYac.Evaluate(ratio) * Time.deltaTime;
				}
				break;

				case MoveState.MS_ForwardUp:
				{
					float ratio = (float)mBananaFlyTimer * (1 / moveTime);
					offset.x = -(Mathf.Abs(worldMovedDis) + accelerationX * accelerationXac.Evaluate(ratio) * Time.deltaTime);
					offset.y = accelerationY * accelerationYac.Evaluate(ratio) * Time.deltaTime;
				}
				break;

				case MoveState.MS_BackwardUp:
				{
					float ratio = (float)mBananaFlyTimer * (1 / moveTime);
					// The backward phases push right by the same amount the forward ones push
					// left.
					offset.x = Mathf.Abs(worldMovedDis) + accelerationX * accelerationXac.Evaluate(ratio) * Time.deltaTime;
					offset.y = accelerationY * accelerationYac.Evaluate(ratio) * Time.deltaTime;
				}
				break;

				case MoveState.MS_BackwardDown:
				{
					float ratio = (float)mBananaFlyTimer * (1 / moveTime);
					offset.x = Mathf.Abs(worldMovedDis) + accelerationX * accelerationXac.Evaluate(ratio) * Time.deltaTime;
					offset.y = -accelerationY * accelerationYac.Evaluate(ratio) * Time.deltaTime;
				}
				break;
			}

			Vector2 pos = now + offset;
			Transform.localPosition = pos;
		}
	}
	
	public override void SetPosition(Vector3 pos) {
		base.SetPosition(pos);
	}
}
