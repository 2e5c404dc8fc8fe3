/*
 * Runs the data layer and the number and SQL helpers against real files and values. Each DataTests
 * instance points TestGame at its own temp directory, starts the game on it with StartOpenning,
 * and reads and writes rows through DBManager's services; Dispose points the game away and deletes
 * the directory. The "game data" collection keeps these tests from running at the same time as the
 * other classes that share the same singletons. NumberAndSqlTextTests needs no save: it checks
 * BigNumber, NumberInfo and Tools arithmetic and formatting, an encrypted file round trip, and the
 * exact text SqlTools builds.
 */
using System;
using System.IO;
using DB;
using UnityEngine;
using Xunit;

/// <summary>
/// The data layer on real SQLite files made from src/StreamingAssets in a fresh GAME_DATA_DIR.
/// </summary>
[Collection("game data")]
public class DataTests : IDisposable
{
	/// <summary>
	/// A GUID-named folder under the temp path; xUnit builds a new instance for each test, so every
	/// test gets its own save files and never sees another's rows.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));

	/// <summary>
	/// The game is pointed at the folder before any test body runs; each test's own StartOpenning
	/// call then opens the game on it.
	/// </summary>
	public DataTests() { TestGame.UseDataDir(dir); }

	public void Dispose()
	{
		// The game is pointed away before the recursive delete, so no later test in the collection
		// is left using a removed directory.
		TestGame.UseDataDir(null);
		Directory.Delete(dir, true);
	}

	static DBManager Db => DBManager.ShareInstance;

	[Fact]
	public void FirstStartUpgradesAFreshSaveAndASecondStartKeepsIt()
	{
		// Two passes: the first start works on the fresh save, the second on the files the first
		// left behind. Both must give the same 40 farmer rows and player info. The UseDataDir call
		// at the end of each pass names the same directory again, so the second start reuses the
		// kept files instead of a new save.
		for (int start = 1; start <= 2; start++) {
			TestGame.StartOpenning();
			var farmers = Db.MDyFarmerDB.GetObjects();
			Assert.Equal(40, farmers.Count);
			// Every dynamic farmer row carries the same id as its static row, so either id finds
			// the same hero.
			Assert.All(farmers, f => Assert.Equal(f.id, f.st_id));
			// Only the first row starts owned, at level 1 with one copy; the second starts at
			// level 0 with no copies.
			Assert.Equal((1, 1), (farmers[0].level, farmers[0].count));
			Assert.Equal((0, 0), (farmers[1].level, farmers[1].count));
			PlayerInfo info = Db.MPlayerInfoDB.GetFirst();
			// day holds the day of the year of the start, and the lineup text holds hero 1 alone.
			Assert.Equal((DateTime.Now.DayOfYear, "1"), (info.day, info.heroconfig));
			Assert.Equal(0, Singleton<SqlHelper>.ShareInstance.DynamicDB.ExecuteCount(
				"select count(*) from pragma_table_info('gift_db') where name='isGetPk';"));
			TestGame.UseDataDir(dir);
		}
	}

	[Fact]
	public void RowsRoundTripThroughTheServices()
	{
		TestGame.StartOpenning();
		// The row is inserted, found by its static id 7, changed, updated and read again by its
		// row id, so insert, both lookups and update must all reach the same row.
		Db.MDyEquipmentDB.Insert(new DyEquipment { st_id = 7, level = 1, count = 2, isequiped = true });
		DyEquipment e = Db.MDyEquipmentDB.GetDyEquipmentByStID(7);
		Assert.Equal((1, 2, true), (e.level, e.count, e.isequiped));
		e.level = 3;
		e.isequiped = false;
		Db.MDyEquipmentDB.Update(e);
		e = Db.MDyEquipmentDB.GetObjectByID(e.id);
		Assert.Equal((3, false), (e.level, e.isequiped));

		PlayerInfo info = Db.MPlayerInfoDB.GetFirst();
		// Thirty digits is far past the range of a long, so the saved coin must keep the whole
		// BigInteger. The apostrophe in the name checks that text is quoted; SQLInsert below
		// doubles it.
		info.coin = new BigInteger("123456789012345678901234567890", 10);
		info.username = "it's me";
		Db.MPlayerInfoDB.Update(info);
		info = Db.MPlayerInfoDB.GetFirst();
		Assert.Equal(("123456789012345678901234567890", "it's me"), (info.coin.ToString(), info.username));
	}

	[Fact]
	public void AFailingSchemaChangeThrows()
	{
		// PlayerInfo already has a day field, so adding a "day" column must throw rather than pass
		// silently.
		Assert.ThrowsAny<Exception>(() => Singleton<SqlHelper>.ShareInstance.AlterTable<PlayerInfo>("day", "integer", "0"));
	}

	[Fact]
	public void GameDataReadsFarmerAndGateRows()
	{
		TestGame.StartOpenning();
		GameData data = GameManager.MGameData;
		Assert.Equal("98", data.GetFarmerCoinByLevel(1, 10, 1).ToString());
		// dps 163 at level 10 times the slot rate: 0.8 for hero 1, 1.2 for hero 10.
		Assert.Equal("130", data.GetFarmerDPSByLevel(1, 10, 1).ToString());
		// 163 × 1.2 = 195.6 is shown as 195 and 163 × 0.8 = 130.4 as 130, so the DPS is cut to a
		// whole number, not rounded.
		Assert.Equal("195", data.GetFarmerDPSByLevel(10, 10, 1).ToString());
		// At level 0 a hero adds no DPS at all.
		Assert.Equal("0", data.GetFarmerDPSByLevel(2, 0, 1).ToString());
		// For hero 1 at level 1, 53 coins give a result of 1 and 54 coins give 2, so a single coin
		// moves the result across that line.
		Assert.Equal(1, data.GetFarmerCanLevelUpNew(1, 1, 1, new BigInteger(53), out _, out _, 1));
		Assert.Equal(2, data.GetFarmerCanLevelUpNew(1, 1, 1, new BigInteger(54), out _, out _, 1));

		UpgradeData gate1 = data.GetUpgradeDataByLevel(1);
		Assert.Equal(("50", "100"), (gate1.zombieHp.ToString(), gate1.zombieCoin.ToString()));
		// For gates 150, 151 and 3500, the table's zombie HP is compared with
		// Tools.GetZombieNormalHP only by digit count and first eight digits. The two values must
		// match in size and leading figures but may differ lower down, and both must have at least
		// eight digits.
		foreach (int gate in new[] { 150, 151, 3500 }) {
			string hp = data.GetUpgradeDataByLevel(gate).zombieHp.ToString();
			string rule = Tools.GetZombieNormalHP(gate).ToString();
			Assert.Equal((rule.Length, rule.Substring(0, 8)), (hp.Length, hp.Substring(0, 8)));
		}
	}
}

/// <summary>BigNumber through MathTools, NumberInfo and Tools' number helpers, and the SQL text that SqlTools builds.</summary>
public class NumberAndSqlTextTests
{
	/// <summary>
	/// Values under 1000 show in full. From 1000 up, a k, m or b suffix follows with three
	/// significant digits, cut rather than rounded (987654.5 → 987k, 4567890123 → 4.56b). Larger
	/// values take an exponent form. A minus sign is kept.
	/// </summary>
	[Theory]
	[InlineData("999", "999")]
	[InlineData("1000", "1.00k")]
	[InlineData("987654.5", "987k")]
	[InlineData("12345678", "12.3m")]
	[InlineData("-4567890123", "-4.56b")]
	[InlineData("1234567890123456", "1.23e15")]
	public void BigNumberShortForm(string value, string shown)
	{
		Assert.Equal(shown, new BigNumber(value).ToHeString());
	}

	[Fact]
	public void BigNumberArithmetic()
	{
		// The number of decimals shown follows the operands and the operation. Sums and
		// differences of decimal inputs show four places, quotients show eight, and a difference
		// of whole inputs shows none.
		Assert.Equal("1235.2500", (new BigNumber("1234.5") + new BigNumber("0.75")).ToString());
		Assert.Equal("-2.5000", MathTools.Minus(new BigNumber("1"), new BigNumber("3.5")).ToString());
		// ToIntString drops the fraction: 163 × 0.8 = 130.4 → "130", the same figure
		// GetFarmerDPSByLevel gives for hero 1.
		Assert.Equal("130", (new BigNumber("163") * new BigNumber("0.8")).ToIntString());
		Assert.Equal("0.33333333", (new BigNumber("1.0") / new BigNumber("3.0")).ToString());
		Assert.Equal("99999999", MathTools.Minus(new BigNumber("100000000"), new BigNumber("1")).ToString());
		Assert.Equal("9999.00000000", (new BigNumber("9999.0") / new BigNumber("1.0")).ToString());
		// Division by zero does not throw; it gives zero.
		Assert.Equal("0.0000", (new BigNumber("5.0") / new BigNumber("0.0")).ToString());
		// CompareTo returns 1 or -1 and orders negatives by value: -2 is above -3 and below 0.5.
		Assert.Equal(1, new BigNumber("-2").CompareTo(new BigNumber("-3")));
		Assert.Equal(-1, new BigNumber("-2").CompareTo(new BigNumber("0.5")));
	}

	[Fact]
	public void NumberInfoAndToolsNumbers()
	{
		// ToIntString writes whole numbers with no exponent, even at 2e17.
		Assert.Equal("200", (new NumberInfo(1000d) / new NumberInfo(5d)).ToIntString());
		Assert.Equal("50", (new NumberInfo(0.5) * new NumberInfo(100d)).ToIntString());
		Assert.True(new NumberInfo(0.5) < new NumberInfo(1d));
		Assert.Equal("200000000000000000", new NumberInfo(2e17).ToIntString());
		// ConvertBigInteger cuts 1.5 down to 1 and writes 1e20 out in full digits.
		Assert.Equal(("1", "100000000000000000000"), (Tools.ConvertBigInteger(1.5).ToString(), Tools.ConvertBigInteger(1e20).ToString()));
		// A GUID-named temp file: reading it back must give the text that was written, and the
		// file is deleted afterwards.
		string file = Path.Combine(Path.GetTempPath(), "encrypted-" + Guid.NewGuid().ToString("N"));
		Tools.WriteEncryptStringToFile(file, "coin=1200");
		Assert.Equal("coin=1200", Tools.ReadDecryptStringFromFile(file));
		File.Delete(file);
	}

	[Fact]
	public void SqlToolsText()
	{
		var values = new System.Collections.Generic.Dictionary<string, object> {
			["name"] = "it's", ["isequiped"] = true, ["coin"] = new BigInteger(12), ["level"] = 5 };
		var id = new System.Collections.Generic.Dictionary<string, object> { ["id"] = 1 };
		// SQLInsert doubles the apostrophe and writes the bool and the BigInteger as quoted text,
		// with the int bare. SQLUpdate quotes the bool but writes the BigInteger bare (coin=12),
		// so the two builders differ for BigInteger values.
		Assert.Equal("insert into t (name,isequiped,coin,level) values('it''s','true','12',5);", SqlTools.SQLInsert("t", values));
		Assert.Equal("update t set name='it''s',isequiped='true',coin=12,level=5 where id=1;", SqlTools.SQLUpdate("t", values, id));
		// A null column list gives " * " with a space on each side, and the order text follows
		// "order by" exactly as passed.
		Assert.Equal("select  *  from t where id=1 order by level desc;", SqlTools.SQLSelect("t", null, id, "level desc"));
		// A null where-dictionary gives a delete with no condition, which removes every row.
		Assert.Equal("delete from t;", SqlTools.SQLDelete("t", null));
	}
}
