/// <summary>
/// Told by an XTransition when its motion reaches the target.
/// </summary>
public interface XITransitionsEventTrigger
{
	void OnTransitionEnd();
}
