// Achievements, the ETC menu, the auto-sell rank, story events, the special-attack cut-in and the
// small effects.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void AchievementsListMedalsAndAnEarnedOnePopsUp () {
		Scene.Start("achievement");
		// The 1 and 0 are the get flags, read back below as get. Medal 1 is earned and medal 2 is
		// not, which gives the white and black tints and the '???' text.
		Scene.Sql("insert into achievement values(1, 'm1', 1, 'Two heroes'), (2, 'm2', 0, 'Ten heroes')");
		Scene.Prefab("Prefab/medal").AddComponent<Image>();
		// Only m1 has a sprite asset, and only its list entry is checked for a sprite.
		Host.Asset("sprite/item/medal/m1", new Sprite());
		Scene.Make("Canvas/List");
		Scene.Text("Canvas/TextNum");
		Scene.Add<achievment_list>("Achievements");
		Scene.Add<Camera>("Main Camera");
		GameObject popup = Scene.Prefab("Prefab/msgCanvas");
		popup.AddComponent<Canvas>();
		popup.AddComponent<achievement>();
		Scene.Text(popup, "MsgPanel/Text");

		Scene.Run(1);

		Assert.Equal(new[] { "Two heroes", "???" }, achievment_list.descList);
		Assert.Equal(new Color(1, 1, 1), GameObject.Find("Canvas/List/0").GetComponent<Image>().color);
		Assert.Equal(new Color(0, 0, 0), GameObject.Find("Canvas/List/1").GetComponent<Image>().color);
		Assert.NotNull(GameObject.Find("Canvas/List/0").GetComponent<Image>().sprite);
		// One earned medal is counted against a total of 48, although only two rows exist here.
		Assert.Equal("1/48", Scene.Label("Canvas/TextNum"));

		// Earning medal 2 sets its get flag and spawns the msgCanvas prefab with the message, its
		// canvas bound to the main camera.
		General.achievement(2);
		Scene.Run(1);
		Assert.Equal(1, Scene.Int("select get from achievement where id=2"));
		Assert.Equal("Earn new achievements ", Scene.Label("msgCanvas(Clone)/MsgPanel/Text"));
		Assert.Equal(Camera.main, GameObject.Find("msgCanvas(Clone)").GetComponent<Canvas>().worldCamera);
		// Once the panel is destroyed, the popup's canvas is gone within two runs.
		Object.Destroy(GameObject.Find("msgCanvas(Clone)/MsgPanel"));
		Scene.Run(2);
		Assert.Null(GameObject.Find("msgCanvas(Clone)"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void EtcButtonsLoadTheirScenesAndResetWipesProgressOnYes () {
		Scene.Start("ETC");
		Scene.Sql("insert into Hero_master(id, Lv) values(1, 1), (2, 0)");
		Scene.Sql("insert into weapon_master(id, name) values(1, 'Sword')");
		Scene.Sql("insert into item_master(id, type, typeid) values(1, 7, 1)");
		Scene.Sql("insert into Party_master(id, name, p1) values(1, 'A', 1)");
		Scene.Sql("insert into Quest_master(id, Go, GoParty) values(1, 1, 1)");
		Scene.Sql("insert into enemyMasterN(id, DOWN, OPEN) values(1, 3, 1), (2, 2, 1)");
		Scene.Sql("insert into hero_skill values(1, 1, 4)");
		Scene.Tables();
		Scene.Sql("update Hero set Lv=5 where id=2");
		Scene.Sql("update weapon set Get=1");
		General.Money = 500;
		ETCMenu menu = Scene.Add<ETCMenu>("Menu");

		// Each ETC button is pressed in turn and must have loaded its scene within four runs.
		foreach ((System.Action press, string level) in new (System.Action, string)[] {
			(menu.ETC_ItemList, "ItemList"), (menu.Achievement, "achievement"), (menu.Help, "help"),
			(menu.Library, "library"), (menu.OPTION, "option") }) {
			press();
			Scene.Run(4);
			Assert.Equal(level, Application.loadedLevelName);
		}
		Assert.Equal(3, General.ItemListViewType);

		menu.btnReset();
		// No closes the dialog and leaves the item row and the 500 money untouched.
		GameObject.Find("Dialog/No").GetComponent<Button>().onClick.Invoke();
		Scene.Run(1);
		Assert.Null(GameObject.Find("Dialog"));
		Assert.Equal(1, Scene.Int("select count(*) from item"));
		Assert.Equal(500, General.Money);

		menu.btnReset();
		// Yes wipes progress at once, with no further run needed before the checks.
		GameObject.Find("Dialog/Yes").GetComponent<Button>().onClick.Invoke();
		// The rows read id 1 DOWN 0 OPEN 1 and id 2 DOWN 0 OPEN 0: kills are cleared and only the
		// first enemy stays open.
		Assert.Equal("0,1,0,0", string.Join(",", Scene.Sql("select DOWN, OPEN from enemyMasterN order by id").Rows.SelectMany(r => r.Values)));
		Assert.Equal(0, Scene.Int("select Get from weapon"));
		Assert.Equal(0, Scene.Int("select Lv from Hero where id=2"));
		Assert.Equal(0, Scene.Int("select lv from hero_skill"));
		Assert.Equal(0, Scene.Int("select count(*) from item"));
		// The party keeps its row but loses both its name and its hero.
		Assert.Equal(",0", string.Join(",", Scene.Sql("select name, p1 from Party").Rows[0].Values));
		Assert.Equal(0, Scene.Int("select Go from Quest"));
		Assert.Equal(0, General.Money);
		Assert.Equal("0", PlayerPrefs.GetString("Money"));
		// GetInt returns the default 9 only when the key is missing, so 0 means Event was written
		// as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Event", 9));
	}

	[Fact]
	public void AutoSellRankPreselectsTheStoredRankAndStoresAPick () {
		Scene.Start("option");
		ComboBox first = Scene.Add<ComboBox>("First");
		Scene.Add<AutoSellRankComboBox>("First").comboBox = first;
		// A stored rank of 0 must preselect entry 1 of the combo box.
		General.AutoSellRank = 0;
		Scene.Run(1);
		Assert.Equal(1, first.SelectedIndex);

		// Picking entry 4 stores 4 both in General and in PlayerPrefs. A second box added
		// afterwards then starts on 4.
		first.SelectedIndex = 4;
		Assert.Equal(4, General.AutoSellRank);
		Assert.Equal(4, PlayerPrefs.GetInt("AutoSellRank"));

		ComboBox second = Scene.Add<ComboBox>("Second");
		Scene.Add<AutoSellRankComboBox>("Second").comboBox = second;
		Scene.Run(1);
		Assert.Equal(4, second.SelectedIndex);
	}

	/// <summary>
	/// Builds what a story event needs: a message window with a click collider, the menu icon
	/// canvas, two walking heroes, the Event under BattleScroll, and Event and MsgWindow prefabs.
	/// Scene 3's test finds a new Event after the chain into scene 4.
	/// </summary>
	static void StoryScene (int scene) {
		General._EventScene = scene;
		Scene.Heroes(2);
		Scene.Add<Canvas>("MenuIcons");
		Scene.Add<BoxCollider2D>("Canvas/MsgWindow").size = new Vector2(100, 50);
		Scene.Text("Canvas/MsgWindow/Text");
		GameObject party = Scene.Make("BattleCanvas/MoveHero");
		party.AddComponent<HeroMoving>();
		foreach (string hero in new[] { "1", "2" }) {
			Scene.Add<SpriteAnimation>(party, hero);
			Scene.Add<Heros>(party, hero);
		}
		Scene.Add<Image>("BattleCanvas/BattleScroll/content/Event/Enemy");
		Scene.Add<Event>("BattleCanvas/BattleScroll/content/Event");
		Scene.Make("BattleCanvas/DungeonChangeUP");
		Scene.Make("BattleCanvas/DungeonChangeDOWN");
		GameObject again = Scene.Prefab("Prefab/Event");
		Scene.Add<Image>(again, "Enemy");
		again.AddComponent<Event>();
		GameObject window = Scene.Prefab("Prefab/MsgWindow");
		window.AddComponent<BoxCollider2D>().size = new Vector2(100, 50);
		Scene.Text(window, "Text");
	}

	[Fact]
	public void StorySceneOneShowsALineATapAndThenLoadsMain () {
		Scene.Start("main");
		StoryScene(1);

		Scene.Run(1);

		Assert.Equal("I hero, came each well!", Scene.Label("Canvas/MsgWindow/Text"));
		Assert.False(GameObject.Find("MenuIcons").GetComponent<Canvas>().enabled);
		Assert.True(General.Event_Run);
		Assert.Equal(HeroMoving.Hero_State.MoveFromout, GameObject.Find("BattleCanvas/MoveHero").GetComponent<HeroMoving>().state);
		// Each click moves the window on by one line.
		Scene.Click(0, 0);
		Assert.Equal("It is none other than was asked to come to you.", Scene.Label("Canvas/MsgWindow/Text"));
		for (int i = 0; i < 5; i++) {
			Scene.Click(0, 0);
		}
		// After the last line, a held press and one frame end the event. The window and event
		// objects go, the menu icons come back and Event_Run clears; main is then loaded again.
		Host.Mouse(0, 0, true);
		Host.Frame();
		Assert.Null(GameObject.Find("Canvas/MsgWindow"));
		Assert.Null(GameObject.Find("BattleCanvas/BattleScroll/content/Event"));
		Assert.True(GameObject.Find("MenuIcons").GetComponent<Canvas>().enabled);
		Assert.False(General.Event_Run);
		Scene.Run(2);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void StorySceneThreeChainsIntoFourWhichRaisesTheDimension () {
		Scene.Start("main");
		General.Dimengeion = 1;
		StoryScene(3);
		Scene.Run(1);

		// Seven clicks finish scene 3. That sets scene 4 in General and PlayerPrefs and leaves a
		// fresh Event with an empty window until the next click.
		for (int i = 0; i < 7; i++) {
			Scene.Click(0, 0);
		}
		Assert.Equal(4, General._EventScene);
		Assert.Equal(4, PlayerPrefs.GetInt("Event"));
		Assert.NotNull(GameObject.Find("BattleCanvas/BattleScroll/content/Event"));
		Assert.Equal("", Scene.Label("Canvas/MsgWindow/Text"));
		Scene.Click(0, 0);
		Assert.Equal("Thanks for coming back! So, please show me the ■■■■■■■■!", Scene.Label("Canvas/MsgWindow/Text"));
		// Eight more clicks finish scene 4, raising Dimengeion from 1 to 2 and setting
		// dimengeonMove. The run then ends in the Loading scene, which the Loading tests show
		// resetting progress on that flag.
		for (int i = 0; i < 8; i++) {
			Scene.Click(0, 0);
		}
		Assert.Equal(2, General.Dimengeion);
		Assert.Equal(2, PlayerPrefs.GetInt("Dimengeion"));
		Assert.Equal(1, PlayerPrefs.GetInt("dimengeonMove"));
		Scene.Run(6);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void CutInNamesTheAttackSlidesTheHeroInAndFadesAway () {
		Scene.Start("main");
		Scene.Heroes(3);
		// SPAchar 3 picks the third hero, so the clips come from row 2 of General.heros.
		General.SPAchar = 3;
		GameObject cutIn = Scene.Make("CutIn");
		foreach (string strip in new[] { "bg1", "bg2" }) {
			Scene.Add<SpriteRenderer>(cutIn, strip).sprite = new Sprite();
		}
		GameObject hero = Scene.Make(cutIn, "CutInHero");
		// The hero starts at x -500. Twelve runs later it must stand at x 0 in Attack1, showing
		// clip 24, with the name fade finished.
		hero.transform.position = new Vector3(-500, 0);
		hero.AddComponent<SpriteAnimation>();
		Heros attacker = hero.AddComponent<Heros>();
		Text name = Scene.Text(cutIn, "TCanvas/Text");
		// The name starts fully transparent, and the first run must have put its fade into
		// FADE_IN.
		name.color = new Color(1, 1, 1, 0);
		fade fading = Scene.Add<fade>(cutIn, "TCanvas/Text");
		cutIn.AddComponent<CutIn>();

		Scene.Run(1);
		Assert.Equal("Moonlight Butterfly turbulent", name.text);
		Assert.Equal(fade.FADE_STATE.FADE_IN, fading.fadeState);
		Assert.Equal(General.heros[2, 9], hero.GetComponent<SpriteAnimation>().clips[0]);

		Scene.Run(11);
		Assert.Equal(0, hero.transform.position.x);
		Assert.Equal(Heros.Hero_State.Attack1, attacker.herostate);
		Assert.Equal(General.heros[2, 24], hero.GetComponent<SpriteAnimation>().clips[0]);
		Assert.True(fading.finish);

		// Eight further runs are enough for the whole CutIn object to be gone.
		Scene.Run(8);
		Assert.Null(GameObject.Find("CutIn"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void SmallEffectsRiseGoAndJump () {
		Scene.Start("main");
		GameObject exp = Scene.Make("Exp");
		exp.AddComponent<GetExpText>();
		GameObject levelUp = Scene.Make("LevelUp");
		levelUp.AddComponent<LvUpAnimation>();
		GameObject kira = Scene.Make("Kira");
		SpriteAnimation sparkle = kira.AddComponent<SpriteAnimation>();
		sparkle.clips.Add(new Sprite());
		// An interval of 10 keeps the sparkle at the origin for the first five runs. Once the
		// interval drops to 0.1 it must jump somewhere within x -16 to 28 and y -1 to 39.
		sparkle.interval = 10;
		kira.AddComponent<RareKira>();

		Scene.Run(5);
		// The exp text must have risen to 1.5 after five runs, compared to three decimal places.
		Assert.Equal(1.5f, exp.transform.position.y, 3);
		Assert.Equal(new Vector3(0, 0, 0), kira.transform.localPosition);
		// The level-up effect goes away only after its animation reports that it has finished.
		levelUp.SendMessage("OnAnimationFinish");
		sparkle.interval = 0.1f;
		Scene.Run(6);
		Assert.Null(GameObject.Find("Exp"));
		Assert.Null(GameObject.Find("LevelUp"));
		Assert.NotEqual(new Vector3(0, 0, 0), kira.transform.localPosition);
		Assert.InRange(kira.transform.localPosition.x, -16, 28);
		Assert.InRange(kira.transform.localPosition.y, -1, 39);
	}
}
