// General's public calls, each computed from the database and prefs as its code says.
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GeneralTests {

	[Fact]
	public void StringFormatGroupsDigitsWithUnitsAndCutsToEightDigits () {
		Assert.Equal("0", General.StringFormat(0));
		Assert.Equal("1k172", General.StringFormat(1172));
		Assert.Equal("10k000", General.StringFormat(10000));
		Assert.Equal("12M345k678", General.StringFormat(12345678));
		Assert.Equal("123M456k", General.StringFormat(123456789));
		Assert.Equal("123Y456Z", General.StringFormat(new BigInteger("123456" + new string('0', 21))));
		// The units end at Y, so from 10^27 on the value shows as infinite.
		Assert.Equal("∞", General.StringFormat(new BigInteger("1" + new string('0', 27))));
		Assert.Equal("∞", General.StringFormat(new BigInteger("1" + new string('0', 71)) + 1));
	}

	[Fact]
	public void RoopRaisesByTheRateOnceALoopAfterTheFirst () {
		Assert.Equal(1000, General.roop(1000, 1, 1.5f));
		Assert.Equal(1000, General.roop(1000, 0, 1.5f));
		Assert.Equal(2250, General.roop(1000, 3, 1.5f));
		// Each step truncates: 250, 300, 360, 432, 518.
		Assert.Equal(518, General.roop(250, 5, 1.2f));
	}

	[Fact]
	public void GetStatusScalesGearThenSkillsThenDimension () {
		Scene.Start("main");
		Scene.Sql("insert into Hero_master(id, Lv, Atk, Def, Sch, Weapon, Helm, Armor, Shoes, Globe, Accesory) values(1, 1, 5, 3, 7, 1, 2, 3, 4, 5, 6), (2, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0)");
		Scene.Sql("insert into weapon_master(id, attack) values(1, 20)");
		Scene.Sql("insert into helm_master(id, defence) values(1, 10)");
		Scene.Sql("insert into armor_master(id, defence) values(1, 5)");
		Scene.Sql("insert into shoes_master(id, defence) values(1, 3)");
		Scene.Sql("insert into globe_master(id, defence) values(1, 2)");
		Scene.Sql("insert into item_master(id, type, typeid, lv, plus, skillid) values(1, 7, 1, 1, 5, 0), (2, 1, 1, 1, 0, 0), (3, 2, 1, 1, 1, 0), (4, 4, 1, 1, 0, 0), (5, 5, 1, 1, 1, 0), (6, 6, 1, 1, 0, 2)");
		Scene.Sql("insert into skill_master(id, atk, def, sch) values(1, 10, 4, 0), (2, 6, 0, 2)");
		Scene.Sql("insert into hero_skill values(1, 1, 2)");
		Scene.Sql("insert into Party_master(id, p1, p2) values(0, 2, 1), (1, 1, 0)");
		Scene.Tables();
		General.Dimengeion = 2;

		General.GetStatus(1);

		// Gear: weapon 20+5 (125%), helm 10 and armor 5+1 (116%), shoes 3 and globe 2+1 (106%).
		// Skills: 10 at lv 2 gives 25 atk and 10 def; the ring (lv 1) adds its skill's 6 atk and
		// 2 sch at lv 1, rounded to 11 and 4. Dimension 2 gives 110%. Each step truncates.
		Assert.Equal(935, General.atk);
		Assert.Equal(420, General.def);
		Assert.Equal(848, General.sch);

		// GetHeroAttack sums the members of the party asked for: hero 2 adds 110 to each stat.
		General.GetHeroAttack(0);
		Assert.Equal(935 + 110, General.atk);
		Assert.Equal(848 + 110, General.sch);
		General.GetHeroAttack(1);
		Assert.Equal(935, General.atk);
		General.Dimengeion = 0;
	}

	static void GuildParties () {
		Scene.Sql("insert into Hero_master(id, Lv, Skill1Lv, Skill2Lv, Accesory) values(1, 1, 2, 3, 1), (2, 1, 0, 0, 0), (3, 1, 0, 0, 0), (4, 1, 1, 0, 0)");
		Scene.Sql("insert into item_master(id, type, skilllv) values(1, 6, 4)");
		Scene.Sql("insert into guild_hero_master values(1, 1), (2, 1), (3, 1), (4, 2)");
		Scene.Sql("insert into Party_master(id, p1, p2, p3, p4) values(0, 1, 2, 4, 0), (1, 1, 2, 3, 0), (2, 1, 4, 0, 0)");
		Scene.Tables();
	}

	[Fact]
	public void GuildBonusIsFourPercentForEachMemberOfASharedGuild () {
		Scene.Start("main");
		GuildParties();

		Assert.Equal(108, General.GuildBonus(0));
		Assert.Equal(112, General.GuildBonus(1));
		Assert.Equal(100, General.GuildBonus(2));
	}

	[Fact]
	public void SpecialAttackRateAddsSkillLevelsTheRingAndTheMainPartysGuild () {
		Scene.Start("main");
		GuildParties();

		// Skills 2+3 and the ring's 4; hero 2 shares guild 1 in the main party: 2 members, +10.
		Assert.Equal(19, General.SPAttackRate(1));
		// Hero 4 is the only one of guild 2 in the main party.
		Assert.Equal(1, General.SPAttackRate(4));
		// With an empty main party there is no guild mate to count.
		Scene.Sql("update Party set p1=0, p2=0, p3=0 where id=0");
		Assert.Equal(9, General.SPAttackRate(1));
	}

	[Fact]
	public void ItemAchievementFiresOnlyAtTheExactCount () {
		Scene.Start("main");
		for (int id = 1; id <= 10; id++) {
			Scene.Sql("insert into weapon_master(id) values(?)", id);
		}
		Scene.Sql("insert into helm_master(id) values(1)");
		Scene.Sql("insert into accesory_master(id) values(1)");
		Scene.Tables();

		Assert.Equal(new[] { 5, 0, 0, 0, 0, 0, 0, 0, 0, 6 }, Enumerable.Range(1, 10).Select(id => General.GetItemAchievement(7, id)));
		Assert.Equal(12, General.GetItemAchievement(1, 1));
		Assert.Equal(0, General.GetItemAchievement(6, 1));
		Assert.Equal(0, Scene.Int("select Get from accesory"));
		Assert.Equal(10, Scene.Int("select count(*) from weapon where Get=1"));
	}

	[Fact]
	public void PrefsLoadDefaultsAndKeepWhatIsSaved () {
		Scene.Start("main");
		PlayerPrefs.SetInt("BGM", 0);
		PlayerPrefs.SetInt("AutoSellRank", 0);
		General.LoadPrefs();
		Assert.Equal(0, General.Money);
		Assert.Equal(0, General.BGM);
		Assert.Equal(1, General.SE);
		Assert.Equal(1, General.Push);
		Assert.Equal(0, General._EventScene);
		Assert.True(PlayerPrefs.HasKey("Event"));

		BigInteger money = new BigInteger("123456789012345678901234567890");
		General.Money = money;
		General.Exp = 42;
		General.AutoSellRank = 3;
		General.SavePrefs();
		General.Money = 0;
		General.Exp = 0;
		General.AutoSellRank = 0;
		Host.Reset("main");
		General.LoadPrefs();
		Assert.Equal(money, General.Money);
		Assert.Equal(42, General.Exp);
		Assert.Equal(3, General.AutoSellRank);

		// The score labels follow AddMoney and AddExp where the scene has them.
		Text gold = Scene.Text("Score/txtGold");
		General.AddMoney(-money + 1000);
		General.AddExp(8);
		Assert.Equal(1000, General.Money);
		Assert.Equal("1k000", gold.text);
		Assert.Equal(50, General.Exp);
	}
}
