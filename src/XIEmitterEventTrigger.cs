/// <summary>
/// Told by an XEmitter each time it fires: phase is the listed time's index, the shot's index, or
/// -1 in endless interval mode.
/// </summary>
public interface XIEmitterEventTrigger
{
	void onBron(int phase);
}
