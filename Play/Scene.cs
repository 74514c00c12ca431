// Plays the engine's part: builds in code the scene that the game's scripts expect (Unity's scene
// file is not here), on the stand-in engine in stubs/. Screen: 1280 x 720, origin bottom left.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The time every frame advances; 50 frames make one second of play.
    /// </summary>
    public const float Step = 0.02f;

    // Loads a new game and runs its first frame.
    public static void Load()
    {
        // Awake runs during Build as each component is added; this first frame sends Start and
        // then the updates.
        Engine.LoadScene(Build);
        Engine.Frame(Step);
    }

    static void Build()
    {
        // Added first, so its Awake runs before any other script's, and it is the first root,
        // which puts its Start first too.
        new GameObject("GameManager").AddComponent<GameManager>();

        var player = new GameObject("Player", typeof(Animator), typeof(Rigidbody));
        player.tag = "Player";
        player.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        foreach (var part in new[] { "Body", "Head", "Weapon" }) Child(part, player);
        var audio = Child("Audio", player);
        Child("AttackSound", audio).AddComponent<AudioSource>();
        Child("CastSound", audio).AddComponent<AudioSource>();
        // Added after the parts and sounds exist, because AddComponent on an active object runs
        // Awake at once and anything Awake looks up must already be there.
        player.AddComponent<PlayerCharacer>();

        new GameObject("Camera").AddComponent<PlayerCamera>().transform.position = new Vector3(0, 8, -6);

        // One in the first skill's sector, one straight behind it, one off to the side.
        Monster("Monster1", 0, 2);
        Monster("Monster2", 0, 4);
        Monster("Monster3", 4, 0);

        var spin = new GameObject("Rotator").AddComponent<rotator>();
        spin.direction = new Vector3(0, 1, 0);
        spin.speed = 90;

        BuildHud();
        BuildInfo();

        var tip = UI("Tooltip", null, 640, 360, 300, 240).AddComponent<Equipinfo>().gameObject;
        var panel = UI("Panel", tip, 0, 0, 300, 240);
        string[] lines = { "Name", "Part", "Level", "Base", "Mod1", "Mod2", "Mod3", "Mod4" };
        for (int i = 0; i < lines.Length; i++)
        {
            // Lines step down 28 units from y 100, so Name sits at 100 and Mod4 (i 7) at -96.
            var text = UI(lines[i], panel, 0, 100 - 28 * i, 280, 24);
            text.AddComponent<Text>();
            text.SetActive(i < 4);
        }
        // Hidden only after its lines exist, so each Text was added to an active object and got
        // its Awake at that point.
        panel.SetActive(false);
    }

    static void Monster(string name, float x, float z)
    {
        var go = new GameObject(name, typeof(Rigidbody));
        go.tag = "enemy";
        go.transform.position = new Vector3(x, 0, z);
        go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        // perHP is set after AddComponent has already run Awake, but before the first frame sends
        // Start.
        go.AddComponent<MonsterCharacter>().perHP = 1;
    }

    static void BuildHud()
    {
        // A strip along the bottom of the screen: centred at (640, 60) and 1280 by 120, so it
        // covers y 0 to 120.
        var hud = UI("HUD", null, 640, 60, 1280, 120);
        hud.AddComponent<MainInterface>();
        string[] bars = { "HP", "MP", "Exp" };
        for (int i = 0; i < 3; i++)
        {
            // The bars sit 500 left of the HUD's centre, at screen x 140, and at screen y 90, 65
            // and 40 for HP, MP and Exp.
            var bar = UI(bars[i], hud, -500, 30 - 25 * i, 200, 20);
            bar.AddComponent<Slider>();
            foreach (var part in new[] { "Background", "Fill", "Handle" }) UI(part, bar, 0, 0, 200, 20);
            UI("Text", bar, 0, 0, 200, 20).AddComponent<Text>();
        }

        // The list entry prefab, not itself in the scene: a clicked entry runs ListSkill.OnClick.
        var entry = Engine.Prefab(UI("Entry", null, 0, 0, 64, 64));
        var entryIcon = UI("Icon", entry, 0, 0, 60, 60);
        entryIcon.AddComponent<Image>();
        // The listener is bound to the prefab's own ListSkill; Instantiate's Remap is what points
        // each copy's button at that copy's ListSkill.
        entryIcon.AddComponent<Button>().onClick.AddListener(entryIcon.AddComponent<ListSkill>().OnClick);

        for (int i = 1; i <= 3; i++)
        {
            // skill1, skill2 and skill3 land at screen x 640, 740 and 840.
            var button = UI("skill" + i, hud, -100 + 100 * i, 0, 80, 80);
            button.AddComponent<Image>();
            var skill = button.AddComponent<CurSkill>();
            skill.prefeb = entry;
            button.AddComponent<Button>().onClick.AddListener(skill.OnClick);
            // The children come in this order: Icon 0, Mask 1 (which holds Time), Frame 2, List 3.
            UI("Icon", button, 0, 0, 80, 80).AddComponent<Image>();
            var mask = UI("Mask", button, 0, 0, 80, 80);
            mask.AddComponent<Image>();
            UI("Time", mask, 0, 0, 80, 30).AddComponent<Text>();
            UI("Frame", button, 0, 0, 80, 80);
            UI("List", button, 0, 120, 80, 240).SetActive(false);
        }

        var bag = UI("Bag", hud, 560, 0, 80, 80);
        bag.AddComponent<Image>();
        var pause = bag.AddComponent<PauseController>();
        bag.AddComponent<Button>().onClick.AddListener(pause.OpenBag);
        var trigger = bag.AddComponent<EventTrigger>();
        trigger.AddListener(EventTriggerType.PointerEnter, pause.PointEnter);
        trigger.AddListener(EventTriggerType.PointerExit, pause.PointExit);
    }

    static void BuildInfo()
    {
        var info = UI("Info", null, 0, 0, 1280, 720);
        // Commands.Visible hides everything under a disabled Canvas, so this Canvas switches the
        // whole panel; it starts enabled.
        info.AddComponent<Canvas>();
        info.AddComponent<playerinfo>();
        var area = UI("Area", info, 640, 360, 1200, 640);

        var status = UI("Status", area, -440, 0, 300, 600);
        status.AddComponent<statusInfo>();
        for (int i = 0; i < 15; i++) UI("Value" + i, status, 0, 280 - 40 * i, 280, 36).AddComponent<Text>();

        var equipment = UI("Equipment", area, -120, 0, 260, 600);
        equipment.AddComponent<playerEquipment>();
        UI("Title", equipment, 0, 280, 260, 40);
        string[] slots = { "Weapon", "Helm", "Cloth", "Gauntlets", "Shoes", "Ring", "Amulet" };
        // Paired with slots by index, so the Helm's icon is tagged "head".
        string[] tags = { "weapon", "head", "cloth", "gauntlets", "shoes", "ring", "amulet" };
        for (int i = 0; i < 7; i++)
        {
            var slot = UI(slots[i], equipment, 0, 240 - 70 * i, 60, 60);
            slot.AddComponent<Image>();
            UI("Label", slot, 0, 0, 60, 60).AddComponent<Text>().text = slots[i];
            var icon = Icon(slot);
            icon.tag = tags[i];
            var item = icon.AddComponent<EquipItem>();
            Wire(icon, item.beginDrag, item.duringDrag, item.endDrag, item.PointerEnter, item.PointerExit);
        }

        var backpack = UI("Backpack", area, 300, 0, 560, 600);
        backpack.AddComponent<playerBackpack>();
        for (int i = 0; i < 40; i++)
        {
            // Eight columns by five rows, 64 apart: slot 0 sits at (-224, 128), slot 7 at (224,
            // 128), slot 8 at (-224, 64) and slot 39 at (224, -128).
            var slot = UI("Slot" + i, backpack, -224 + 64 * (i % 8), 128 - 64 * (i / 8), 56, 56);
            slot.AddComponent<Image>();
            // Icon returns an inactive object, so this item gets no Awake and no frames until
            // SetActive(true) wakes it.
            var item = Icon(slot).AddComponent<BackpackItem>();
            Wire(item.gameObject, item.beginDrag, item.duringDrag, item.endDrag, item.PointerEnter, item.PointerExit);
        }

        UI("Title", info, 640, 700, 400, 40);
        // The dialogs start inactive, so their scripts get no Awake until they are shown.
        Dialog("DeleteEquip", info).AddComponent<DeleteEquip>();
        Dialog("DeleteBag", info).AddComponent<DeleteBag>();
    }

    static GameObject Icon(GameObject slot)
    {
        var icon = UI("Icon", slot, 0, 0, 56, 56);
        icon.AddComponent<Image>();
        icon.SetActive(false);
        return icon;
    }

    static void Wire(GameObject go, UnityAction begin, UnityAction drag, UnityAction end, UnityAction enter, UnityAction exit)
    {
        var trigger = go.AddComponent<EventTrigger>();
        trigger.AddListener(EventTriggerType.BeginDrag, begin);
        trigger.AddListener(EventTriggerType.Drag, drag);
        trigger.AddListener(EventTriggerType.EndDrag, end);
        trigger.AddListener(EventTriggerType.PointerEnter, enter);
        trigger.AddListener(EventTriggerType.PointerExit, exit);
    }

    // Inactive at first; children 1 and 2 are the remove and cancel buttons.
    static GameObject Dialog(string name, GameObject info)
    {
        var dialog = UI(name, info, 640, 360, 400, 200);
        dialog.SetActive(false);
        UI("Text", dialog, 0, 40, 360, 40).AddComponent<Text>().text = "丢弃？";
        UI("Remove", dialog, -80, -50, 120, 40).AddComponent<Button>();
        UI("Cancel", dialog, 80, -50, 120, 40).AddComponent<Button>();
        return dialog;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // A UI object at (x, y) from its parent, its rect w x h around the centre.
    static GameObject UI(string name, GameObject parent, float x, float y, float w, float h)
    {
        // A new object first joins the roots; SetParent then moves it under the parent, and
        // without a parent it stays a root.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform);
        // Positions are offsets added up the chain: skill1's Icon is at the HUD's (640, 60) plus
        // (0, 0) plus (0, 0), and an 80 by 80 rect spans -40 to 40 each way.
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).rect = new Rect(-w / 2, -h / 2, w, h);
        return go;
    }
}
