/// <summary>
/// GameCharacter.CharacterState. wait comes first: it is the state before Start sets running.
/// </summary>
public enum CharacherStates
{
	wait,
	running,
	jumping,
	droping,
	sliding,
	scud,
	deadDash,
	bonus,
	fly,
	die,
	special,
	waitDelete,
	waitSave,
	win
}
