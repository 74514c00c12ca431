using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads Play's scene and drives it with Play's commands.
public static class Game
{
    public static PlayerCharacer Player => PlayerCharacer.Instance;

    public static void Load() => Scene.Load();

    // Runs the lines as Play does; returns what they and the game printed.
    public static string Run(params string[] lines) => Capture(() =>
    {
        foreach (var line in lines) Commands.Run(line, Console.Out);
    });

    public static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Find(string path) => Commands.Find(path);
    public static T Get<T>(string path) => Find(path).GetComponent<T>();
    public static string TextOf(string path) => Get<UnityEngine.UI.Text>(path).text;

    // A random item of the wanted part (0: any) and rarity (-1: any), made as the game makes one.
    public static Equipment Item(int part = 0, int rare = -1)
    {
        while (true)
        {
            var equip = new Equipment();
            equip.CreateEquip();
            if ((part == 0 || equip.part == part) && (rare < 0 || equip.rare == rare)) return equip;
        }
    }

    // Puts items into the backpack as X does and opens the info screen.
    public static void OpenWith(params Equipment[] items)
    {
        Player.bagList.AddRange(items);
        playerBackpack.Instance.UpdateBackpack();
        Run("down B");
    }

    public const string Bag = "Info/Area/Backpack/";
    public const string Equip = "Info/Area/Equipment/";
    public static readonly string[] Slots = { "", "Weapon", "Helm", "Cloth", "Gauntlets", "Shoes", "Ring", "Amulet" };
    // Screen centre of the equipment slot of a part.
    public static string SlotPoint(int part) => "520 " + (600 - 70 * (part - 1));
}
