/*
 * Drives the home-menu shop and the in-level item shop through named button clicks, then checks
 * PlayerPrefs and the on-screen labels. Saved fighter and wing lists are stored as JSON under
 * ShopController.Key and KeyWings. The helpers write those lists before the shop opens and decode
 * them after the clicks, so the shop starts from prefs alone. Prices.Of gives an item's price
 * array: entry 0 is the purchase, and each later entry upgrades from that level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>Opens the shop from the home menu with this much money.</summary>
    static ShopController OpenShop(int money)
    {
        PlayerPrefs.SetInt("Money", money);
        Load("Home");
        Click("BtnShop");
        return ShopController.Ins;
    }

    static string Label(Button button) => button.transform.GetChild(0).GetComponent<Text>().text;

    /// <summary>
    /// An item counts as locked while its second child is active.
    /// </summary>
    static bool Locked(Image item) => item.transform.GetChild(1).gameObject.activeSelf;

    /// <summary>
    /// Builds three level-1 fighters with only fighter 0 open, then replaces entry id. Wings below
    /// follow the same pattern with five entries.
    /// </summary>
    static void SaveFighters(int id, int level, bool open)
    {
        var list = new ListFighter();
        for (int i = 0; i < 3; i++) list.List.Add(new InfoFighter { Level = 1, Open = i == 0 });
        list.List[id] = new InfoFighter { Level = level, Open = open };
        PlayerPrefs.SetString(ShopController.Key, JsonUtility.ToJson(list));
    }

    static void SaveWings(int id, int level, bool open)
    {
        var list = new ListWings();
        for (int i = 0; i < 5; i++) list.List.Add(new InfoWing { Level = 1, Open = i == 0 });
        list.List[id] = new InfoWing { Level = level, Open = open };
        PlayerPrefs.SetString(ShopController.KeyWings, JsonUtility.ToJson(list));
    }

    /// <summary>
    /// The list is decoded fresh on each call, so it shows what the shop last saved.
    /// </summary>
    static InfoFighter SavedFighter(int id) => JsonUtility.FromJson<ListFighter>(PlayerPrefs.GetString(ShopController.Key)).List[id];

    static InfoWing SavedWing(int id) => JsonUtility.FromJson<ListWings>(PlayerPrefs.GetString(ShopController.KeyWings)).List[id];

    [Fact]
    public void FighterShopBuysUpgradesAndEquips()
    {
        int[] price = Prices.Of("upgrade1");
        // The money covers the purchase and the first upgrade with 5 left over.
        ShopController shop = OpenShop(price[0] + price[1] + 5);
        Click("Fighter1");
        Assert.Equal("BUY\n" + price[0], Label(shop.BtnBuy));
        Assert.Equal("Equip", Label(shop.EquipFighter));
        Assert.True(Locked(shop.ItemFighter[1]));
        // Equipping a locked fighter leaves the selection at 0.
        Click("BtnEquip");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedFighter"));
        Assert.Equal("Equip", Label(shop.EquipFighter));

        Click("BtnBuy");
        Assert.Equal(price[1] + 5, PlayerPrefs.GetInt("Money"));
        Assert.Equal((price[1] + 5).ToString(), shop.Coin.text);
        Assert.False(Locked(shop.ItemFighter[1]));
        Assert.Equal("UPGRADE\n" + price[1], Label(shop.BtnBuy));
        Click("BtnBuy");
        Assert.Equal(5, PlayerPrefs.GetInt("Money"));
        Assert.Equal("Level 2", shop.LvFighter.text);
        // At level 2, two damage marks are shown.
        Assert.Equal(2, shop.LstDamageFighter.Count(m => m.activeSelf));
        Assert.Equal("UPGRADE\n" + price[2], Label(shop.BtnBuy));

        Click("BtnEquip");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedFighter"));
        Assert.Equal("Equiped", Label(shop.EquipFighter));
        Assert.True(SavedFighter(1).Open);
        Assert.Equal(2, SavedFighter(1).Level);
        Assert.False(SavedFighter(2).Open);
    }

    [Fact]
    public void WingShopBuysUpgradesAndEquips()
    {
        int[] price = Prices.Of("Wing2");
        ShopController shop = OpenShop(price[0] + price[1] + 5);
        Click("BtnTabWings");
        Assert.True(shop.TabWings.activeSelf);
        Assert.False(shop.TabFighters.activeSelf);
        Click("Wing2");
        Assert.Equal("BUY\n" + price[0], Label(shop.BtnBuyWings));
        Assert.True(Locked(shop.ItemWings[2]));
        // Equipping the locked wing 2 keeps wing 0 selected.
        Click("BtnEquipWings");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedWing"));
        Assert.Equal("Equip", Label(shop.EquipWings));

        Click("BtnBuyWings");
        // The first click buys the wing and the second upgrades it to level 2, leaving 5.
        Click("BtnBuyWings");
        Assert.Equal(5, PlayerPrefs.GetInt("Money"));
        Assert.False(Locked(shop.ItemWings[2]));
        Assert.Equal("Level 2", shop.LvWing.text);
        Assert.Equal(2, shop.LstDamageWing.Count(m => m.activeSelf));
        Assert.Equal("UPGRADE\n" + price[2], Label(shop.BtnBuyWings));

        Click("BtnEquipWings");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedWing"));
        Assert.Equal("Equiped", Label(shop.EquipWings));
        Assert.True(SavedWing(2).Open);
        Assert.Equal(2, SavedWing(2).Level);
    }

    /// <summary>
    /// A locked item is bought at entry Level-1 and keeps its level; an owned one is upgraded at
    /// entry Level; level 10 is the top; one coin short changes nothing.
    /// </summary>
    [Theory]
    [InlineData(false, false, 3, 0)]
    [InlineData(false, true, 3, 0)]
    [InlineData(false, true, 10, 0)]
    [InlineData(false, false, 3, 1)]
    [InlineData(false, true, 3, 1)]
    [InlineData(true, false, 3, 0)]
    [InlineData(true, true, 3, 0)]
    [InlineData(true, true, 10, 0)]
    [InlineData(true, false, 3, 1)]
    [InlineData(true, true, 3, 1)]
    public void PricesAndLimitsFollowTheSavedLevel(bool wing, bool open, int level, int shortBy)
    {
        // Fighter 1 and wing 2 start locked in the default lists, so both paths can be tested from
        // the same setup.
        int id = wing ? 2 : 1;
        int[] price = Prices.Of(wing ? "Wing2" : "upgrade1");
        bool top = open && level >= 10;
        // A locked item costs price[level - 1] and an owned one costs price[level]. At level 3
        // that is price[2] and price[3] respectively.
        int cost = top ? 0 : price[open ? level : level - 1];
        // At the top level the player holds the sum of all prices, to show that ample money still
        // buys nothing there.
        int money = top ? price.Sum() : cost - shortBy;
        if (wing) SaveWings(id, level, open);
        else SaveFighters(id, level, open);
        ShopController shop = OpenShop(money);
        Click(wing ? "BtnTabWings" : "BtnTabFighters");
        Click((wing ? "Wing" : "Fighter") + id);
        Button buy = wing ? shop.BtnBuyWings : shop.BtnBuy;
        Assert.Equal(top ? "MAXIMUM" : (open ? "UPGRADE\n" : "BUY\n") + cost, Label(buy));

        buy.OnPointerClick();
        bool paid = !top && shortBy == 0;
        Assert.Equal(paid ? 0 : money, PlayerPrefs.GetInt("Money"));
        // Buying a locked item opens it without raising its level, while an upgrade adds one
        // level.
        Assert.Equal(level + (paid && open ? 1 : 0), wing ? SavedWing(id).Level : SavedFighter(id).Level);
        Assert.Equal(open || paid, wing ? SavedWing(id).Open : SavedFighter(id).Open);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 10)]
    [InlineData(2, 15)]
    public void FighterUpgradeSavesScoreDanForItsLevel(int id, int perLevel)
    {
        SaveFighters(id, 4, true);
        // Starting at level 4, the money is exactly the price of the upgrade to level 5, which
        // must spend it all.
        ShopController shop = OpenShop(Prices.Of("upgrade" + id)[4]);
        Click("Fighter" + id);
        Click("BtnBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        // Only the upgraded fighter's ScoreDan is saved. For fighter 2 that is 15 * 5 = 75, and
        // the others stay 0.
        for (int i = 0; i < 3; i++) Assert.Equal(i == id ? perLevel * 5 : 0, PlayerPrefs.GetInt("ScoreDan" + i));
    }

    static ItemBonus OpenItemShop(int money)
    {
        PlayerPrefs.SetInt("Money", money);
        Load("Home");
        // The item shop is reached from the play menu, not from the home shop button.
        Click("BtnPlay");
        Click("BtnShop");
        return Scenes.Get<ItemBonus>();
    }

    [Fact]
    public void ItemShopSellsUltimatesAndShields()
    {
        PlayerPrefs.SetInt("Itemulti", 1);
        ItemBonus bonus = OpenItemShop(3500);
        Assert.Equal("1000", bonus.TxtCostUlti.text);
        Assert.Equal("1", bonus.TxtSumItemUlti.text);
        // Two increments set the amount to 2, which costs 2 * 1000 and leaves 1500.
        Click("BtnUlti");
        Click("BtnCong");
        Click("BtnCong");
        Click("BtnBuy");
        Assert.True(bonus.AreYsure.activeSelf);
        Click("BtnYes");
        Assert.False(bonus.AreYsure.activeSelf);
        Assert.Equal(1500, PlayerPrefs.GetInt("Money"));
        Assert.Equal("1500", GameObject.Find("money").GetComponent<Text>().text);
        // The one owned ult plus the two bought makes 3.
        Assert.Equal(3, PlayerPrefs.GetInt("Itemulti"));
        Assert.Equal("3", bonus.TxtSumItemUltiBuy.text);

        Click("BtnExitPanel");
        Click("BtnProtect");
        // Switching panels resets the amount to 0.
        Assert.Equal("0", bonus.BonusTxt.text);
        Click("BtnCong");
        Click("BtnBuy");
        Click("BtnYes");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("Itemprotect"));
        Assert.Equal(3, PlayerPrefs.GetInt("Itemulti"));
    }

    [Theory]
    [InlineData("BtnUlti", "Itemulti")]
    [InlineData("BtnProtect", "Itemprotect")]
    public void ItemCountStopsAtZeroAndShortMoneyBuysNothing(string panel, string key)
    {
        // 1999 is one coin short of two items at 1000 each.
        ItemBonus bonus = OpenItemShop(1999);
        Click(panel);
        // Decreasing at 0 keeps the amount at 0.
        Click("BtnTru");
        Assert.Equal("0", bonus.BonusTxt.text);
        Click("BtnCong");
        Click("BtnTru");
        Click("BtnTru");
        Assert.Equal(0, bonus.Bonus);
        Assert.Equal("0", bonus.BonusTxt.text);

        // With two items chosen and 1999 money, the confirmed purchase changes neither the money
        // nor the item count.
        Click("BtnCong");
        Click("BtnCong");
        Click("BtnBuy");
        Click("BtnYes");
        Assert.Equal(1999, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt(key));
        Assert.Equal("0", (panel == "BtnUlti" ? bonus.TxtSumItemUltiBuy : bonus.TxtSumItemProtectBuy).text);
    }
}
