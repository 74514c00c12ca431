/*
 * Rolls a random item from the JSON tables GameManager loads, so GameManager.ReadJson must have
 * run first. CreateEquip works in a fixed order: pick a base row, pick a rarity, build the name
 * from both, add rarity-dependent mods, then load a sprite by part. Stats collect in equipStatus,
 * keyed by the 1-based status index that also indexes statusNameArray. level must be set before
 * CreateEquip, because it scales the base value and picks the mod band.
 */
using LitJson;
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Equipment
{
    public int level;
    public int part; // 装备部位
    public string partName; // 装备部位名字
    public int rare; // 装备稀有度
    public string rareName; // 装备稀有度名字
    public string baseName; // 装备类型名字
    public int modNum; // 词缀数
    public int baseStatus; // 装备基础属性
    public double baseValue; // 装备始上属性
    public JsonData baseData; // 基底属性Json数据
    public JsonData modData; // 词缀属性Json数据
    public Dictionary<int, double> equipStatus; // 装备属性
    public String baseDescribe; // 基础属性说明文字
    public List<String> modList; // 词缀列表
    public Sprite image;
    public string name;
    public int[] rareArray = {0, 1, 2};
    public String[] rareNameArray = {"普通的", "魔法的", "精华的"};

    public String[] partNameArray = {"武器", "头盔", "衣服", "手套 ", "鞋", "戒指", "项链"};

    public String[] statusNameArray =
    {
        "力量", "智力", "敏捷", "生命", "魔力", "物理伤害", "法术伤害", "防御", "抗性", "攻击速度", "施法速度", "移动速度", "每秒生命回复", "每秒魔力回复"
    };

    public void CreateEquip()
    {
        modList = new List<string>();
        modData = GameManager.modData;
        baseData = GameManager.baseData;
        equipStatus = new Dictionary<int, double>();
        RanBase();
        RanRare();
        name = rareName + baseName;
        RanModStatus();
        LoadImage();
    }

    /// <summary>
    /// 随机装备底子
    /// </summary>
    public void RanBase()
    {
        int j;
        int count = baseData.Count;
        int i = Random.Range(0, count);
        JsonData data = baseData[i];
        part = (int) data["Part"];
        // Part is 1-based, so values 1–7 map to partNameArray entries 0–6.
        partName = partNameArray[part - 1]; // 装备部位
        baseName = data["Name"].ToString(); // 装备类型名字
        baseStatus = (int) data["Status"]; // 装备基础属性
        // Level tiers set the multiplier: up to 5 gives ×1, 6–10 gives ×2, and anything higher ×3.
        // For example, Value 4 at level 8 becomes 8.
        if (level <= 5)
        {
            j = 1;
        }
        else if (level <= 10)
        {
            j = 2;
        }
        else
        {
            j = 3;
        }

        baseValue = (double) data["Value"] * j;
        // The base value is stored before any mods roll, so a mod on the same status adds to it.
        equipStatus[baseStatus] = baseValue; // 装备属性
        baseDescribe = "基础属性为：" + statusNameArray[baseStatus - 1] + " + " + baseValue;
    }

    /// <summary>
    /// 随机稀有度
    /// </summary>
    public void RanRare()
    {
        // The integer Range excludes its upper bound, so indices 0–2 come up with equal chance.
        int i = Random.Range(0, 3);
        rare = rareArray[i]; // 装备稀有度
        rareName = rareNameArray[rare]; // 装备稀有度名字
    }

    /// <summary>
    /// 随机词缀数目并填充
    /// </summary>
    public void RanModStatus()
    {
        // Rarities 0, 1 and 2 give 0, 2 and 4 mods. Each RanMod call appends one line to modList.
        switch (rare)
        {
            case (0):
                modNum = 0;
                break;
            case (1):
                modNum = 2;
                RanMod();
                RanMod();
                break;
            case (2):
                modNum = 4;
                RanMod();
                RanMod();
                RanMod();
                RanMod();
                break;
        }
    }

    /// <summary>
    /// 随机一个词缀
    /// </summary>
    public void RanMod()
    {
        int i;
        // Mod rows come in bands of 42: rows 0–41 for level ≤5, rows 42–83 for 6–10, and rows
        // 84–125 above that. The table therefore needs at least 126 rows, and repeated draws can
        // pick the same row.
        if (level <= 5)
        {
            i = Random.Range(0, 42);
        }
        else if (level <= 10)
        {
            i = Random.Range(42, 42 + 42);
        }
        else
        {
            i = Random.Range(84, 84 + 42);
        }

        JsonData data = modData[i];
        int status = (int) data["Status"];
        String name = statusNameArray[status - 1];
        String mod = name + " + " + data["Value"];
        modList.Add(mod); // 词缀列表
        // Rolling the same status twice sums its values under one key.
        if (equipStatus.ContainsKey(status))
        {
            equipStatus[status] += (double) data["Value"]; // 装备属性
        }
        else
        {
            equipStatus[status] = (double) data["Value"];
        }
    }

    /// <summary>
    /// 加载装备图片
    /// </summary>
    public void LoadImage()
    {
        // A part outside 1–7 leaves image unset.
        switch (part)
        {
            case (1):
                image = Resources.Load("Equipment/" + "Heavy Sword1_1", typeof(Sprite)) as Sprite;
                break;
            case (2):
                image = Resources.Load("Equipment/" + "Heavy Helm_1", typeof(Sprite)) as Sprite;
                break;
            case (3):
                image = Resources.Load("Equipment/" + "Heavy Armor_1", typeof(Sprite)) as Sprite;
                break;
            case (4):
                image = Resources.Load("Equipment/" + "Heavy Glove_1", typeof(Sprite)) as Sprite;
                break;
            case (5):
                image = Resources.Load("Equipment/" + "Heavy Boots_1", typeof(Sprite)) as Sprite;
                break;
            case (6):
                image = Resources.Load("Equipment/" + "Leather Bracelet_2", typeof(Sprite)) as Sprite;
                break;
            case (7):
                image = Resources.Load("Equipment/" + "Heavy Belt_1", typeof(Sprite)) as Sprite;
                break;
        }
    }
}
