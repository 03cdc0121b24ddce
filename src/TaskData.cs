/// <summary>
/// Holds one task's configured goal, target and reward together with its saved progress and claimed
/// flag.
/// </summary>
public class TaskData{
	public TaskData(){}

	public int		taskid;
	public int		progressvalue;
	public int		targetid;
	public int		maxvalue;
	public byte		vtype;
	public byte		isdone;
	public int		reowrd;
	public int		reowrdcount;
	public string	content;
}
