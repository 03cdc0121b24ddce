/*
 * Abstract base for one state in the game flow: it keeps the owning MGameFlow, its own state and
 * the next state, and declares Init with a completion callback, Enter, Exit and a per-frame
 * StateUpdate for subclasses to implement.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public abstract class FlowState
{
	public GameFlowState mineState = GameFlowState.normal;
	
	public GameFlowState nextState = GameFlowState.normal;

	public StateChange change;
	
	protected MGameFlow gameFlow;
	
	public FlowState(MGameFlow flow,GameFlowState state)
	{
		gameFlow = flow;
		mineState = state;
	}

	public abstract void Init(System.Action onComplete);
	
	public abstract void Enter();

	public abstract void Exit();

	public abstract void StateUpdate();
}
