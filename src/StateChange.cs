/// <summary>
/// A FlowState's request to MGameFlow. None comes first: a new state's change field asks for nothing.
/// </summary>
public enum StateChange
{
	None,
	Enter,
	Switch,
	Exit
}
