// J2 quest board, J5 quest confirm and dispatch, J6 quest completion and drops.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests {

	static string Label (string path) {
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	static void QuestBoard () {
		Scene.Add<QuestMenuBase>("QuestMenu");
		Scene.Text("Canvas/Text");
		GameObject row = Scene.Prefab("QuestRow");
		row.AddComponent<QuestMenu>();
		foreach (string label in new[] { "QuestNum", "QuestTitle", "QuestTime", "RetuenDate", "QuestRANK", "QuestAction" }) {
			Scene.Text(row, label);
		}
		Scene.Make(row, "HeroArray");
		GameObject walker = Scene.Prefab("Prefab/QuestMoveHero");
		walker.AddComponent<Image>();
		walker.AddComponent<QuestCharAmination>();
		Scene.Set(Scene.Add<QuestScrollController>("Canvas/Scroll/Content"), "prefab", row.transform);
	}

	[Fact]
	public void BoardShowsEachQuestAndFinishesOneWhoseReturnHasPassed () {
		Scene.Start("quest");
		Scene.Sql("insert into Hero_master(id, Lv) values(1, 1), (2, 1)");
		Scene.Sql("insert into Party_master(id, name, p1) values(1, '', 1), (2, '', 2)");
		Scene.Sql("insert into Quest_master values(1, 'Cave', '00:10:00', 0, 0, '', 1)");
		Scene.Sql("insert into Quest_master values(2, 'Tower', '01:00:00', 1, 1, '2020/01/01 00:00', 2)");
		Scene.Sql("insert into Quest_master values(3, 'Sea', '02:00:00', 1, 2, '2999/01/01 00:00', 3)");
		Scene.Tables();
		Scene.Heroes(2);
		QuestBoard();

		Scene.Run(2);

		Assert.Equal("Cave", Label("Canvas/Scroll/Content/1/QuestTitle"));
		Assert.Equal("Time required:00:10:00", Label("Canvas/Scroll/Content/1/QuestTime"));
		Assert.Equal("QUEST RANK ☆1", Label("Canvas/Scroll/Content/1/QuestRANK"));
		Assert.Equal("", Label("Canvas/Scroll/Content/1/QuestAction"));
		Assert.Equal("Return time:2020/01/01 00:00", Label("Canvas/Scroll/Content/2/QuestTime"));
		Assert.NotNull(GameObject.Find("Canvas/Scroll/Content/2/HeroArray/0"));
		Assert.Equal("Quest completion!", Label("Canvas/Scroll/Content/2/QuestAction"));
		Assert.Equal(2, Scene.Int("select Go from Quest where id=2"));
		Assert.Equal("During Quest execution", Label("Canvas/Scroll/Content/3/QuestAction"));
		Assert.Equal(1, Scene.Int("select Go from Quest where id=3"));

		// A running quest keeps the board, an idle one leads to its party, a finished one to its report.
		GameObject.Find("Canvas/Scroll/Content/3").GetComponent<QuestMenu>().QuestMenu1();
		Scene.Run(3);
		Assert.Equal("quest", Application.loadedLevelName);
		GameObject.Find("Canvas/Scroll/Content/1").GetComponent<QuestMenu>().QuestMenu1();
		Scene.Run(3);
		Assert.Equal("party", Application.loadedLevelName);
		Assert.True(General.QuestToParty);
		Assert.Equal(new[] { "quest" }, SceneChangeList.SceneChangeArray);

		Host.Reset("quest");
		QuestBoard();
		Scene.Run(2);
		GameObject.Find("Canvas/Scroll/Content/2").GetComponent<QuestMenu>().QuestMenu1();
		Scene.Run(3);
		Assert.Equal("QuestComplite", Application.loadedLevelName);
		Assert.Equal(2, QuestMenuBase.Quest);
		Assert.Empty(Scene.Errors());
	}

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
				Host.Reset("QuestComplite");
				UnityEngine.Random.InitState(seed);
				QuestMenuBase.Quest = quest;
				CompleteScene();
				Scene.Run(1);
				tiers.Add(QuestComplete.num);
			}
			Assert.Equal(Enumerable.Range(1, top), tiers.OrderBy(t => t));
		}
	}
}
