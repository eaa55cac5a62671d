// The quest board, quest confirm and dispatch, quest completion and drops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test begins with Scene.Start, which gives a fresh data folder and clears the game's
/// statics. Within a test, Host.Reset reloads a level between phases. Later phases read Quest and
/// Hero rows written before the reset, and QuestMenuBase.Quest set before it.
/// </summary>
public class QuestTests {

	/// <summary>
	/// Builds the objects the quest board reads: a QuestRow prefab whose Text children are named as
	/// the board looks them up, a QuestMoveHero prefab for the walking party, and a scroll
	/// controller. The controller's private prefab field is set through Scene.Set to the row. The
	/// test calls it again after Host.Reset to rebuild the board for the reloaded level.
	/// </summary>
	static void QuestBoard () {
		Scene.Add<QuestMenuBase>("QuestMenu");
		Scene.Text("Canvas/Text");
		GameObject row = Scene.Prefab("QuestRow");
		row.AddComponent<QuestMenu>();
		// The labels are spelled exactly as the rows' children are found, "RetuenDate" included.
		foreach (string label in new[] { "QuestNum", "QuestTitle", "QuestTime", "RetuenDate", "QuestRANK", "QuestAction" }) {
			Scene.Text(row, label);
		}
		Scene.Make(row, "HeroArray");
		GameObject walker = Scene.Prefab("Prefab/QuestMoveHero");
		walker.AddComponent<Image>();
		walker.AddComponent<QuestCharAmination>();
		// The filled rows appear under Content as children named by quest id, which is how the
		// asserts reach Content/1 to Content/3.
		Scene.Set(Scene.Add<QuestScrollController>("Canvas/Scroll/Content"), "prefab", row.transform);
	}

	[Fact]
	public void BoardShowsEachQuestAndFinishesOneWhoseReturnHasPassed () {
		Scene.Start("quest");
		Scene.Sql("insert into Hero_master(id, Lv) values(1, 1), (2, 1)");
		Scene.Sql("insert into Party_master(id, name, p1) values(1, '', 1), (2, '', 2)");
		// The three quests cover the board's three states: quest 1 is idle with no return time,
		// quest 2 is running with a return already past, and quest 3 is running with a return far
		// ahead.
		Scene.Sql("insert into Quest_master values(1, 'Cave', '00:10:00', 0, 0, '', 1)");
		Scene.Sql("insert into Quest_master values(2, 'Tower', '01:00:00', 1, 1, '2020/01/01 00:00', 2)");
		Scene.Sql("insert into Quest_master values(3, 'Sea', '02:00:00', 1, 2, '2999/01/01 00:00', 3)");
		Scene.Tables();
		Scene.Heroes(2);
		QuestBoard();

		// Two frames let the board build its rows and settle quest 2 before the checks.
		Scene.Run(2);

		Assert.Equal("Cave", Scene.Label("Canvas/Scroll/Content/1/QuestTitle"));
		Assert.Equal("Time required:00:10:00", Scene.Label("Canvas/Scroll/Content/1/QuestTime"));
		Assert.Equal("QUEST RANK ☆1", Scene.Label("Canvas/Scroll/Content/1/QuestRANK"));
		Assert.Equal("", Scene.Label("Canvas/Scroll/Content/1/QuestAction"));
		Assert.Equal("Return time:2020/01/01 00:00", Scene.Label("Canvas/Scroll/Content/2/QuestTime"));
		Assert.NotNull(GameObject.Find("Canvas/Scroll/Content/2/HeroArray/0"));
		Assert.Equal("Quest completion!", Scene.Label("Canvas/Scroll/Content/2/QuestAction"));
		// A quest whose return time has passed is written back with Go=2. Quest 3's return is
		// still ahead, so it stays at 1.
		Assert.Equal(2, Scene.Int("select Go from Quest where id=2"));
		Assert.Equal("During Quest execution", Scene.Label("Canvas/Scroll/Content/3/QuestAction"));
		Assert.Equal(1, Scene.Int("select Go from Quest where id=3"));

		// A running quest keeps the board, an idle one leads to its party, a finished one to its report.
		GameObject.Find("Canvas/Scroll/Content/3").GetComponent<QuestMenu>().QuestMenu1();
		// Three frames leave time for any scene change. The level stays quest because a running
		// quest does not leave the board.
		Scene.Run(3);
		Assert.Equal("quest", Application.loadedLevelName);
		GameObject.Find("Canvas/Scroll/Content/1").GetComponent<QuestMenu>().QuestMenu1();
		Scene.Run(3);
		Assert.Equal("party", Application.loadedLevelName);
		Assert.True(General.QuestToParty);
		// Going to the party screen records quest on SceneChangeArray, the list the party side's
		// Return later empties.
		Assert.Equal(new[] { "quest" }, SceneChangeList.SceneChangeArray);

		// Quest 2 still has Go=2 in the database, so the rebuilt board shows it finished and its
		// button opens the report.
		Host.Reset("quest");
		QuestBoard();
		Scene.Run(2);
		GameObject.Find("Canvas/Scroll/Content/2").GetComponent<QuestMenu>().QuestMenu1();
		Scene.Run(3);
		Assert.Equal("QuestComplite", Application.loadedLevelName);
		// QuestMenuBase.Quest carries the chosen quest id into QuestComplite.
		Assert.Equal(2, QuestMenuBase.Quest);
		Assert.Empty(Scene.Errors());
	}

	/// <summary>
	/// Builds the completion screen. Letter is a Text prefab handed to QuestComplete as compText,
	/// and the success message is laid out under QuestMes as one copy per character. Canvas/failure
	/// exists from the start: a success removes it and a failure keeps it.
	/// </summary>
	static void CompleteScene () {
		Scene.Text("Canvas/Panel/Gold");
		Scene.Text("Canvas/Panel/Exp");
		Scene.Make("Canvas/QuestMes");
		Scene.Make("Canvas/failure");
		Scene.Make("Canvas/Heros");
		GameObject hero = Scene.Prefab("Prefab/AnimHero");
		hero.AddComponent<SpriteRenderer>();
		hero.AddComponent<SpriteAnimation>();
		GameObject letter = Scene.Prefab("Letter");
		letter.AddComponent<Text>();
		Scene.Add<QuestComplete>("Complete").compText = (RectTransform)letter.transform;
	}

	/// <summary>
	/// Sets up one hero with Atk 10, Def 20 and the given search, in party 1. The goparty and rank
	/// lists are indexed from quest 1 at position 0, so every quest uses party 1 with rank 0.
	/// </summary>
	static void QuestParty (int sch) {
		Scene.Sql("insert into Hero_master(id, Lv, Atk, Def, Sch) values(1, 1, 10, 20, ?)", sch);
		Scene.Sql("insert into Party_master(id, name, p1) values(1, '', 1)");
		Scene.Sql("insert into Quest_master values(1, 'Cave', '00:10:00', 2, 1, '2020/01/01 00:00', 0)");
		Scene.Tables();
		Scene.Heroes(1);
		QuestMenuBase.goparty = Enumerable.Repeat(1, 15).ToList();
		QuestMenuBase.rank = Enumerable.Repeat(0, 15).ToList();
	}

	[Fact]
	public void TreasureTierRollsEveryBandOfTheQuestsLevel () {
		Scene.Start("QuestComplite");
		QuestParty(100000000);
		foreach ((int quest, int top) in new[] { (1, 3), (6, 4), (10, 5) }) {
			HashSet<int> tiers = new HashSet<int>();
			for (int seed = 0; seed < 40; seed++) {
				// The seed is set after the reset, just before the scene is built and run, so each
				// roll starts from its own seed.
				Host.Reset("QuestComplite");
				UnityEngine.Random.InitState(seed);
				QuestMenuBase.Quest = quest;
				CompleteScene();
				Scene.Run(1);
				tiers.Add(QuestComplete.num);
			}
			// The sorted set is compared as a sequence, so a missing tier, a 0 or a tier above top
			// all fail.
			Assert.Equal(Enumerable.Range(1, top), tiers.OrderBy(t => t));
		}
	}

	// Heroes 1 and 3 of guild Red in party 1 (bonus 108): Atk 10+20, Def 5+5, Sch 20+30.
	static void ConfirmScene (string time) {
		// With the bonus of 108, the totals become 30×108=3240 attack, 10×108=1080 defence and
		// 50×108=5400 search.
		Scene.Sql("insert into Hero_master(id, Lv, Atk, Def, Sch) values(1, 1, 10, 5, 20), (3, 1, 20, 5, 30)");
		Scene.Sql("insert into guild_hero_master values(1, 1), (3, 1)");
		Scene.Sql("insert into Party_master(id, name, p1, p2) values(1, '', 1, 3)");
		// Only id, Name and Time are given. Time sets the quest length the confirm screen divides.
		Scene.Sql("insert into Quest_master(id, Name, Time) values(1, 'Cave', ?)", time);
		Scene.Tables();
		QuestMenuBase.Quest = 1;
		Party.PageCnt = 1;
		// This leaves the state the party screen leaves behind, one page and party on the change
		// list, for Return to go back to.
		SceneChangeList.SceneChangeArray.Add("party");
		ConfirmObjects();
	}

	/// <summary>
	/// Builds only scene objects, so it can be called again after Host.Reset against the tables
	/// already made. Heroes(3) loads sprites up to hero 3, the party's second member.
	/// </summary>
	static void ConfirmObjects () {
		Scene.Heroes(3);
		GameObject hero = Scene.Prefab("Prefab/AnimHero");
		hero.AddComponent<SpriteRenderer>();
		hero.AddComponent<SpriteAnimation>();
		foreach (string label in new[] { "Canvas/returnSec", "Canvas/Time", "Canvas/btnConfirmAds/Text" }) {
			Scene.Text(label);
		}
		Scene.Add<Button>("Canvas/btnConfirmAds");
		Scene.Make("Canvas/PartyFrame/Heros");
		GameObject confirm = Scene.Make("Confirm");
		foreach (string label in new[] { "Atk", "Def", "Sch" }) {
			Scene.Text(confirm, label);
		}
		confirm.AddComponent<QuestConfirm>();
		Scene.Add<ConfirmButton>("Canvas/btnConfirm");
	}

	static DateTime Return (string text) {
		// Reads the minute-precision time the screen shows. Any other shape throws
		// FormatException.
		return DateTime.ParseExact(text, "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The shown time drops the seconds, so it can be up to a minute early. For example, an exact
	/// return of 12:39:37 shows as 12:39. The window allows two minutes before now+span, up to
	/// now+span.
	/// </summary>
	static void AssertReturnIn (TimeSpan span, string text) {
		Assert.InRange(Return(text), DateTime.Now + span - TimeSpan.FromMinutes(2), DateTime.Now + span);
	}

	[Fact]
	public void ConfirmShowsTheTotalsAndSendsTheParty () {
		Scene.Start("QuestConfirm");
		ConfirmScene("01:00:00");

		Scene.Run(1);

		// The labels show the party totals times the guild bonus, for example attack
		// (10+20)×108=3240.
		Assert.Equal("Attack：3240", Scene.Label("Confirm/Atk"));
		Assert.Equal("Defence：1080", Scene.Label("Confirm/Def"));
		Assert.Equal("Search：5400", Scene.Label("Confirm/Sch"));
		// Search 54 divides the hour by 1.54.
		Assert.Equal("2337", Scene.Label("Canvas/returnSec"));
		// The label starts with "Quest End Time： " with a full-width colon. Stripping it leaves
		// the time to parse. The seconds come from 3600/1.54 ≈ 2337.7, cut to 2337.
		AssertReturnIn(TimeSpan.FromSeconds(2337), Scene.Label("Canvas/Time").Replace("Quest End Time： ", ""));
		Assert.NotNull(GameObject.Find("Canvas/PartyFrame/Heros/3"));
		Assert.True(GameObject.Find("Canvas/btnConfirmAds").GetComponent<Button>().interactable);

		ConfirmButton button = GameObject.Find("Canvas/btnConfirm").GetComponent<ConfirmButton>();
		// Confirm stores Go=1, party 1 and ReturnDate in the Quest row, and logs a notification
		// carrying the same 2337 seconds.
		button.Confirm();
		DataRow quest = Scene.Sql("select * from Quest where id=1").Rows[0];
		Assert.Equal(1, quest["Go"]);
		Assert.Equal(1, quest["GoParty"]);
		Assert.Equal(QuestConfirm.ReturnDate, quest["Return"]);
		Assert.Contains(Host.Log, l => l.Contains("sendNotification") && l.Contains("2337"));
		// The move back to the board only happens after several frames.
		Scene.Run(15);
		Assert.Equal("quest", Application.loadedLevelName);

		// A skipped ad changes nothing; a watched one takes 30% off the time and sends the party.
		Host.Reset("QuestConfirm");
		ConfirmObjects();
		Scene.Run(1);
		// Advertisement.Result decides what ShowAds reports. It is set back to Finished straight
		// after the call, so the next ShowAds counts as watched.
		Advertisement.Result = ShowResult.Skipped;
		GameObject.Find("Canvas/btnConfirm").GetComponent<ConfirmButton>().ShowAds();
		Advertisement.Result = ShowResult.Finished;
		Assert.Equal("2337", Scene.Label("Canvas/returnSec"));
		// A skipped ad leaves both the seconds label and the stored return as they were.
		Assert.Equal(quest["Return"], Scene.Sql("select Return from Quest where id=1").Rows[0]["Return"]);
		GameObject.Find("Canvas/btnConfirm").GetComponent<ConfirmButton>().ShowAds();
		// 30% off gives 2337×0.7 ≈ 1635.9, cut to 1635. The new return is written to the Quest
		// row.
		Assert.Equal("1635", Scene.Label("Canvas/returnSec"));
		AssertReturnIn(TimeSpan.FromSeconds(1635), (string)Scene.Sql("select Return from Quest where id=1").Rows[0]["Return"]);

		// Return goes back to the party screen.
		Host.Reset("QuestConfirm");
		// The change list goes back to the single party entry, so the check that Return empties it
		// does not depend on earlier phases.
		SceneChangeList.SceneChangeArray.Clear();
		SceneChangeList.SceneChangeArray.Add("party");
		ConfirmObjects();
		Scene.Run(1);
		GameObject.Find("Canvas/btnConfirm").GetComponent<ConfirmButton>().Return();
		Scene.Run(3);
		Assert.Equal("party", Application.loadedLevelName);
		Assert.Equal(1, Party.ReturnFlg);
		Assert.Empty(SceneChangeList.SceneChangeArray);
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void HeldBackKeyGoesBackOnce () {
		Scene.Start("QuestConfirm");
		ConfirmScene("01:00:00");
		// The back key is only checked on Android. Scene.Start sets LinuxPlayer.
		Application.platform = RuntimePlatform.Android;
		Host.Key(KeyCode.Escape, true);

		// The key stays held across all four frames. The test checks that the screen went back
		// only once: the level is party, the list is empty, and nothing threw.
		Scene.Run(4);

		Assert.Equal("party", Application.loadedLevelName);
		Assert.Empty(SceneChangeList.SceneChangeArray);
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void ReturnIsAtLeastAMinuteAwayWithOrWithoutAnAd () {
		Scene.Start("QuestConfirm");
		ConfirmScene("00:00:30");
		Scene.Run(1);

		// 30 s divided by 1.54 is about 19.5 s, yet the return is still a minute away.
		AssertReturnIn(TimeSpan.FromMinutes(1), QuestConfirm.ReturnDate);
		GameObject.Find("Canvas/btnConfirm").GetComponent<ConfirmButton>().ShowAds();
		// 30% off leaves about 13.6 s, shown as 13, while the return stays a minute out.
		Assert.Equal("13", Scene.Label("Canvas/returnSec"));
		AssertReturnIn(TimeSpan.FromMinutes(1), QuestConfirm.ReturnDate);

		// A search total beyond 32 bits still gives a return time.
		Host.Reset("QuestConfirm");
		// Both heroes at 30000000 give (60000000)×108 = 6480000000, above int.MaxValue.
		Scene.Sql("update Hero set Sch=30000000");
		ConfirmObjects();
		Scene.Run(1);
		// The divisor becomes so large that the seconds cut to 0, and the return still lands a
		// minute ahead.
		Assert.Equal("0", Scene.Label("Canvas/returnSec"));
		AssertReturnIn(TimeSpan.FromMinutes(1), Scene.Label("Canvas/Time").Replace("Quest End Time： ", ""));
	}

	[Fact]
	public void CompletionPaysTheQuestAndFreesIt () {
		Scene.Start("QuestComplite");
		QuestParty(100000000);
		QuestMenuBase.Quest = 1;
		CompleteScene();

		Scene.Run(16);

		// Quest 1 pays 100 and the party's attack 1000 (exp: 100 and defence 2000), 80% to 119%.
		Assert.InRange(int.Parse("" + General.Money), 880, 1309);
		// Reading through the string form means int.Parse works whatever type the value has.
		// Worked bounds: gold is (100+1000)×0.8=880 to ×1.19=1309, and exp is (100+2000)×0.8=1680
		// to ×1.19=2499.
		Assert.InRange(int.Parse("" + General.Exp), 1680, 2499);
		Assert.Equal(General.StringFormat(General.Money) + " Gold", Scene.Label("Canvas/Panel/Gold"));
		Assert.Equal(General.StringFormat(General.Exp) + " Exp", Scene.Label("Canvas/Panel/Exp"));
		// "0,0," means Go and GoParty are cleared and Return is empty.
		Assert.Equal("0,0,", string.Join(",", Scene.Sql("select Go, GoParty, Return from Quest where id=1").Rows[0].Values));
		Assert.Null(GameObject.Find("Canvas/failure"));
		// Each character of the message is its own Text child. Joining them rebuilds the sentence.
		Assert.Equal("Quest Success!", string.Concat(GameObject.Find("Canvas/QuestMes").transform.Cast<Transform>().Select(t => t.GetComponent<Text>().text)));
		Assert.NotNull(GameObject.Find("Canvas/Heros/1"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void FailurePaysAThirdAndLowersTheTierByTwo () {
		Scene.Start("QuestComplite");
		QuestParty(0);
		QuestMenuBase.rank[0] = 14;
		// Search 0 and rank 14 make a failure possible. The loop stops at the first seed that
		// leaves Canvas/failure in place, and each try resets money so only that run's pay counts.
		for (int seed = 0; seed < 50 && GameObject.Find("Canvas/failure") == null; seed++) {
			Host.Reset("QuestComplite");
			UnityEngine.Random.InitState(seed);
			General.Money = 0;
			QuestMenuBase.Quest = 1;
			CompleteScene();
			Scene.Run(1);
		}

		Assert.Null(GameObject.Find("Canvas/QuestMes"));
		// A third of the success range, 293 to 436.
		Assert.InRange(int.Parse("" + General.Money), 880 / 3, 1309 / 3);
		// Quest 1 rolls tiers 1 to 3, so two lower leaves at most 1, and nothing below 0 is
		// accepted.
		Assert.InRange(QuestComplete.num, 0, 1);
	}

	// Every kind of equipment in ranks 0 to 3, so any roll of quest 1 finds one.
	static void Drops () {
		string[] tables = { "helm", "armor", "shield", "shoes", "globe", "accesory" };
		for (int rank = 0; rank < 4; rank++) {
			foreach (string table in tables) {
				// Each rank gets id rank+1. Defence 7 and attack 9 are the values the ItemNum
				// checks expect.
				Scene.Sql("insert into " + table + "_master(id, name, src, defence, rank) values(?, ?, 'x.png', 7, ?)", rank + 1, table + rank, rank);
			}
			Scene.Sql("insert into weapon_master(id, name, src, attack, rank) values(?, ?, 'x.png', 9, ?)", rank + 1, "weapon" + rank, rank);
		}
		Scene.Tables();
		Scene.Prefab("Prefab/msgCanvas");
		Scene.Text("Canvas/Panel/item");
		GameObject row = Scene.Prefab("DropRow");
		QuestGetItem drop = row.AddComponent<QuestGetItem>();
		foreach (string field in new[] { "ItemName", "ItemNum", "id" }) {
			// The row's Text children fill QuestGetItem's private fields by name.
			Scene.Set(drop, field, Scene.Text(row, field));
		}
		Scene.Set(drop, "uiIcon", Scene.Add<Image>(row, "icon"));
		// Dropped items are listed as copies of this row, named Drops/0, Drops/1 and so on.
		Scene.Add<QuestGetItemContoller>("Canvas/Panel/Drops").p = (RectTransform)row.transform;
		QuestMenuBase.Quest = 1;
	}

	[Fact]
	public void DropsAreStoredAndListed () {
		Scene.Start("QuestComplite");
		Drops();
		General.AutoSellFlg = 0;
		// Tier 4 yields four items, all kept since auto-sell is off.
		QuestComplete.num = 4;

		Scene.Run(2);

		Assert.Equal("Earn 4 Items!", Scene.Label("Canvas/Panel/item"));
		DataTable items = Scene.Sql("select type, typeid, lv from item order by id");
		// The stored items, in id order, match the controller's type and id arrays position by
		// position.
		Assert.Equal(QuestGetItemContoller.itemTypeNum, items.Rows.Select(r => (int)r["type"]));
		Assert.Equal(QuestGetItemContoller.itemid, items.Rows.Select(r => (int)r["typeid"]));
		// The tag is picked by type. Type 7 rows show the weapon's Attack:9, type 6 rows show
		// Skill:, and the others show Defence:7.
		string[] tags = { "", "H", "Ar", "S", "L", "G", "Ac", "W" };
		for (int i = 0; i < 4; i++) {
			int type = QuestGetItemContoller.itemTypeNum[i];
			Assert.Equal("【" + tags[type] + "】" + QuestGetItemContoller.itemName[i] + " Lv:1", Scene.Label("Canvas/Panel/Drops/" + i + "/ItemName"));
			Assert.StartsWith(type == 7 ? "Attack:9" : type == 6 ? "Skill:" : "Defence:7", Scene.Label("Canvas/Panel/Drops/" + i + "/ItemNum"));
			Assert.Equal(1, Scene.Int("select Get from " + QuestGetItemContoller.itemType[i] + " where id=?", QuestGetItemContoller.itemid[i]));
		}
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void ARollWithNoSuchItemGivesOneItemFewer () {
		Scene.Start("QuestComplite");
		Drops();
		// Only the game's weapon table is emptied, so any weapon roll finds nothing and drops out
		// of the count of 12.
		Scene.Sql("delete from weapon");
		General.AutoSellFlg = 0;
		QuestComplete.num = 12;

		Scene.Run(2);

		Assert.InRange(QuestGetItemContoller.max, 1, 11);
		Assert.Equal(QuestGetItemContoller.max, Scene.Int("select count(*) from item"));
		Assert.DoesNotContain(7, QuestGetItemContoller.itemTypeNum);
		Assert.Equal("Earn " + QuestGetItemContoller.max + " Items!", Scene.Label("Canvas/Panel/item"));
		// The listed rows stay packed, so the last one sits at max-1.
		Assert.NotNull(GameObject.Find("Canvas/Panel/Drops/" + (QuestGetItemContoller.max - 1) + "/ItemName"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void AutoSellSellsTheCoveredRanksButKeepsAccessories () {
		Scene.Start("QuestComplite");
		Drops();
		General.AutoSellFlg = 1;
		// Rank 2 sells items of rank 0 and 1. Type 6 is never sold.
		General.AutoSellRank = 2;
		General.Money = 0;
		QuestComplete.num = 12;

		Scene.Run(1);

		List<int> kept = new List<int>();
		int paid = 0;
		for (int i = 0; i < 12; i++) {
			bool sold = QuestGetItemContoller.itemRank[i] <= 1 && QuestGetItemContoller.itemTypeNum[i] != 6;
			Assert.Equal(sold, QuestGetItemContoller.itemName[i].EndsWith("(Sale)"));
			if (sold) {
				// The sale price is 250 plus 50 per rank, for example 250 at rank 0 and 300 at
				// rank 1.
				paid += 250 + 50 * QuestGetItemContoller.itemRank[i];
			} else {
				kept.Add(QuestGetItemContoller.itemTypeNum[i]);
			}
		}
		Assert.Contains(6, kept);
		// Only the kept items are stored, in roll order.
		Assert.Equal(kept, Scene.Sql("select type from item order by id").Rows.Select(r => (int)r["type"]));
		Assert.Equal(paid, General.Money);
	}
}
