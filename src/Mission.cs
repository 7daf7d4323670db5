/// <summary>
/// One mission: its text and whether it is complete.
/// </summary>
public class Mission
{
	public string detail;
	public bool isComplete;
}
