using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Sky mode: the boss's XL state machine, the emitters that time the waves, and the fly mission's
// switch into the fly state, which loads its tables.
public class SkyTests : TestWorld
{
	// Answers conditions as SkyBoss does for its HP (content 1) and action time (content 0).
	class Boss : XILProcss
	{
		public int hp = 100;
		public int time;
		public List<int> states = new List<int>();
		public XLExit exit;

		public bool Procss(XLCondition cdt)
		{
			int v = cdt.content == 1 ? hp : time;
			return cdt.operotor == XLCondition.LESS ? v < cdt.value : cdt.operotor == XLCondition.GREAT ? v > cdt.value : v == cdt.value;
		}

		public void ChangeState(XLState state) { states.Add(state.values[0]); }
		public void EndPhase(XLExit exit) { this.exit = exit; }
	}

	class Counter : XIEmitterEventTrigger
	{
		public List<int> phases = new List<int>();
		public void onBron(int phase) { phases.Add(phase); }
	}

	// Drives an emitter once a frame, as FlowSkyState's update does.
	class Driver : MonoBehaviour
	{
		public XEmitter emitter;
		void Update() { emitter.Update(); }
	}

	// Big-endian, as XInStream reads.
	static void Put(List<byte> b, int v, int size)
	{
		for (int i = size - 1; i >= 0; i--)
			b.Add((byte)(v >> (8 * i)));
	}

	// One state block: one pass to target on one condition, then the values.
	static void State(List<byte> b, int target, int content, int op, int value, params int[] values)
	{
		Put(b, XLBlock.BLOCK_STATE, 1);
		Put(b, 1, 2); Put(b, target, 2); Put(b, 1, 2);
		Put(b, content, 2); Put(b, op, 2); Put(b, value, 4);
		Put(b, values.Length, 2);
		foreach (int v in values)
			Put(b, v, 4);
	}

	static byte[] Machine(int machines)
	{
		List<byte> b = new List<byte>();
		Put(b, machines, 2);
		Put(b, 0, 2); Put(b, 3, 2);
		State(b, 1, 1, XLCondition.LESS, 50, XLState.IDLE);
		State(b, 2, 0, XLCondition.GREAT, 3, XLState.ESCAPE);
		Put(b, XLBlock.BLOCK_EXIT, 1); Put(b, 1, 2); Put(b, 1, 4);
		return b.ToArray();
	}

	[Fact]
	public void TheBossMachineMovesOnItsConditionsAndEndsAtTheExit()
	{
		Boss boss = new Boss();
		XLSystem ai = new XLSystem();
		ai.SetObserver(boss);
		ai.Parse(new XInStream(Machine(1)));
		ai.ChangeMachine(0);
		Assert.Equal(XLState.IDLE, ai.GetStateValueAt(0));

		ai.Run();
		Assert.Empty(boss.states);

		boss.hp = 40;
		ai.Run();
		Assert.Equal(new[] { XLState.ESCAPE }, boss.states);
		Assert.Equal(XLBlock.BLOCK_STATE, ai.GetStateBlockType());

		boss.time = 4;
		ai.Run();
		Assert.Equal(1, boss.exit.values[0]);
		boss.hp = 10;
		ai.Run();
		Assert.Single(boss.states);
	}

	[Fact]
	public void OnlyTheFirstPassingTransitionIsTaken()
	{
		List<byte> b = new List<byte>();
		Put(b, 1, 2); Put(b, 0, 2); Put(b, 3, 2);
		// state 0 passes to 1, then to 2, both when hp < 50
		Put(b, XLBlock.BLOCK_STATE, 1); Put(b, 2, 2);
		foreach (int target in new[] { 1, 2 })
		{
			Put(b, target, 2); Put(b, 1, 2); Put(b, 1, 2); Put(b, XLCondition.LESS, 2); Put(b, 50, 4);
		}
		Put(b, 1, 2); Put(b, XLState.IDLE, 4);
		State(b, 0, 1, XLCondition.LESS, 0, XLState.ESCAPE);
		State(b, 0, 1, XLCondition.LESS, 0, XLState.DIE);
		Boss boss = new Boss { hp = 40 };
		XLSystem ai = new XLSystem();
		ai.SetObserver(boss);
		ai.Parse(new XInStream(b.ToArray()));
		ai.ChangeMachine(0);

		ai.Run();
		Assert.Equal(new[] { XLState.ESCAPE }, boss.states);
	}

	[Fact]
	public void ACutStreamFailsTheParse()
	{
		XLSystem ai = new XLSystem();
		ai.SetObserver(new Boss());
		Assert.Throws<System.IO.EndOfStreamException>(() => ai.Parse(new XInStream(Machine(2))));
	}

	[Fact]
	public void AnInfoBlockKeepsTheMachinesAfterIt()
	{
		List<byte> b = new List<byte>();
		// two machines: one of a single info block, then the one Machine writes
		Put(b, 2, 2);
		Put(b, 0, 2); Put(b, 1, 2); Put(b, XLBlock.BLOCK_INFO, 1);
		b.AddRange(System.Linq.Enumerable.Skip(Machine(1), 2));
		XLSystem ai = new XLSystem();
		ai.Parse(new XInStream(b.ToArray()));
		ai.ChangeMachine(1);
		Assert.Equal(XLState.IDLE, ai.GetStateValueAt(0));
	}

	static Counter Run(System.Action<XEmitter> start, int frames)
	{
		Counter c = new Counter();
		XEmitter emitter = new XEmitter(c);
		start(emitter);
		new GameObject("sky").AddComponent<Driver>().emitter = emitter;
		Engine.Step(frames);
		return c;
	}

	[Fact]
	public void AnEmitterCallsOnBronForEachPhase()
	{
		Engine.frameTime = 0.1f;
		// at listed times, one phase a frame, then it stops
		Assert.Equal(new[] { 0, 1, 2 }, Run(e => e.Fire(new float[] { 0.15f, 0.15f, 0.35f }), 10).phases);
		// a count of shots after a delay and at an interval
		Assert.Equal(new[] { 0, 1, 2 }, Run(e => e.Bron(3, 0.25f, 0.2f), 20).phases);
		// without a count it keeps firing, the later shots carrying -1
		List<int> endless = Run(e => e.Fire(0.22f, 0.22f), 8).phases;
		Assert.Equal(new[] { -1, -1 }, endless.GetRange(1, endless.Count - 1));
		// a pause holds the shots back for its time, which also becomes the first shot's delay
		Counter held = Run(e => { e.Bron(2, 0.05f, 0.1f); e.Pause(0.45f); }, 8);
		Assert.Empty(held.phases);
		Engine.Step(2);
		Assert.Equal(new[] { 0, 1 }, held.phases);
	}

	[Fact]
	public void AFlyMissionLoadsItsTablesAndStartsInTheFlyState()
	{
		GameData.GetInstance().gameMode = GameData.GAME_MODE_MISSION;
		GameObject fight = new GameObject("GameFight");
		MGameMain main = fight.AddComponent<MGameMain>();
		MGameFlow flow = fight.AddComponent<MGameFlow>();
		main.missionType = MGameMain.MissionType.fly;

		// Init registers the states, then stops at the floor prefab (the ResourcesLoader is a prefab)
		Assert.Throws<System.NullReferenceException>(() => flow.Init(main));
		// the fly state's Init loads its tables from the app's streaming assets over the frames
		// the fly state's Init loads its tables over the frames from the app's streaming assets, as Android
		// addresses them (jar:file://<dataPath>!/assets/); the boss state's Init stops at the boss prefab
		Assert.Throws<System.NullReferenceException>(() => flow.StateLoad(null));
		Engine.Step(5);
		Assert.Equal(new Vector2(560, 100), SkyModeConfig.Single.sky_screen);
		Assert.Equal(12, Assert.Single(SkyStageData.Single.stage_cfg).scroll_spd);
		Assert.Single(SkyStageData.Single.stage_cfg[0].bash);
		Assert.Equal(600, Assert.Single(Assert.Single(SkyBossData.Single.actions)).acttack.speed);
		// the fly state is pushed and entered; Enter stops at the player, also a prefab
		Assert.Throws<System.NullReferenceException>(() => flow.FlowStart());
		Assert.Equal(GameFlowState.flyMode, flow.GetFlowState());
	}
}
