// J7 item list (equip and sell), J8 item upgrade list, J9 hero status, J10 hiring a hero.
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests {

	static string Label (string path) {
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	// Weapons: item 1 Sword lv 5 rank 1, item 2 Axe lv 2 rank 3 (worn by hero 1), item 3 Bow lv 9
	// rank 2, item 4 Club lv 1 rank 1.
	static void Weapons () {
		Scene.Sql("insert into weapon_master values(1, 'Sword', 'sword.png', 10, 1, 1, 0), (2, 'Axe', 'axe.png', 20, 1, 3, 0), (3, 'Bow', 'bow.png', 30, 2, 2, 0), (4, 'Club', 'club.png', 5, 1, 1, 0)");
		Scene.Sql("insert into wtype values(1, 'Blade'), (2, 'Ranged')");
		Scene.Sql("insert into item_master(id, type, typeid, lv) values(1, 7, 1, 5), (2, 7, 2, 2), (3, 7, 3, 9), (4, 7, 4, 1)");
		Scene.Sql("update item_master set equip=1 where id=2");
		Scene.Sql("insert into Hero_master(id, Lv, Atk, Weapon) values(1, 1, 5, 2)");
		Scene.Tables();
		General.SelectedItemType = 7;
		General.SortIndex = 1;
		General.PageIndex = 1;
	}

	static void ItemListScene () {
		Scene.Add<ItemSelectPage>("PageSelect").comboBox = Scene.Add<ComboBox>("PageSelect");
		Scene.Add<TestComboBox>("SortSelect").comboBox = Scene.Add<ComboBox>("SortSelect");
		Scene.Add<ItemList>("ItemList");
		foreach (string label in new[] { "Canvas/Debug", "Canvas/Debug1", "Canvas/Panel/PageCount", "Canvas/Panel/btnSell_All/Text" }) {
			Scene.Text(label);
		}
		Scene.Add<ItemEquip>("Canvas/Panel/btnSell_All");
		Scene.Make("Canvas/Panel/page");
		Scene.Make("Canvas/btnReturn");
		Scene.Add<ScrollRect>("Canvas/Panel/Panel");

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

		GameObject dialog = Scene.Prefab("Prefab/Dialog");
		Scene.Add<Image>(dialog, "Image");
		foreach (string label in new[] { "sellName", "Text", "itemID", "sellMoney" }) {
			Scene.Text(dialog, label);
		}
		Scene.Add<ItemEquip>(dialog, "OK");

		GameObject content = Scene.Make("Canvas/Panel/Panel/Scroll Content");
		InfiniteScroll scroll = content.AddComponent<InfiniteScroll>();
		scroll.itemPrototype = (RectTransform)row.transform;
		scroll.instantiateItemCount = 4;
		content.AddComponent<ItemControllerLimited>();
	}

	static string Row (int row, string child) {
		return Label("Canvas/Panel/Panel/Scroll Content/" + row + "/" + child);
	}

	static ItemEquip Button (int row, string button) {
		return GameObject.Find("Canvas/Panel/Panel/Scroll Content/" + row + "/" + button).GetComponent<ItemEquip>();
	}

	[Fact]
	public void ItemListShowsAPageInOrderAndEquipsFromTheHeroScene () {
		Scene.Start("ItemList");
		Weapons();
		SceneChangeList.SceneChangeArray.Add("hero");
		General.SelectedHero = 1;
		General.ItemListViewType = 0;
		ItemListScene();

		Scene.Run(2);

		Assert.Equal(new[] { "Bow Lv9", "Sword Lv5", "Axe Lv2", "Club Lv1" }, Enumerable.Range(0, 4).Select(i => Row(i, "Text")));
		Assert.Equal("Atk:30", Row(0, "Num"));
		Assert.Equal("★2", Row(0, "rank"));
		Assert.Equal("Equip", Row(2, "equip"));
		Assert.Equal("", Row(0, "equip"));
		Assert.Equal("/1", Label("Canvas/Panel/PageCount"));
		Assert.False(GameObject.Find("Canvas/Panel/Panel/Scroll Content/0/ToggleSell"));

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
		GameObject.Find("SortSelect").GetComponent<ComboBox>().SelectedIndex = 5;
		Scene.Run(1);
		Assert.Equal(5, General.SortIndex);
		Assert.Equal("itemList", Application.loadedLevelName);
		Host.Reset("itemList");
		ItemListScene();
		Scene.Run(2);
		Assert.Equal(new[] { "Axe Lv2", "Bow Lv9", "Sword Lv5", "Club Lv1" }, Enumerable.Range(0, 4).Select(i => Row(i, "Text")));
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
		Assert.Equal("Atk:30  Amount sold：1k172", Row(0, "Num"));

		Button(0, "btnSell").ItemSell();
		Assert.Equal("1172", Label("Canvas/sellDialog/sellMoney"));
		GameObject.Find("Canvas/sellDialog/OK").GetComponent<ItemEquip>().sellCancel();
		Scene.Run(1);
		Assert.Null(GameObject.Find("Canvas/sellDialog"));
		Assert.Equal(1, Scene.Int("select count(*) from item where id=3"));

		Button(0, "btnSell").ItemSell();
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
		GameObject.Find("Canvas/Panel/Panel/Scroll Content/0/ToggleSell").GetComponent<Toggle>().isOn = true;
		GameObject.Find("Canvas/Panel/Panel/Scroll Content/2/ToggleSell").GetComponent<Toggle>().isOn = true;
		Scene.Run(1);
		Assert.Equal("Sell the selected item", Label("Canvas/Panel/btnSell_All/Text"));
		GameObject.Find("Canvas/Panel/btnSell_All").GetComponent<ItemEquip>().sell_All();
		Assert.Equal("Select 2 Items", Label("Canvas/sellDialog/sellName"));
		Assert.Equal("868", Label("Canvas/sellDialog/sellMoney"));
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
}
