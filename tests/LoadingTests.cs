// The start, the Loading scene.
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests {

	/// <summary>
	/// Creates the label before adding Loading and returns it, so a test can read the status line
	/// that Loading writes there.
	/// </summary>
	static Text LoadingScene () {
		Text text = Scene.Text("Canvas/Text");
		Scene.Add<Loading>("Loading");
		return text;
	}

	[Fact]
	public void LoadingMakesTheTablesLoadsEnemiesAndOpensTitle () {
		Scene.Start("Loading");
		Scene.Sql("insert into Hero_master(id, heroName, Lv) values(1, 'Alan', 1)");
		Scene.Sql("insert into Quest_master(id, Name, Time) values(1, 'Cave', '00:10:00')");
		// After the sprite name the values are read back as HP, Prise, Pay, Attack, Down, Open and
		// Rank, in that order. The slime's 21-digit HP is beyond the range of a long, which is why
		// the checks use BigInteger.
		Scene.Sql("insert into enemyMasterN values(1, 'slime.png', '123456789012345678901', '5', '6', '7', 0, 1, 2)");
		Scene.Sql("insert into enemyMasterN values(2, 'bat.png', '10', '20', '30', '40', 3, 0, 4)");
		// Only the bat has a sprite asset, so entry 0 for the slime stays null and entry 1 gets a
		// sprite.
		Host.Asset("sprite/enemy/bat", new Sprite());
		Text text = LoadingScene();

		Scene.Run(2);

		Assert.Equal("title", Application.loadedLevelName);
		Assert.Equal("DataBase Check Success", text.text);
		// Each table in General.Table must end with as many rows as its _master twin.
		foreach (string table in General.Table) {
			Assert.Equal(Scene.Int("select count(*) from " + table + "_master"), Scene.Int("select count(*) from " + table));
		}
		Assert.Equal("Alan", Scene.Sql("select heroName from Hero").Rows[0]["heroName"]);
		// The slime's '123456789012345678901' must parse exactly, and the bat's '10' gives 10.
		Assert.Equal(new BigInteger[] { new BigInteger("123456789012345678901"), 10 }, General.EnemyHP);
		Assert.Equal(new BigInteger[] { 7, 40 }, General.EnemyAttack);
		Assert.Equal(new[] { 0, 3 }, General.EnemyDown);
		Assert.Equal(new[] { 2, 4 }, General.EnemyRank);
		Assert.Null(General.EnemySprite[0]);
		Assert.NotNull(General.EnemySprite[1]);
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void LoadingAgainKeepsOneEntryPerEnemy () {
		Scene.Start("Loading");
		Scene.Sql("insert into enemyMasterN values(1, 'slime.png', '1', '2', '3', '4', 5, 6, 7)");
		LoadingScene();
		Scene.Run(1);
		// Loading runs a second time on the same data. One entry in each enemy list shows that the
		// second load adds no duplicate.
		Host.Reset("Loading");
		LoadingScene();

		Scene.Run(1);

		Assert.Single(General.EnemySprite);
		Assert.Equal(new BigInteger[] { 1 }, General.EnemyHP);
		Assert.Equal(new BigInteger[] { 2 }, General.EnemyPrise);
		Assert.Equal(new BigInteger[] { 3 }, General.EnemyPay);
		Assert.Equal(new[] { 6 }, General.EnemyOpen);
	}

	[Fact]
	public void DimensionMoveResetsProgressOnce () {
		Scene.Start("Loading");
		Scene.Sql("insert into Hero_master(id, Lv) values(1, 1)");
		Scene.Sql("insert into Party_master(id, name, p1) values(1, 'A', 1)");
		Scene.Sql("insert into Quest_master(id, Go, GoParty, Return) values(1, 1, 1, '2020/01/01 00:00')");
		Scene.Sql("insert into enemyMasterN values(1, 'slime.png', '1', '2', '3', '4', 0, 1, 1), (2, 'bat.png', '1', '2', '3', '4', 0, 1, 1)");
		// The play tables exist before Loading runs here, so the updates below can set Lv 9 and
		// Weapon 4 as the progress that the move must wipe.
		Scene.Tables();
		Scene.Sql("update Hero set Lv=9, Weapon=4");
		// The flag asks Loading to reset progress. The asserts expect it back at 0 afterwards, so
		// the reset happens once.
		PlayerPrefs.SetInt("dimengeonMove", 1);
		PlayerPrefs.SetString("Money", "500");
		PlayerPrefs.SetString("Exp", "70");
		LoadingScene();

		Scene.Run(2);

		// Lv falls back to the master's 1 and Weapon to 0. Of the two enemies, only the first
		// stays open.
		Assert.Equal(1, Scene.Int("select Lv from Hero"));
		Assert.Equal(0, Scene.Int("select Weapon from Hero"));
		Assert.Equal(0, Scene.Int("select p1 from Party"));
		Assert.Equal(0, Scene.Int("select Go from Quest"));
		Assert.Equal(new[] { 1, 0 }, General.EnemyOpen);
		Assert.Equal(0, General.Money);
		Assert.Equal(0, General.Exp);
		Assert.Equal("0", PlayerPrefs.GetString("Money"));
		Assert.Equal(0, PlayerPrefs.GetInt("dimengeonMove"));
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void InitialTableRefusesANameThatIsNotOneWord () {
		Scene.Start("Loading");
		Text text = Scene.Text("Canvas/Text");

		// The name holds spaces and a semicolon, so it is not one word. The error line echoes it
		// back.
		General.InitialTable("Hero; drop table Quest_master");

		Assert.Equal("DataBase Check Faild Hero; drop table Quest_master", text.text);
		// Quest_master was empty to begin with, so a count of 0 shows the table is still there to
		// be counted.
		Assert.Equal(0, Scene.Int("select count(*) from Quest_master"));
	}
}
