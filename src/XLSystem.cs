/*
 * Runs state machines read from a stream: Parse builds them, ChangeMachine selects one and moves
 * to its entry block, and each Run tests the current state's transitions. An observer decides each
 * condition and is told when the state changes or an exit is reached. After an exit, Run does
 * nothing until ChangeMachine is called again. Condition checks and state changes call the
 * observer, so SetObserver must come before Run.
 */
using UnityEngine;
public class XLSystem
{
    private XILProcss _observer;
    private XLMachine [] _machines;
    private XLState _curr_state;
    private int _curr_machine_index;

    /// <summary>
    /// Set when an exit block is reached; only ChangeMachine clears it.
    /// </summary>
    private bool _end;
	public XLSystem()
	{
	}

    public void Parse(XInStream stream)
    {
        try
        {
            // The stream starts with a short count, then that many machines read in order; a read
            // failure is passed on to the caller.
            int num = stream.readShort();
            // Each Parse replaces any machines read earlier.
            this._machines = new XLMachine[num];
            for (int i = 0; i < num; i++)
            {
                this._machines[i] = new XLMachine();
                this._machines[i].readData(stream);
            }
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    public void SetObserver(XILProcss observer)
    {
        _observer = observer;
    }

    public void ChangeMachine(int index)
    {
        _curr_machine_index = index;
        // The entry block is cast to XLState, so enter_index must point at a state block.
        _curr_state = (XLState)_machines[index].blocks[_machines[index].enter_index];
        _end = false;
    }

    public void Run()
    {
        // Run before any ChangeMachine, or after an exit, returns without doing anything.
        if (_end || _curr_state == null)
        {
            return;
        }

        check_state(_curr_state);
    }

    public byte GetStateBlockType()
    {
        // This getter and the value getters below read _curr_state, so ChangeMachine must be
        // called first.
        return _curr_state.type;
    }

    public int GetValueTotal()
    {
        return _curr_state.values.Length;
    }

    public int[] GetStateValues()
    {
        return _curr_state.values;
    }

    public int GetStateValueAt(int index)
    {
        return _curr_state.values[index];
    }

    private void check_state(XLState state)
    {
        // Only the first passing transition, in order, is taken.
        for (int i = 0, imax = state.pass_s.Length; i < imax; i++)
        {
            bool conditions_ok = true;
            for (int j = 0, jmax = state.pass_s[i].conditions.Length; j < jmax; j++)
            {
                // Because && short-circuits, once one condition fails the rest of that
                // transition's conditions are not sent to the observer; a transition with no
                // conditions always passes.
                conditions_ok = conditions_ok && _observer.Procss(state.pass_s[i].conditions[j]);
            }

            if (conditions_ok)
            {
                change_state(state.pass_s[i].target);
                break;
            }
        }
    }

    private void change_state(int target)
    {
        // state
        if (_machines[_curr_machine_index].blocks[target].type == XLBlock.BLOCK_STATE)
        {
            _curr_state = (XLState)_machines[_curr_machine_index].blocks[target];
            _observer.ChangeState(_curr_state);
        }
        else if (_machines[_curr_machine_index].blocks[target].type == XLBlock.BLOCK_EXIT)
        {
            _end = true;
            _observer.EndPhase((XLExit)_machines[_curr_machine_index].blocks[target]);
        }
    }
}
/// <summary>
/// Callbacks that XLSystem uses to test conditions and report state changes and exits.
/// </summary>
public interface XILProcss
{
    bool Procss(XLCondition cdt);
    void ChangeState(XLState state);
    void EndPhase(XLExit exit);
}
