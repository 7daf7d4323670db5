/// <summary>
/// Receiver for ItemDropMgr.OpenBox: one {type, count, total} entry and one tip per dropped item.
/// </summary>
public interface IOpenBox
{
	void ShowAnim (int[][] iconArr, string[] tipArr);
}
