/*
 * Checks that the game's JSON tables load with their expected row counts and that random equipment
 * follows the rules of its level band. The first test reads the tables through GameManager, then
 * loads the scene and captures what the player's own ReadJson prints. The second builds sixty
 * items per level and checks each one against the base row it names and the modifier rows of its
 * band.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void GameDataLoadsEveryTable()
    {
        GameManager.ReadJson();
        Assert.Equal(126, GameManager.modData.Count);
        Assert.Equal(7, GameManager.baseData.Count);
        Assert.Equal(16, GameManager.newGameStatus.Count);
        Assert.Equal(14, GameManager.baseStatus.Count);
        Assert.Equal(5, GameManager.growStatus.Count);
        Assert.Equal(10, GameManager.statusToStatus.Count);
        Assert.Equal(3, GameManager.skillData.Count);

        Game.Load();
        // Player.ReadJson writes to the console, so Capture collects that output, and the trimmed
        // text must be exactly 7.
        Assert.Equal("7", Game.Capture(Game.Player.ReadJson).Trim());
        Assert.Equal(126, Game.Player.mods.Count);
        Assert.Equal(7, Game.Player.basEquip.Count);
        Assert.All(Game.Player.skillList, s => Assert.NotNull(s.image));
    }

    [Theory]
    [InlineData(3, 1, 0)]
    [InlineData(8, 2, 42)]
    [InlineData(12, 3, 84)]
    public void RandomLootFollowsItsLevelBand(int level, int times, int firstMod)
    {
        GameManager.ReadJson();
        string[] rarities = { "普通的", "魔法的", "精华的" };
        // Sixty draws per case make the check random rather than exhaustive, so one run may not
        // produce every rarity or base item.
        for (int n = 0; n < 60; n++)
        {
            var equip = new Equipment { level = level };
            equip.CreateEquip();
            var data = GameManager.baseData.Cast<LitJson.JsonData>().Single(d => d["Name"].ToString() == equip.baseName);
            Assert.Equal((int)data["Part"], equip.part);
            // The band scales the table Value: level 8 gives twice it and level 12 three times it.
            Assert.Equal((double)data["Value"] * times, equip.baseValue);
            Assert.Equal(rarities[equip.rare] + equip.baseName, equip.name);
            // Rarity 0, 1 and 2 carry 0, 2 and 4 modifiers and pick the matching name prefix from
            // rarities.
            Assert.Equal(new[] { 0, 2, 4 }[equip.rare], equip.modList.Count);
            Assert.NotNull(equip.image);

            // Each modifier comes from the band's 42 entries, and bonuses on one stat add up.
            var band = Enumerable.Range(firstMod, 42).Select(i => GameManager.modData[i])
                .Select(d => equip.statusNameArray[(int)d["Status"] - 1] + " + " + d["Value"]).ToList();
            Assert.All(equip.modList, m => Assert.Contains(m, band));
            double mods = equip.modList.Sum(m => double.Parse(m.Split(" + ")[1]));
            // The sum of all equipStatus values must equal the base value plus every modifier's
            // number, to six decimals.
            Assert.Equal(equip.baseValue + mods, equip.equipStatus.Values.Sum(), 6);
        }
    }
}
