/// <summary>
/// A set of missions together with the text of its award.
/// </summary>
public class MissionList
{
	public Mission[] missions;
	public string awardDetail;
}
