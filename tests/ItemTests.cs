// The item list (equip and sell), the item upgrade list, the hero status and hiring a hero.
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts with Scene.Start for its scene, fills the tables it needs, builds the objects
/// the scripts look up by path, then drives frames with Scene.Run and checks labels, tables and
/// prefs.
/// </summary>
public class ItemTests {

	// Weapons: item 1 Sword lv 5 rank 1, item 2 Axe lv 2 rank 3 (worn by hero 1), item 3 Bow lv 9
	// rank 2, item 4 Club lv 1 rank 1.
	static void Weapons () {
		// The fourth values are the attacks the rows show (Atk:30 for the Bow) and the sixth are
		// the ranks (★3 for the Axe).
		Scene.Sql("insert into weapon_master values(1, 'Sword', 'sword.png', 10, 1, 1, 0), (2, 'Axe', 'axe.png', 20, 1, 3, 0), (3, 'Bow', 'bow.png', 30, 2, 2, 0), (4, 'Club', 'club.png', 5, 1, 1, 0)");
		Scene.Sql("insert into wtype values(1, 'Blade'), (2, 'Ranged')");
		// Each item's typeid points at its weapon row, and lv gives the level in the labels; type
		// 7 matches SelectedItemType below.
		Scene.Sql("insert into item_master(id, type, typeid, lv) values(1, 7, 1, 5), (2, 7, 2, 2), (3, 7, 3, 9), (4, 7, 4, 1)");
		// Item 2, the Axe, is the worn one: its row reads Equip, and equipping another weapon
		// clears this flag.
		Scene.Sql("update item_master set equip=1 where id=2");
		// Hero 1 wears item 2 through its Weapon column.
		Scene.Sql("insert into Hero_master(id, Lv, Atk, Weapon) values(1, 1, 5, 2)");
		Scene.Tables();
		// The list state the scene's scripts read: weapons, sort 1 (highest level first, as the
		// first assertions show) and page 1.
		General.SelectedItemType = 7;
		General.SortIndex = 1;
		General.PageIndex = 1;
	}

	static void ItemListScene () {
		// The page and sort selectors each get their ComboBox on the same object.
		Scene.Add<ItemSelectPage>("PageSelect").comboBox = Scene.Add<ComboBox>("PageSelect");
		Scene.Add<TestComboBox>("SortSelect").comboBox = Scene.Add<ComboBox>("SortSelect");
		Scene.Add<ItemList>("ItemList");
		// Labels the scripts find by path must exist before the first frame.
		foreach (string label in new[] { "Canvas/Debug", "Canvas/Debug1", "Canvas/Panel/PageCount", "Canvas/Panel/btnSell_All/Text" }) {
			Scene.Text(label);
		}
		Scene.Add<ItemEquip>("Canvas/Panel/btnSell_All");
		Scene.Make("Canvas/Panel/page");
		Scene.Make("Canvas/btnReturn");
		Scene.Add<ScrollRect>("Canvas/Panel/Panel");

		// In the row prefab, each named Item field gets a child Text, Image, Button or Toggle, and
		// each of the two buttons also carries an ItemEquip.
		GameObject row = Scene.Prefab("ItemRow");
		Item item = row.AddComponent<Item>();
		foreach ((string field, string child) in new[] { ("ItemName", "Text"), ("ItemNum", "Num"), ("id", "id"), ("equip", "equip"), ("rank", "rank"), ("sellMoney", "sellMoney"), ("tcount", "tcount") }) {
			Scene.Set(item, field, Scene.Text(row, child));
		}
		foreach ((string field, string child) in new[] { ("uiBackground", "bg"), ("uiIcon", "icon"), ("EquipHero", "EquipHero") }) {
			Scene.Set(item, field, Scene.Add<Image>(row, child));
		}
		foreach (string button in new[] { "btn", "btnSell" }) {
			Scene.Set(item, button, Scene.Add<Button>(row, button));
			Scene.Add<ItemEquip>(row, button);
		}
		Toggle toggle = Scene.Add<Toggle>(row, "ToggleSell");
		toggle.tag = "ItemListSellToggle";
		Scene.Set(item, "tglSell", toggle);

		// The sell dialog prefab; the tests find it at Canvas/sellDialog once a sell is asked for.
		GameObject dialog = Scene.Prefab("Prefab/Dialog");
		Scene.Add<Image>(dialog, "Image");
		foreach (string label in new[] { "sellName", "Text", "itemID", "sellMoney" }) {
			Scene.Text(dialog, label);
		}
		Scene.Add<ItemEquip>(dialog, "OK");

		GameObject content = Scene.Make("Canvas/Panel/Panel/Scroll Content");
		InfiniteScroll scroll = content.AddComponent<InfiniteScroll>();
		// The cast needs the prefab's transform to be a RectTransform. Four rows cover the four
		// weapons, so every item gets a row, named by its index.
		scroll.itemPrototype = (RectTransform)row.transform;
		scroll.instantiateItemCount = 4;
		content.AddComponent<ItemControllerLimited>();
	}

	/// <summary>
	/// Rows are children named 0, 1, 2, ... under Scroll Content, in display order.
	/// </summary>
	static string Row (int row, string child) {
		return Scene.Label("Canvas/Panel/Panel/Scroll Content/" + row + "/" + child);
	}

	static ItemEquip Button (int row, string button) {
		return GameObject.Find("Canvas/Panel/Panel/Scroll Content/" + row + "/" + button).GetComponent<ItemEquip>();
	}

	[Fact]
	public void ItemListShowsAPageInOrderAndEquipsFromTheHeroScene () {
		Scene.Start("ItemList");
		Weapons();
		// A page left from a type with more pages falls back to page 1.
		General.PageIndex = 2;
		// The scene to return to: equipping loads "hero" and empties this list, as asserted below.
		SceneChangeList.SceneChangeArray.Add("hero");
		General.SelectedHero = 1;
		// View type 0, reached from the hero scene, shows no sell toggles; the ETC test uses 3.
		General.ItemListViewType = 0;
		ItemListScene();

		Scene.Run(2);

		// Sort 1 orders by level, highest first: 9, 5, 2, 1.
		Assert.Equal(new[] { "Bow Lv9", "Sword Lv5", "Axe Lv2", "Club Lv1" }, Enumerable.Range(0, 4).Select(i => Row(i, "Text")));
		Assert.Equal("Atk:30", Row(0, "Num"));
		Assert.Equal("★2", Row(0, "rank"));
		Assert.Equal("Equip", Row(2, "equip"));
		Assert.Equal("", Row(0, "equip"));
		Assert.Equal("/1", Scene.Label("Canvas/Panel/PageCount"));
		Assert.False(GameObject.Find("Canvas/Panel/Panel/Scroll Content/0/ToggleSell"));

		// Row 1 is the Sword, item 1; equipping it takes hero 1's weapon slot from the Axe, item
		// 2.
		Button(1, "btn").Equip();
		Scene.Run(4);

		Assert.Equal(1, Scene.Int("select Weapon from Hero where id=1"));
		Assert.Equal(1, Scene.Int("select equip from item where id=1"));
		Assert.Equal(0, Scene.Int("select equip from item where id=2"));
		Assert.Equal("hero", Application.loadedLevelName);
		Assert.Empty(SceneChangeList.SceneChangeArray);

		// Another order reloads the list.
		Host.Reset("itemList");
		SceneChangeList.SceneChangeArray.Add("hero");
		ItemListScene();
		Scene.Run(2);
		// Picking sort 5 stores it in General.SortIndex and reloads itemList; the rebuilt scene
		// then shows the new order.
		GameObject.Find("SortSelect").GetComponent<ComboBox>().SelectedIndex = 5;
		Scene.Run(1);
		Assert.Equal(5, General.SortIndex);
		Assert.Equal("itemList", Application.loadedLevelName);
		Host.Reset("itemList");
		ItemListScene();
		Scene.Run(2);
		Assert.Equal(new[] { "Axe Lv2", "Bow Lv9", "Sword Lv5", "Club Lv1" }, Enumerable.Range(0, 4).Select(i => Row(i, "Text")));
		// Sort 7 puts the newest item first.
		General.SortIndex = 7;
		Host.Reset("itemList");
		ItemListScene();
		Scene.Run(2);
		// Item ids run 4, 3, 2, 1 here, so the newest item has the highest id.
		Assert.Equal(new[] { "Club Lv1", "Bow Lv9", "Axe Lv2", "Sword Lv5" }, Enumerable.Range(0, 4).Select(i => Row(i, "Text")));
	}

	[Fact]
	public void ItemListFromEtcSellsOneOrTheToggledItems () {
		Scene.Start("ItemList");
		Weapons();
		SceneChangeList.SceneChangeArray.Add("ETC");
		General.ItemListViewType = 3;
		ItemListScene();
		Scene.Run(2);

		// Bow: rank 2 gives 100, level 9 gives 250 raised by 20% eight times, 1072.
		Assert.Equal("1172", Row(0, "sellMoney"));
		// The Num label joins the attack and the sell price as General.StringFormat writes it:
		// 1172 becomes 1k172.
		Assert.Equal("Atk:30  Amount sold：1k172", Row(0, "Num"));

		Button(0, "btnSell").ItemSell();
		Assert.Equal("1172", Scene.Label("Canvas/sellDialog/sellMoney"));
		// Cancel closes the dialog and keeps item 3.
		GameObject.Find("Canvas/sellDialog/OK").GetComponent<ItemEquip>().sellCancel();
		Scene.Run(1);
		Assert.Null(GameObject.Find("Canvas/sellDialog"));
		Assert.Equal(1, Scene.Int("select count(*) from item where id=3"));

		Button(0, "btnSell").ItemSell();
		// OK deletes item 3, adds 1172 to Money and saves Money as a string pref.
		GameObject.Find("Canvas/sellDialog/OK").GetComponent<ItemEquip>().sellOK();
		Scene.Run(2);
		Assert.Equal(0, Scene.Int("select count(*) from item where id=3"));
		Assert.Equal(1172, General.Money);
		Assert.Equal("1172", PlayerPrefs.GetString("Money"));
		Assert.Equal("itemList", Application.loadedLevelName);

		// Sword (568) and Club (300) toggled: one dialog for both.
		Host.Reset("itemList");
		ItemListScene();
		Scene.Run(2);
		// The Bow is sold, so the rows are Sword, Axe, Club; rows 0 and 2 leave only the worn Axe,
		// item 2.
		GameObject.Find("Canvas/Panel/Panel/Scroll Content/0/ToggleSell").GetComponent<Toggle>().isOn = true;
		GameObject.Find("Canvas/Panel/Panel/Scroll Content/2/ToggleSell").GetComponent<Toggle>().isOn = true;
		Scene.Run(1);
		Assert.Equal("Sell the selected item", Scene.Label("Canvas/Panel/btnSell_All/Text"));
		GameObject.Find("Canvas/Panel/btnSell_All").GetComponent<ItemEquip>().sell_All();
		Assert.Equal("Select 2 Items", Scene.Label("Canvas/sellDialog/sellName"));
		// Sword: level 5 gives 518 and rank 1 gives 50, so 568; Club: 250 + 50; together 868.
		Assert.Equal("868", Scene.Label("Canvas/sellDialog/sellMoney"));
		GameObject.Find("Canvas/sellDialog/OK").GetComponent<ItemEquip>().sellOK();
		Scene.Run(2);
		Assert.Equal(new[] { 2 }, Scene.Sql("select id from item").Rows.Select(r => (int)r["id"]));
		Assert.Equal(1172 + 868, General.Money);

		// With nothing toggled, the sell-all dialog opens over the list.
		Host.Reset("itemList");
		ItemListScene();
		Scene.Run(2);
		GameObject.Find("Canvas/Panel/btnSell_All").GetComponent<ItemEquip>().sell_All();
		Scene.Run(4);
		Assert.Equal("sell_all_dialog", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Canvas/Panel/Panel/Scroll Content/0"));
		Assert.Empty(Scene.Errors());
	}

	/// <summary>
	/// Reads one label from each node under the upgrade list's Content, in child order.
	/// </summary>
	static string[] Nodes (string child) {
		return GameObject.Find("Canvas/View/content/LvUpContents/ItemUpGrade/Content").transform.Cast<Transform>()
			.Select(t => t.Find(child).GetComponent<Text>().text).ToArray();
	}

	[Fact]
	public void UpgradeListShowsEachItemAndRebuildsForAnotherPageOrOrder () {
		Scene.Start("LvUp");
		Weapons();
		// The node prefab, with the labels and images each upgrade node fills in.
		GameObject node = Scene.Prefab("Prefab/ItemLevelUpNode");
		foreach (string label in new[] { "Text", "TextDesc", "TextRank", "LvlGold", "TextGold", "textEquip" }) {
			Scene.Text(node, label);
		}
		Scene.Add<Image>(node, "Image");
		Scene.Add<Image>(node, "EquipHero");
		Scene.Text("Canvas/View/Page/PageCount");
		Scene.Add<ItemUpGradePageSelect>("Canvas/View/Page/Select").comboBox = Scene.Add<ComboBox_Upgrade>("Canvas/View/Page/Select");
		Scene.Add<ItemLevelupScrollContoroller>("Canvas/View/content/LvUpContents/ItemUpGrade/Content");
		// A page left from a type with more pages falls back to page 1.
		General.PageIndex = 3;
		Scene.Add<ItemUpGradeTypeSelect>("Canvas/View/Sort").comboBox = Scene.Add<ComboBox_Upgrade>("Canvas/View/Sort");

		Scene.Run(1);

		Assert.Equal(new[] { "Bow Lv9", "Sword Lv5", "Axe Lv2", "Club Lv1" }, Nodes("Text"));
		Assert.Equal(new[] { "Attack:30", "Attack:10", "Attack:20", "Attack:5" }, Nodes("TextDesc"));
		Assert.Equal(new[] { "★2", "★1", "★3", "★1" }, Nodes("TextRank"));
		// 500 raised by 20% for each level after the first: 2146 at level 9.
		Assert.Equal("Gold:2k146", Nodes("LvlGold")[0]);
		// TextGold holds the raw price that LvlGold shows formatted.
		Assert.Equal("2146", Nodes("TextGold")[0]);
		Assert.Equal(new[] { "", "", "Equip", "" }, Nodes("textEquip"));
		Assert.Equal("/1", Scene.Label("Canvas/View/Page/PageCount"));

		// Sort 2 puts the lowest level first.
		GameObject.Find("Canvas/View/Sort").GetComponent<ComboBox_Upgrade>().SelectedIndex = 2;
		Scene.Run(1);
		Assert.Equal(new[] { "Club Lv1", "Axe Lv2", "Sword Lv5", "Bow Lv9" }, Nodes("Text"));
		// Another page is empty, since all four weapons fit on page 1 (/1).
		GameObject.Find("Canvas/View/Page/Select").GetComponent<ComboBox_Upgrade>().SelectedIndex = 2;
		Scene.Run(1);
		Assert.Empty(Nodes("Text"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void HeroStatusShowsStatsSkillsGuildAndEquipment () {
		Scene.Start("hero");
		// Weapon, Helm and Accesory name items 1, 2 and 3; Skill1id and Skill2id name skills 1 and
		// 2.
		Scene.Sql("insert into Hero_master(id, heroName, Lv, Atk, Def, Sch, Weapon, Helm, Accesory, Skill1id, Skill2id) values(1, 'Alan', 3, 5, 3, 2, 1, 2, 3, 1, 2)");
		// Hero 1 has skill 1 at level 2 and skill 2 at level 0, shown as Slash Lv2 and Guard Lv0.
		Scene.Sql("insert into hero_skill values(1, 1, 2), (1, 2, 0)");
		Scene.Sql("insert into skill_master values(1, 'Slash', 'cuts', 10, 0, 0), (2, 'Guard', 'holds', 4, 0, 0), (3, 'Luck', 'finds', 6, 0, 0)");
		Scene.Sql("insert into weapon_master(id, name, src, attack, wtype) values(1, 'Sword', 'sword.png', 20, 1)");
		Scene.Sql("insert into wtype values(1, 'Blade')");
		Scene.Sql("insert into helm_master(id, name, src, defence) values(1, 'Helmet', 'helmet.png', 10)");
		Scene.Sql("insert into accesory_master(id, name, src) values(1, 'Ring', 'ring.png')");
		// Item 1 is a level-3 weapon (SwordLv:3), item 2 a helm, and item 3 a ring carrying skill
		// 3, Luck, at level 1.
		Scene.Sql("insert into item_master(id, type, typeid, lv, skillid, skilllv) values(1, 7, 1, 3, 0, 0), (2, 1, 1, 1, 0, 0), (3, 6, 1, 1, 3, 1)");
		Scene.Sql("insert into guild_Name_master values(1, 'Red')");
		Scene.Sql("insert into guild_hero_master values(1, 1)");
		Scene.Tables();
		Scene.Heroes(1);
		General.SelectedHero = 1;
		// With dimension 0 the stats get no dimension scaling: Def 3 is 300, and the helm's +10%
		// gives 330.
		General.Dimengeion = 0;
		GameObject status = Scene.Make("Canvas/View/content/StatusContents");
		foreach (string label in new[] { "Level", "Attack", "Defence", "Search", "Hard", "HeroName", "Guild" }) {
			Scene.Text(status, label);
		}
		for (int i = 1; i <= 3; i++) {
			Scene.Text(status, "Skills/SkillName" + i);
			Scene.Text(status, "Skills/SkillDesc" + i);
		}
		Scene.Add<SpriteRenderer>(status, "1_0");
		Scene.Add<SpriteAnimation>(status, "1_0");
		// Each gear slot needs a sprite and two labels; a slot with no item shows None.
		foreach (string slot in new[] { "Weapon", "Head", "Armor", "Shield", "Shoes", "Globe", "Accesory" }) {
			Scene.Add<SpriteRenderer>(status, "Equip/" + slot + "/110");
			Scene.Text(status, "Equip/" + slot + "/itenName");
			Scene.Text(status, "Equip/" + slot + "/itemNum");
		}
		Scene.Add<ViewHeroStatus>("Status");

		Scene.Run(1);

		string Show (string path) { return Scene.Label("Canvas/View/content/StatusContents/" + path); }
		Assert.Equal("Alan", Show("HeroName"));
		Assert.Equal("Lv:3", Show("Level"));
		// Atk 5: weapon +20%, skills 25 + 4 and the ring's 11 (+40%): 500 * 1.2 * 1.4 = 840.
		Assert.Equal("Attack:840", Show("Attack"));
		Assert.Equal("Defence:330", Show("Defence"));
		Assert.Equal("Search:200", Show("Search"));
		Assert.Equal(new[] { "Slash Lv2", "Guard Lv0", "Luck Lv1" }, new[] { 1, 2, 3 }.Select(i => Show("Skills/SkillName" + i)));
		Assert.Equal("finds", Show("Skills/SkillDesc3"));
		Assert.Equal("Red", Show("Guild"));
		Assert.Equal("SwordLv:3", Show("Equip/Weapon/itenName"));
		Assert.Equal("Attack:+20%", Show("Equip/Weapon/itemNum"));
		Assert.Equal("HelmetLv:1", Show("Equip/Head/itenName"));
		Assert.Equal("Defence:+10%", Show("Equip/Head/itemNum"));
		Assert.Equal("Skill:Luck Lv:1", Show("Equip/Accesory/itemNum"));
		Assert.Equal("None", Show("Equip/Armor/itenName"));
		Assert.Empty(Scene.Errors());
	}

	[Fact]
	public void HiringTakesThePriceAndOpensTheNextHero () {
		Scene.Start("hero");
		// Heroes 2 and 3 at level 0 are not hired yet; hiring raises the next one, hero 2, to
		// level 1.
		Scene.Sql("insert into Hero_master(id, Lv) values(1, 1), (2, 0), (3, 0)");
		// The achievement for a second hero; its get flag turns to 1 when hero 2 is hired.
		Scene.Sql("insert into achievement values(1, 'm1.png', 0, 'Two heroes')");
		Scene.Tables();
		Scene.Prefab("Prefab/msgCanvas");
		Text label = Scene.Text("Hire/Text");
		Button button = Scene.Add<Button>("Hire");
		NewHero hire = Scene.Add<NewHero>("Hire");
		// 199 is one short of the 200G price, so the button starts disabled.
		General.Money = 199;

		Scene.Run(1);

		Assert.Equal("Hire a new Hero- 200G", label.text);
		Assert.False(button.interactable);

		General.Money = 1000;
		Scene.Run(1);
		Assert.True(button.interactable);
		// Hiring takes 200 from 1000, saves Money as a string pref, marks achievement 1 and shows
		// a copy of msgCanvas.
		hire.addNewHero();
		Assert.Equal(1, Scene.Int("select Lv from Hero where id=2"));
		Assert.Equal(800, General.Money);
		Assert.Equal("800", PlayerPrefs.GetString("Money"));
		Assert.Equal(1, Scene.Int("select get from achievement where id=1"));
		Assert.NotNull(GameObject.Find("msgCanvas(Clone)"));
		// Two more frames end with the hero scene loaded again.
		Scene.Run(2);
		Assert.Equal("hero", Application.loadedLevelName);
	}
}
