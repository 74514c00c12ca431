/*
 * Drives the info screen through Game.Run: opening and pausing it, dragging items between backpack
 * slots and equipment slots, discarding through confirmation dialogs, and the item tooltip. Each
 * test fills the bag with X or with Game.OpenWith, then checks the player's bagList and equipList,
 * the slot icons and colours, and the status texts. Drags move an icon to a screen point:
 * SlotPoint aims at an equipment slot, 940 360 lands in the backpack, and 5 5 opens a discard
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InfoTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a freshly loaded
    /// scene.
    /// </summary>
    public InfoTests() => Game.Load();

    PlayerCharacer Player => Game.Player;
    /// <summary>
    /// The status texts are numbered from 0, so the stat numbered n in item data (baseStatus) is
    /// shown in Value(n - 1).
    /// </summary>
    string Value(int i) => Game.TextOf("Info/Area/Status/Value" + i);

    [Fact]
    public void InfoScreenOpensPausesAndCloses()
    {
        string shown = Game.Run("down B", "show Info");
        Assert.True(GameManager.instance.isPause);
        Assert.Contains("Info/Area/Status/Value3 at (200.00, 520.00, 0.00) text \"100\"", shown);
        Assert.Contains("Info/Area/Status/Value14 at (200.00, 80.00, 0.00) text \"1\"", shown);
        Assert.Contains("Info/Area/Backpack/Slot39", shown);
        Assert.Contains("Info/Area/Equipment/Amulet", shown);
        // While paused, a second of vertical input must neither move the player nor set the run
        // flag, and the second B closes the screen, so show Info then prints nothing.
        Game.Run("axis Vertical 1", "wait 1");
        Assert.Equal(Vector3.zero.ToString(), Player.transform.position.ToString());
        Assert.False((bool)Game.Get<Animator>("Player").values["run"]);
        Assert.Equal("", Game.Run("down B", "show Info"));
        Assert.False(GameManager.instance.isPause);

        // The bag button toggles the screen on click, entering it pauses the game even while the
        // screen is closed, and exiting it unpauses the game.
        Game.Run("click HUD/Bag");
        Assert.True(Commands.Visible(Game.Find("Info/Area")));
        Game.Run("click HUD/Bag", "enter HUD/Bag");
        Assert.False(Commands.Visible(Game.Find("Info/Area")));
        Assert.True(GameManager.instance.isPause);
        Game.Run("exit HUD/Bag");
        Assert.False(GameManager.instance.isPause);
    }

    [Fact]
    public void DraggingAnItemOntoItsSlotEquipsIt()
    {
        Game.Run("down X", "down B");
        Equipment item = Player.bagList[0];
        // The stat text is read before equipping so that the test can show equipping changes it.
        string attribute = Value(item.baseStatus - 1);
        Game.Run("drag " + Game.Bag + "Slot0/Icon " + Game.SlotPoint(item.part));
        Assert.Same(item, Player.equipList[item.part]);
        Assert.Empty(Player.bagList);
        Assert.False(Game.Find(Game.Bag + "Slot0/Icon").activeInHierarchy);
        Assert.Same(item.image, Game.Get<Image>(Game.Equip + Game.Slots[item.part] + "/Icon").sprite);
        Assert.Equal(Player.playerStatus[item.baseStatus - 1].ToString(), Value(item.baseStatus - 1));
        Assert.NotEqual(attribute, Value(item.baseStatus - 1));
    }

    [Fact]
    public void DropOnAnotherPartsSlotChangesNothing()
    {
        Equipment item = Game.Item(part: 1);
        Game.OpenWith(item);
        // A weapon (part 1) dropped on the helm slot (part 2) is rejected: it stays in the bag,
        // its icon returns to the slot's origin and the slot keeps its rarity colour.
        Game.Run("drag " + Game.Bag + "Slot0/Icon " + Game.SlotPoint(2));
        Assert.Empty(Player.equipList);
        Assert.Same(item, Player.bagList[0]);
        Assert.Equal(Vector3.zero.ToString(), Game.Find(Game.Bag + "Slot0/Icon").transform.localPosition.ToString());
        Assert.Equal(new[] { "#FFFFFFFF", "#00B3FFFF", "#FFFF00FF" }[item.rare], Game.Get<Image>(Game.Bag + "Slot0").color.ToString());
    }

    [Fact]
    public void EquippingASecondItemOfAPartSwapsTheFirstBack()
    {
        Equipment first = Game.Item(part: 3), second = Game.Item(part: 3);
        Game.OpenWith(first, second);
        // Both drags use Slot0 because the second item moves up once the first is equipped, and
        // equipping the second pushes the first back into the bag.
        Game.Run("drag " + Game.Bag + "Slot0/Icon " + Game.SlotPoint(3), "drag " + Game.Bag + "Slot0/Icon " + Game.SlotPoint(3));
        Assert.Same(second, Player.equipList[3]);
        Assert.Equal(new[] { first }, Player.bagList);
        // Defend is stat 8 of the worn item plus base defend plus strength times StrToDefend, and
        // only the second item counts, which shows the first item's bonus was taken off.
        Assert.Equal(second.equipStatus[8] + Player.BasStatus.Defend + Player.SumStatus.Strength * Player.StrToDefend, Player.SumStatus.Defend);
    }

    [Fact]
    public void DraggingAnEquippedItemToTheBackpackUnequipsIt()
    {
        Equipment item = Game.Item(part: 1);
        Game.OpenWith(item);
        // Attack is read before equipping so that unequipping can be shown to restore it exactly.
        double attack = Player.SumStatus.Attack;
        Game.Run("drag " + Game.Bag + "Slot0/Icon " + Game.SlotPoint(1));
        Assert.True(Player.SumStatus.Attack > attack);
        // Dropping the weapon icon on the backpack unequips the weapon into the bag, hides the
        // weapon slot icon and shows it in Slot0.
        Game.Run("drag " + Game.Equip + "Weapon/Icon 940 360");
        Assert.Empty(Player.equipList);
        Assert.Equal(new[] { item }, Player.bagList);
        Assert.Equal(attack, Player.SumStatus.Attack);
        Assert.False(Game.Find(Game.Equip + "Weapon/Icon").activeInHierarchy);
        Assert.True(Game.Find(Game.Bag + "Slot0/Icon").activeInHierarchy);
    }

    [Fact]
    public void DiscardFromTheBackpackRemovesOrKeeps()
    {
        // The two rarities give different slot colours, so after the first item is removed Slot0
        // must show the second item's colour.
        Equipment first = Game.Item(rare: 0), second = Game.Item(rare: 2);
        Game.OpenWith(first, second);
        Game.Run("drag " + Game.Bag + "Slot0/Icon 5 5");
        Assert.True(Commands.Visible(Game.Find("Info/DeleteBag")));
        Game.Run("click Info/DeleteBag/Cancel");
        Assert.False(Commands.Visible(Game.Find("Info/DeleteBag")));
        Assert.Equal(new[] { first, second }, Player.bagList);

        Game.Run("drag " + Game.Bag + "Slot0/Icon 5 5", "click Info/DeleteBag/Remove");
        Assert.Equal(new[] { second }, Player.bagList);
        Assert.Equal("#FFFF00FF", Game.Get<Image>(Game.Bag + "Slot0").color.ToString());
        // The slot that is now empty takes the empty-slot colour and hides its icon.
        Assert.Equal("#785D38FF", Game.Get<Image>(Game.Bag + "Slot1").color.ToString());
        Assert.False(Game.Find(Game.Bag + "Slot1/Icon").activeInHierarchy);
    }

    [Fact]
    public void DiscardAnEquippedItemTakesItOffOrKeepsIt()
    {
        Equipment item = Game.Item(part: 2);
        Game.OpenWith(item);
        double hp = Player.SumStatus.HP;
        // The item is equipped first, so dragging the helm icon away opens the equipped-item
        // dialog rather than the backpack one.
        Game.Run("drag " + Game.Bag + "Slot0/Icon " + Game.SlotPoint(2), "drag " + Game.Equip + "Helm/Icon 5 5");
        Assert.True(Commands.Visible(Game.Find("Info/DeleteEquip")));
        Game.Run("click Info/DeleteEquip/Cancel");
        Assert.Same(item, Player.equipList[2]);
        Assert.True(Game.Find(Game.Equip + "Helm/Icon").activeInHierarchy);

        // Remove discards the item: it is neither worn nor returned to the bag, and HP falls back
        // to its value from before equipping.
        Game.Run("drag " + Game.Equip + "Helm/Icon 5 5", "click Info/DeleteEquip/Remove");
        Assert.Empty(Player.equipList);
        Assert.Empty(Player.bagList);
        Assert.Equal(hp, Player.SumStatus.HP);
        Assert.False(Game.Find(Game.Equip + "Helm/Icon").activeInHierarchy);
    }

    [Theory]
    [InlineData(0, "#FFFFFFFF")]
    [InlineData(1, "#00B3FFFF")]
    [InlineData(2, "#FFFF00FF")]
    public void TooltipShowsTheItemInItsRaritysColour(int rare, string colour)
    {
        // worn gets a different part than item so both can be shown at once: item stays in Slot0
        // and worn goes to its equipment slot, which covers a tooltip from each area.
        Equipment item = Game.Item(rare: rare), worn = Game.Item(part: item.part == 1 ? 2 : 1, rare: rare);
        Game.OpenWith(item, worn);
        Game.Run("drag " + Game.Bag + "Slot1/Icon " + Game.SlotPoint(worn.part));
        foreach (var (icon, shown) in new[] { (Game.Bag + "Slot0/Icon", item), (Game.Equip + Game.Slots[worn.part] + "/Icon", worn) })
        {
            string tip = Game.Run("enter " + icon, "show Tooltip");
            // Only the name line carries the rarity colour after its text.
            Assert.Contains("text \"名称：" + shown.name + "\" " + colour, tip);
            Assert.Contains("text \"部位：" + shown.partName + "\"", tip);
            Assert.Contains("text \"等级：" + shown.level + "\"", tip);
            Assert.Contains("text \"" + shown.baseDescribe + "\"", tip);
            // Splitting on the mod path counts the modifier lines, which must match modList one
            // for one.
            Assert.Equal(shown.modList.Count, tip.Split("Tooltip/Panel/Mod").Length - 1);
            Game.Run("exit " + icon);
            // After exit only the Tooltip root line at 640 360 remains, and removing that line
            // must leave nothing.
            Assert.Equal("", Game.Run("show Tooltip").Replace("Tooltip at (640.00, 360.00, 0.00)\n", ""));
        }
    }
}
