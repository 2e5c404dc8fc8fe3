/*
 * Creates the starting player record and reads the record back by id 1.
 */
using UnityEngine;
using DB;

public class PlayerInfoService : BaseService<PlayerInfo>
{

	public PlayerInfoService ()
	{
	}

	public void initSelf ()
	{
		// Sets the starting values: 1000 coins, 1000 diamonds, isFirst 1 and gametutorial 0, then
		// inserts the record.
		PlayerInfo pi = new PlayerInfo ();
		pi.coin = (BigInteger)1000;
		pi.diamond = 1000;
		pi.isFirst = 1;
		pi.gametutorial = 0;
		Insert (pi);
	}

	public PlayerInfo GetFirst ()
	{
		return GetObjectByID (1);
	}
}
