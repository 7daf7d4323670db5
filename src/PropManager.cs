/*
 * Keeps prop upgrade levels and stock counts in PlayerPrefs, under the enum name plus "Level" or
 * "Num", such as MagnetLevel or FlyerNum. Levels run from 0 to 5. CanUpProp checks that there is
 * room to rise and enough coins; UpProp then pays prices[level] and raises the level by one.
 */
using UnityEngine;

public class PropManager : MonoBehaviour
{
	public static PropManager self;
	//本局双倍金币
	public bool isDoubleCoin;
	//下一级的价格，按当前等级索引，最高5级
	int[] prices = new int[5] {500, 800, 1200, 1800, 2600};

	public int magnetLevel { get { return Level (PropType.Magnet); } }

	public int flyerLevel { get { return Level (PropType.Flyer); } }

	public int doubleCoinLevel { get { return Level (PropType.DoubleCoin); } }

	public int startflyerLevel { get { return Level (PropType.StartFlyer); } }

	void Awake ()
	{
		self = this;
	}

	int Level (PropType type)
	{
		return PlayerPrefs.GetInt (type + "Level", 0);
	}

	public bool CanUpProp (PropType type)
	{
		// The level is checked first, so prices is read only for levels 0 to 4; at level 2 an
		// upgrade needs 1200 coins.
		return Level (type) < 5 && PlayerData.self.coin >= prices [Level (type)];
	}

	public void UpProp (PropType type)
	{
		int level = Level (type);
		// This method takes the coins and raises the level without checking, so callers use
		// CanUpProp first.
		PlayerData.self.AddCoin (-prices [level]);
		PlayerPrefs.SetInt (type + "Level", level + 1);
	}

	public int GetPropNum (PropType type)
	{
		return PlayerPrefs.GetInt (type + "Num", 0);
	}

	public void AddPropNum (PropType type, int n)
	{
		PlayerPrefs.SetInt (type + "Num", GetPropNum (type) + n);
	}

	public float GetStartFlyerTime ()
	{
		// The start flyer lasts 5 seconds plus one per level: level 3 gives 8.
		return 5 + startflyerLevel;
	}

	public void StartPlayTimeDoubleCoin ()
	{
		// Takes one from the stock and turns on double coins for the current run.
		AddPropNum (PropType.PlayTimeDoubleCoin, -1);
		isDoubleCoin = true;
	}
}
