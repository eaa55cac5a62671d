// The party screen (pages) and the party builder (drag and drop).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartyTests {

	/// <summary>
	/// Reads p1 to p5 of one Party row as a comma list such as 1,3,0,0,0, with 0 for an empty slot.
	/// </summary>
	static string Members (int party) {
		return string.Join(",", Scene.Sql("select p1, p2, p3, p4, p5 from Party where id=?", party).Rows[0].Values);
	}

	// Heroes 1..4: 1 and 3 of guild Red, 2 and 4 of guild Blue, Atk 10, 30, 20, 5.
	static void Guilds () {
		Scene.Sql("insert into Hero_master(id, Lv, Atk) values(1, 1, 10), (2, 1, 30), (3, 1, 20), (4, 1, 5)");
		Scene.Sql("insert into guild_Name_master values(1, 'Red'), (2, 'Blue')");
		Scene.Sql("insert into guild_hero_master values(1, 1), (2, 2), (3, 1), (4, 2)");
		Scene.Sql("insert into Quest_master values(1, 'Cave', '00:10:00', 1, 2, '2999/01/01 00:00', 0)");
	}

	/// <summary>
	/// The effect_up prefab that marks guild mates. The same instance is handed to each party
	/// component as Pup.
	/// </summary>
	static RectTransform Effect () {
		return (RectTransform)Scene.Prefab("Prefab/effect_up").transform;
	}

	/// <summary>
	/// A message panel prefab whose text names the guild of a newly formed pair.
	/// </summary>
	static void MessagePanel () {
		Scene.Make("PanelCanvas");
		GameObject message = Scene.Prefab("Prefab/MsgPanel");
		message.AddComponent<PartyMsgPanel>();
		Scene.Text(message, "Text");
	}

	/// <summary>
	/// Builds the paged screen: a Page prefab for the parties under Canvas/ScrollView/content, a
	/// HeroRow prefab for the roster under Canvas 1, the hero description, the hero panel, the send
	/// button and the swipe area.
	/// </summary>
	static void PartyScreen () {
		RectTransform effect = Effect();
		Scene.Make("tutorial_main/PartyDescription");
		GameObject page = Scene.Prefab("Page");
		Scene.Make(page, "Heros");
		foreach (string label in new[] { "MSG", "PartyName", "PartyStyle" }) {
			Scene.Text(page, label);
		}
		Scene.Set(Scene.Add<PartyFrameController>("Canvas/ScrollView/content"), "prefab", page.transform);
		GameObject row = Scene.Prefab("HeroRow");
		Scene.Text(row, "Pt");
		Scene.Text(row, "Lv");
		Scene.Add<Image>(row, "ButtonHero");
		Scene.Add<PartyHero>(row, "ButtonHero").Pup = effect;
		Scene.Set(Scene.Add<PartyScrollController>("Canvas 1/ScrollView/Content"), "prefab", row.transform);
		Scene.Add<Image>("Canvas 1/HeroDesc");
		Scene.Text("Canvas 1/HeroDesc/Text");
		GameObject panel = Scene.Prefab("Prefab/PAnimHero");
		panel.AddComponent<SpriteRenderer>();
		panel.AddComponent<SpriteAnimation>();
		panel.AddComponent<BoxCollider2D>();
		panel.AddComponent<PartyHeroOut>().Pup = effect;
		MessagePanel();
		Scene.Add<Button>("PartyCndButton/condition");
		Scene.Add<PartyCondButton>("PartyCndButton/condition");
		Scene.Add<PartyFrameMove>("Swipe");
		Scene.Add<Party>("Party").Pup = effect;
	}

	[Fact]
	public void PartyScreenPagesTapsLongPressSwipeAndSend () {
		Scene.Start("party");
		Guilds();
		// Three parties with one hero each: page 0 holds hero 1, page 1 hero 2 and page 2 hero 4.
		Scene.Sql("insert into Party_master(id, name, p1) values(0, '', 1), (1, '', 2), (2, '', 4)");
		// Hero 5 of Blue is not hired (Lv 0), hero 6 of Blue is.
		Scene.Sql("insert into Hero_master(id, Lv) values(5, 0), (6, 1)");
		Scene.Sql("insert into guild_hero_master values(5, 2), (6, 2)");
		Scene.Tables();
		Scene.Heroes(6);
		// Quest 1 is under way with party 2, so page 2 is locked and shows the quest message.
		SceneChangeList.SceneChangeArray.Add("quest");
		Party.ReturnFlg = 0;
		QuestMenuBase.Quest = 1;
		QuestMenuBase.go = new List<int> { 1 };
		QuestMenuBase.goparty = new List<int> { 2 };
		PartyScreen();

		Scene.Run(2);

		Assert.Equal(1, Party.PageCnt);
		Assert.NotNull(GameObject.Find("Canvas/ScrollView/content/0/Heros/1"));
		Assert.NotNull(GameObject.Find("Canvas/ScrollView/content/1/Heros/2"));
		Assert.NotNull(GameObject.Find("Canvas/ScrollView/content/2/Heros/4"));
		Assert.Equal("During Quest starting", Scene.Label("Canvas/ScrollView/content/2/MSG"));
		// Heroes 1, 2 and 4 sit in parties and read Using; hero 3 is free.
		Assert.Equal(new[] { "Using", "Using", "", "Using" }, new[] { 1, 2, 3, 4 }.Select(h => Scene.Label("Canvas 1/ScrollView/Content/" + h + "/Pt")));

		// A tap adds hero 3 to page 0, beside its guild mate hero 1; a second tap takes it out.
		Party.PageCnt = 0;
		PartyHero hero3 = GameObject.Find("Canvas 1/ScrollView/Content/3/ButtonHero").GetComponent<PartyHero>();
		hero3.OnPointerDown(null);
		hero3.OnPointerUp(null);
		Scene.Run(1);
		Assert.Equal("1,3,0,0,0", Members(0));
		// The Red message and the effect on both Red heroes show that the pair was found.
		Assert.Equal(0, General.partyID[2]);
		Assert.Equal("Red", Scene.Label("PanelCanvas/MsgPanel/Text"));
		Assert.NotNull(GameObject.Find("Canvas/ScrollView/content/0/Heros/1/effect_up"));
		Assert.NotNull(GameObject.Find("Canvas/ScrollView/content/0/Heros/3/effect_up"));
		hero3.OnPointerDown(null);
		hero3.OnPointerUp(null);
		Scene.Run(1);
		Assert.Equal("1,0,0,0,0", Members(0));
		Assert.Equal("", Scene.Label("Canvas 1/ScrollView/Content/3/Pt"));

		// A party on a quest can't be changed, by a tap or by a click on its hero.
		Party.PageCnt = 2;
		// Page 2 is on a quest, so neither the tap nor a click on hero 4 changes it.
		hero3.OnPointerDown(null);
		hero3.OnPointerUp(null);
		// The page is moved to x 4000 so the click lands on its hero. Page 1, moved to x 2000, is
		// not on a quest, and the same click empties it.
		GameObject.Find("Canvas/ScrollView/content/2").transform.position = new Vector3(4000, 0);
		Scene.Click(4000, 0);
		Assert.Equal("4,0,0,0,0", Members(2));
		Party.PageCnt = 1;
		GameObject.Find("Canvas/ScrollView/content/1").transform.position = new Vector3(2000, 0);
		Scene.Click(2000, 0);
		Assert.Equal("0,0,0,0,0", Members(1));

		// After five seconds of play, a tap held 0.6 seconds still adds hero 3.
		Party.PageCnt = 0;
		Scene.Run(50);
		hero3.OnPointerDown(null);
		// Thirty frames of 0.02 seconds make up the hold, and the release must still count as a
		// tap.
		for (int i = 0; i < 30; i++) {
			Host.Frame(0.02f);
		}
		hero3.OnPointerUp(null);
		Scene.Run(1);
		Assert.Equal("1,3,0,0,0", Members(0));

		// While the screen takes no press, a tap adds no one.
		PartyHero hero2 = GameObject.Find("Canvas 1/ScrollView/Content/2/ButtonHero").GetComponent<PartyHero>();
		Party.onCondition = 1;
		hero2.OnPointerDown(null);
		hero2.OnPointerUp(null);
		// The condition is set back to 0 at once so that the later taps are taken.
		Party.onCondition = 0;
		Assert.Equal("1,3,0,0,0", Members(0));

		// Hero 6's row follows the unhired hero 5's gap; with hero 2 it forms a Blue pair beside
		// the Red one, and the message names Blue.
		Assert.Null(GameObject.Find("Canvas 1/ScrollView/Content/5"));
		PartyHero hero6 = GameObject.Find("Canvas 1/ScrollView/Content/6/ButtonHero").GetComponent<PartyHero>();
		hero2.OnPointerDown(null);
		hero2.OnPointerUp(null);
		hero6.OnPointerDown(null);
		hero6.OnPointerUp(null);
		Scene.Run(1);
		// Hero 2 fills slot 3 and hero 6 slot 4, giving the Red pair 1 and 3 and the Blue pair 2
		// and 6.
		Assert.Equal("1,3,2,6,0", Members(0));
		Assert.Equal("Blue", Scene.Label("PanelCanvas/MsgPanel/Text"));

		// A long press shows hero 4's guild and jumps to its page.
		Party.PageCnt = 0;
		PartyHero hero4 = GameObject.Find("Canvas 1/ScrollView/Content/4/ButtonHero").GetComponent<PartyHero>();
		hero4.OnPointerDown(null);
		// Sixty runs with the press held make a long press. Hero 4 sits on page 2, so the screen
		// jumps there.
		Scene.Run(60);
		Assert.Equal("所属ギルド [Blue]", Scene.Label("Canvas 1/HeroDesc/Text"));
		Assert.Equal(2, Party.PageCnt);
		hero4.OnPointerUp(null);

		// A swipe to the right goes back a page.
		Host.Mouse(500, 500, true);
		Host.Frame();
		Host.Mouse(600, 500, true);
		Host.Frame();
		Host.Mouse(600, 500, false);
		Scene.Run(6);
		Assert.Equal(1, Party.PageCnt);

		// The send button leads to QuestConfirm for an idle quest party only.
		PartyCondButton send = GameObject.Find("PartyCndButton/condition").GetComponent<PartyCondButton>();
		Party.PageCnt = 2;
		// Page 2's party is on a quest and the level stays party, while page 1 loads QuestConfirm.
		send.condition();
		Scene.Run(3);
		Assert.Equal("party", Application.loadedLevelName);
		Party.PageCnt = 1;
		send.condition();
		Scene.Run(3);
		Assert.Equal("QuestConfirm", Application.loadedLevelName);
		Assert.Empty(Scene.Errors());
	}

	/// <summary>
	/// Builds the drag-and-drop builder. A Frame prefab has five slots at local x 100 to 500, each
	/// with an Image on layer 8 (Lock) carrying a RemoveParty click target and an effects holder. A
	/// Hero prefab has a draggable sprite, and a sort combo box goes alongside.
	/// </summary>
	static void PartyBuilder () {
		RectTransform effect = Effect();
		Host.Layer(8, "Lock");
		Scene.Make("tutorial_main");
		Scene.Text(Scene.Prefab("Prefab/tutorial/tutorial_party"), "Text");
		Scene.Add<PartyListCreate>("PartyList");
		Scene.Make("Canvas");
		MessagePanel();
		GameObject drag = Scene.Prefab("Prefab/DragHero");
		drag.tag = "PartyCreateView_Hero";
		drag.AddComponent<Image>();
		drag.AddComponent<BoxCollider2D>().isTrigger = true;

		GameObject frame = Scene.Prefab("Frame");
		frame.tag = "PartyCreateView_Frame";
		frame.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
		PartyFrameContent content = frame.AddComponent<PartyFrameContent>();
		foreach (string label in new[] { "PartyName", "MSG", "QuestGoButton/Text" }) {
			Scene.Text(frame, label);
		}
		Scene.Add<Button>(frame, "QuestGoButton");
		Scene.Add<PartyQuestGoButton>(frame, "QuestGoButton");
		Scene.Add<Image>(frame, "BG/Frame");
		Scene.Add<InputField>(frame, "InputField");
		Scene.Add<Button>(frame, "PartyNameChangeButton");
		Scene.Add<PartyNameChange>(frame, "PartyNameChangeButton");
		content.Atk = (RectTransform)Scene.Text(frame, "StatusInfo/Atk").transform;
		content.Def = (RectTransform)Scene.Text(frame, "StatusInfo/def").transform;
		content.Sch = (RectTransform)Scene.Text(frame, "StatusInfo/sch").transform;
		content.Heros = new RectTransform[5];
		for (int i = 1; i <= 5; i++) {
			GameObject slot = Scene.Make(frame, "Heros/" + i);
			slot.transform.localPosition = new Vector3(i * 100, 0);
			slot.AddComponent<PartyHeroAnimation>();
			GameObject image = Scene.Make(slot, "Image");
			image.layer = 8;
			image.AddComponent<Image>();
			image.AddComponent<BoxCollider2D>();
			image.AddComponent<RemoveParty>();
			Scene.Text(image, "id").text = "0";
			Scene.Make(image, "effects");
			content.Heros[i - 1] = (RectTransform)slot.transform;
		}
		// The content holders start asleep and are woken below, after their prefabs have been set.
		Scene.Sleeping<PartyListContent>("PartyCanvas/Scroll/content").PartyList = (RectTransform)frame.transform;

		GameObject hero = Scene.Prefab("Hero");
		foreach (string label in new[] { "Lv", "StatusPanel/Atk", "StatusPanel/def", "StatusPanel/sch", "GuildNamePanel/GuildName", "GuildID" }) {
			Scene.Text(hero, label);
		}
		Scene.Add<Image>(hero, "PartyDragSprite");
		Scene.Add<BoxCollider2D>(hero, "PartyDragSprite");
		Scene.Add<PartyHeroDrugDrop>(hero, "PartyDragSprite");
		Scene.Add<ScrollRect>("HeroCanvas/Scroll");
		Scene.Sleeping<PartyHeroContent>("HeroCanvas/Scroll/content").Hero = (RectTransform)hero.transform;
		Scene.Add<HeroSortCombobox>("Sort").comboBox = Scene.Add<ComboBox>("Sort");

		GameObject.Find("PartyCanvas").transform.Find("Scroll/content").gameObject.SetActive(true);
		GameObject.Find("HeroCanvas/Scroll").transform.Find("content").gameObject.SetActive(true);
		// Frame n at (1000n, 1000), roster hero n at (-1000n, -1000).
		foreach (Transform f in GameObject.Find("PartyCanvas/Scroll/content").transform) {
			// Names are party and hero ids, so frame 0 sits at x 0 and hero 3 at x -3000. Drag and
			// the clicks aim at these spots.
			f.position = new Vector3(1000 * int.Parse(f.name), 1000);
		}
		foreach (Transform h in GameObject.Find("HeroCanvas/Scroll/content").transform) {
			h.position = new Vector3(-1000 * int.Parse(h.name), -1000);
		}
	}

	/// <summary>
	/// Presses on the roster hero, moves onto the frame and releases there, then runs twice for the
	/// drop to take effect.
	/// </summary>
	static void Drag (int hero, int frame) {
		Host.Mouse(-1000 * hero, -1000, true);
		Host.Frame();
		Host.Mouse(1000 * frame, 1000, true);
		Host.Frame();
		Host.Mouse(1000 * frame, 1000, false);
		Scene.Run(2);
	}

	[Fact]
	public void PartyBuilderDragsInClicksOutRenamesSortsAndSends () {
		Scene.Start("party");
		Guilds();
		// Party 1 is named Scouts and is empty; party 2 holds hero 2 and is on the quest that
		// Guilds adds.
		Scene.Sql("insert into Party_master(id, name, p1) values(0, '', 1), (1, 'Scouts', 0), (2, '', 2)");
		Scene.Tables();
		Scene.Sql("update Hero set Lv=3 where id=2; update Hero set Lv=5 where id=4");
		Scene.Heroes(4);
		General.QuestToParty = true;
		PartyBuilder();

		Scene.Run(2);

		Assert.Equal("Party0", Scene.Label("PartyCanvas/Scroll/content/0/PartyName"));
		Assert.Equal("Main Party", Scene.Label("PartyCanvas/Scroll/content/0/MSG"));
		Assert.Equal("Scouts", Scene.Label("PartyCanvas/Scroll/content/1/PartyName"));
		Assert.Equal("Quest\nDeparture", Scene.Label("PartyCanvas/Scroll/content/1/QuestGoButton/Text"));
		Assert.Equal("During Quest starting", Scene.Label("PartyCanvas/Scroll/content/2/MSG"));
		// Hero 1's Atk of 10 shows as A:1000, a scale of 100 per point.
		Assert.Equal("A:1000", Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk"));
		Assert.Equal("Red", Scene.Label("HeroCanvas/Scroll/content/3/GuildNamePanel/GuildName"));

		// Hero 3 joins its guild mate hero 1: both get the effect and the party the guild bonus.
		Drag(3, 0);
		Assert.Equal("1,3,0,0,0", Members(0));
		// 3240 is 1.08 times the 3000 that Atk 10 and 20 give at that scale. Slots 1 and 2, which
		// hold heroes 1 and 3, get the effect.
		Assert.Equal("攻:3240", Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk"));
		Assert.Equal("Red", Scene.Label("PanelCanvas/MsgPanel/Text"));
		Assert.NotNull(GameObject.Find("PartyCanvas/Scroll/content/0/Heros/1/Image/effects/effect_up"));
		Assert.NotNull(GameObject.Find("PartyCanvas/Scroll/content/0/Heros/2/Image/effects/effect_up"));
		Assert.Equal("Using", Scene.Label("HeroCanvas/Scroll/content/3/GuildID"));

		// Hero 4 joins and leaves again; the totals keep the guild bonus of heroes 1 and 3.
		Drag(4, 0);
		// Hero 4 landed in slot 3 at x 300, so a click at x 300 takes it out again.
		Scene.Click(1000 * 0 + 300, 1000);
		Assert.Equal("1,3,0,0,0", Members(0));
		Assert.Equal("A:3240", Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk"));

		// A party on a quest takes no one.
		Drag(4, 2);
		// The quest party stays exactly as it was, with hero 2 alone.
		Assert.Equal("2,0,0,0,0", Members(2));

		// A click on slot 1 takes hero 1 out and packs hero 3 forward.
		Scene.Click(1000 * 0 + 100, 1000);
		// The click at x 100 hits slot 1. Hero 3 moves up, and the total drops to its Atk of 20
		// alone, A:2000, with no pair left to mark.
		Assert.Equal("3,0,0,0,0", Members(0));
		Assert.Equal("A:2000", Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk"));
		Assert.Null(GameObject.Find("PartyCanvas/Scroll/content/0/Heros/1/Image/effects/effect_up"));
		Assert.DoesNotContain(1, PartyListCreate.PartyInHeros);

		PartyNameChange rename = GameObject.Find("PartyCanvas/Scroll/content/1/PartyNameChangeButton").GetComponent<PartyNameChange>();
		rename.BeginPartyNameChange();
		// A name containing an apostrophe is stored and shown unchanged.
		GameObject.Find("PartyCanvas/Scroll/content/1/InputField").GetComponent<InputField>().text = "Bob's";
		rename.EndPartyNameChange();
		Assert.Equal("Bob's", Scene.Sql("select name from Party where id=1").Rows[0]["name"]);
		Assert.Equal("Bob's", Scene.Label("PartyCanvas/Scroll/content/1/PartyName"));

		ComboBox sort = GameObject.Find("Sort").GetComponent<ComboBox>();
		// Entry 2 orders by Atk from high to low (30, 20, 10, 5), entry 1 by id, and entry 6 puts
		// hero 4 at Lv 5 ahead of hero 2 at Lv 3.
		sort.SelectedIndex = 2;
		Assert.Equal(new[] { "2", "3", "1", "4" }, GameObject.Find("HeroCanvas/Scroll/content").transform.Cast<Transform>().Select(t => t.name));
		sort.SelectedIndex = 1;
		Assert.Equal(new[] { "1", "2", "3", "4" }, GameObject.Find("HeroCanvas/Scroll/content").transform.Cast<Transform>().Select(t => t.name));
		sort.SelectedIndex = 6;
		Assert.Equal(new[] { "4", "2" }, GameObject.Find("HeroCanvas/Scroll/content").transform.Cast<Transform>().Select(t => t.name).Take(2));

		// Sending party 1 sets the page to 1 and loads QuestConfirm.
		GameObject.Find("PartyCanvas/Scroll/content/1/QuestGoButton").GetComponent<PartyQuestGoButton>().GoQuest();
		Scene.Run(3);
		Assert.Equal(1, Party.PageCnt);
		Assert.Equal("QuestConfirm", Application.loadedLevelName);
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void NewGameMakesAMainPartyThatTheBuilderShows () {
		Scene.Start("party");
		Guilds();
		// No Party rows are inserted here, so party 0 and its Main Party name are made by the
		// scene itself. The builder, set up after a reset, then shows that party with an Atk total
		// matching hero 1 alone.
		Scene.Tables();
		Scene.Heroes(4);
		PartyScreen();
		Scene.Run(2);
		Assert.Equal("Main Party", Scene.Label("Canvas/ScrollView/content/0/PartyName"));
		Assert.Empty(Scene.Errors());

		Host.Reset("party");
		PartyBuilder();
		Scene.Run(2);
		Assert.Equal("Main Party", Scene.Label("PartyCanvas/Scroll/content/0/MSG"));
		Assert.Equal("A:1000", Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void FullFrameRefusesADropAndKeepsItsTotals () {
		Scene.Start("party");
		Guilds();
		Scene.Sql("insert into Hero_master(id, Lv, Atk) values(5, 1, 10), (6, 1, 10)");
		// All five slots are taken, so hero 6 dropped on frame 0 must be turned away.
		Scene.Sql("insert into Party_master(id, name, p1, p2, p3, p4, p5) values(0, '', 1, 2, 3, 4, 5)");
		Scene.Tables();
		Scene.Heroes(6);
		PartyBuilder();
		Scene.Run(2);
		string opening = Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk");

		Drag(6, 0);
		Assert.Equal("1,2,3,4,5", Members(0));
		// Only the text after the two-character prefix is compared, so the number must not change.
		Assert.Equal(opening.Substring(2), Scene.Label("PartyCanvas/Scroll/content/0/StatusInfo/Atk").Substring(2));
	}
}
