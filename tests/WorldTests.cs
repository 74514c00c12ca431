/*
 * Checks the world scene: stat sums and levelling, the HUD bars and skill icons, movement and the
 * following camera, looting with X, the three skill shapes and their damage, cooldowns, skill
 * choice, kills, regeneration, the refill and quit keys, and a spinning object. Each test loads
 * the scene in the constructor, drives it with Game.Run, and reads the results from the player,
 * from Monster1 to Monster3, and from the printed shapes and texts. Monsters start at 75 HP, and
 * in these tests Monster1 takes the skills' damage.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    public WorldTests() => Game.Load();

    PlayerCharacer Player => Game.Player;
    MonsterCharacter Monster(int n) => Game.Get<MonsterCharacter>("Monster" + n);

    [Fact]
    public void StatsSumBaseEquipmentAndConversionsAndLevelUp()
    {
        var p = Player;
        // Each derived total is the base value plus the summed attribute times its conversion
        // rate.
        Assert.Equal(p.BasStatus.HP + p.SumStatus.Strength * p.StrToHP, p.SumStatus.HP);
        Assert.Equal(p.BasStatus.Attack + p.SumStatus.Strength * p.StrToAttack, p.SumStatus.Attack);
        Assert.Equal(p.BasStatus.AttackSpeed + p.SumStatus.Dexterity * p.DexToAttackSpeed, p.SumStatus.AttackSpeed);

        // HP is lowered so that the refill on level-up can be seen.
        p.CurStatus.HP = 1;
        // 99 of the 100 needed is not enough to level up.
        p.UpdateExp(99);
        Assert.Equal(1, p.BasStatus.Level);
        p.UpdateExp(51);  // 150 of 100: one level, the surplus dropped
        Assert.Equal(2, p.BasStatus.Level);
        Assert.Equal(0, p.BasStatus.CurExp);
        // At level 2 the need rises to 400 and strength grows to 12.
        Assert.Equal(400, p.NeedExp);
        Assert.Equal(12, p.SumStatus.Strength);
        Assert.Equal(p.SumStatus.HP, p.CurStatus.HP);

        // At level 30 even a huge gain adds no level, and the current exp is cleared to 0.
        p.BasStatus.Level = 30;
        p.BasStatus.CurExp = 10;
        p.UpdateExp(100000);
        Assert.Equal(30, p.BasStatus.Level);
        Assert.Equal(0, p.BasStatus.CurExp);
    }

    [Fact]
    public void NewGameShowsFullBarsAndSkillIcons()
    {
        string hud = Game.Run("show HUD");
        // A new game shows full HP and MP and empty exp, both as text and as slider values 1, 1
        // and 0.
        Assert.Contains("HUD/HP/Text at (140.00, 90.00, 0.00) text \"100 / 100\"", hud);
        Assert.Contains("HUD/MP/Text at (140.00, 65.00, 0.00) text \"80 / 80\"", hud);
        Assert.Contains("HUD/Exp/Text at (140.00, 40.00, 0.00) text \"0 / 100\"", hud);
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { "HP", "MP", "Exp" }.Select(s => Game.Get<Slider>("HUD/" + s).value));
        // Skill icons sit 100 apart starting at x 640, and each prints its sprite name.
        Assert.Contains("HUD/skill1/Icon at (640.00, 60.00, 0.00) image Sweep", hud);
        Assert.Contains("HUD/skill2/Icon at (740.00, 60.00, 0.00) image Charge", hud);
        Assert.Contains("HUD/skill3/Icon at (840.00, 60.00, 0.00) image IceRing", hud);
    }

    [Fact]
    public void AxisTurnsAndMovesThePlayerAndTheCameraFollows()
    {
        var anim = Game.Get<Animator>("Player");
        // The camera offset is taken first so that following can be checked as an unchanged
        // offset.
        Vector3 offset = Game.Find("Camera").transform.position - Player.transform.position;
        Game.Run("axis Horizontal 1", "wait 1");
        Assert.True((bool)anim.values["run"]);
        // The run flag clears once the axis returns to 0, and the short wait lets a frame pass.
        Game.Run("axis Horizontal 0", "wait 0.1");
        Assert.False((bool)anim.values["run"]);
        Vector3 at = Player.transform.position;
        Assert.InRange(at.x, 3.0f, 3.1f);  // MoveSpeed 10 x 0.3 for one second, and the frame of letting go
        // Moving along +x turns the player to face right.
        Assert.Equal(Vector3.right.ToString(), Player.transform.forward.ToString());
        Assert.Equal(offset.ToString(), (Game.Find("Camera").transform.position - at).ToString());
    }

    [Fact]
    public void XLootsIntoTheBagUpToForty()
    {
        Game.Run("down X");
        Equipment item = Player.bagList[0];
        var icon = Game.Get<Image>(Game.Bag + "Slot0/Icon");
        Assert.Same(item.image, icon.sprite);
        // The slot colour is chosen by rarity as the index into this array.
        Assert.Equal(new[] { "#FFFFFFFF", "#00B3FFFF", "#FFFF00FF" }[item.rare], Game.Get<Image>(Game.Bag + "Slot0").color.ToString());

        // Forty presses fill the bag, and the forty-first prints the bag-full message and adds
        // nothing.
        for (int i = 1; i < 40; i++) Game.Run("down X");
        Assert.Equal(40, Player.bagList.Count);
        Assert.Contains("背包满了", Game.Run("down X"));
        Assert.Equal(40, Player.bagList.Count);
    }

    [Fact]
    public void SectorSkillHitsOnceOnReleaseAndShieldsTheEnemyBehind()
    {
        // Holding Fire1 draws the sector preview: a red mesh of 102 vertices at height 0.1, facing
        // +z.
        Assert.Contains("mesh at (0.00, 0.10, 0.00) facing (0.00, 0.00, 1.00) mesh 102 vertices #FF0000FF", Game.Run("down Fire1", "show mesh"));
        // Release removes the preview and hits once: Monster1 loses Attack and the other two keep
        // 75.
        Game.Run("up Fire1");
        Assert.Null(Game.Find("mesh"));
        Assert.Equal(75 - (float)Player.CurStatus.Attack, Monster(1).curHP);
        Assert.Equal(75, Monster(2).curHP);
        Assert.Equal(75, Monster(3).curHP);
        Assert.True((bool)Game.Get<Animator>("Player").values["attack"]);
        Assert.True(Game.Get<AudioSource>("Player/Audio/AttackSound").played);
        // The cooldown starts at maxCD, and a precision of 1 allows for the time that has passed.
        Assert.Equal(Player.skill1.maxCD, Player.skill1.curCD, 1);

        // During the cooldown a press does nothing.
        Game.Run("down Fire1", "up Fire1");
        Assert.Null(Game.Find("mesh"));
        Assert.Equal(75 - (float)Player.CurStatus.Attack, Monster(1).curHP);
    }

    [Fact]
    public void CircleAndRectangleSkillsDrawTheirShapesAndDealTheirDamage()
    {
        // Space holds the circle skill, shown as a blue 301-vertex mesh and a 301-point outline,
        // and the release removes the outline and deals Spell.
        string drawn = Game.Run("down Space", "show mesh", "show line");
        Assert.Contains("mesh 301 vertices #0000FFFF", drawn);
        Assert.Contains("line 301 points", drawn);
        Game.Run("up Space");
        Assert.Null(Game.Find("line"));
        Assert.True(Game.Get<AudioSource>("Player/Audio/CastSound").played);
        Assert.Equal(75 - (float)Player.CurStatus.Spell, Monster(1).curHP);

        // Fire2 draws a red 6-vertex rectangle, and Monster1's total loss of Spell plus Attack
        // shows the rectangle dealt Attack while Monster2 stayed untouched.
        Assert.Contains("mesh 6 vertices #FF0000FF", Game.Run("down Fire2", "show mesh"));
        Game.Run("up Fire2");
        Assert.Equal(75 - (float)(Player.CurStatus.Spell + Player.CurStatus.Attack), Monster(1).curHP);
        Assert.Equal(75, Monster(2).curHP);
    }

    [Fact]
    public void CooldownMaskAndCountdown()
    {
        // Half a second after casting, the mask fill is the remaining fraction curCD / maxCD, and
        // the countdown shows curCD to one decimal followed by s.
        Game.Run("down Fire1", "up Fire1", "wait 0.5");
        var mask = Game.Get<Image>("HUD/skill1/Mask");
        Assert.Equal(Player.skill1.curCD / Player.skill1.maxCD, mask.fillAmount, 2);
        Assert.Equal(Player.skill1.curCD.ToString("f1") + "s", Game.TextOf("HUD/skill1/Mask/Time"));
        // Three more seconds end the cooldown: the fill drops to 0 and the countdown hides.
        Game.Run("wait 3");
        Assert.Equal(0, mask.fillAmount);
        Assert.False(Game.Find("HUD/skill1/Mask/Time").activeInHierarchy);
    }

    [Fact]
    public void ChoosingASkillPutsItOnTheButton()
    {
        // Clicking the button opens a list with one entry per skill, three here.
        Game.Run("click HUD/skill1");
        Assert.Equal(3, Game.Find("HUD/skill1/List").transform.childCount);
        // Choosing entry 1 puts skillList[1] on skill1, closes the list and swaps the icon, and
        // Fire1 then draws the 301-vertex circle.
        Game.Run("click HUD/skill1/List/1/Icon");
        Assert.Same(Player.skillList[1], Player.skill1);
        Assert.False(Commands.Visible(Game.Find("HUD/skill1/List")));
        Assert.Equal("IceRing", Game.Get<Image>("HUD/skill1/Icon").sprite.name);
        Assert.Contains("mesh 301 vertices", Game.Run("down Fire1", "show mesh"));
    }

    [Fact]
    public void TwoKillsDropLootAndLevelThePlayerUp()
    {
        Assert.Equal(75, Monster(1).curHP);
        // At 20 HP each monster dies from one sector hit: the first hit kills Monster1, the second
        // reaches Monster2, and the two-second wait lets the cooldown pass between them.
        Monster(1).curHP = Monster(2).curHP = 20;
        Game.Run("down Fire1", "up Fire1", "wait 2", "down Fire1", "up Fire1", "wait 0.1");
        Assert.Null(Game.Find("Monster1"));
        Assert.Null(Game.Find("Monster2"));
        // Each kill drops one item, and the two kills give enough exp for level 2, where HP totals
        // 130 and MP is refilled.
        Assert.Equal(2, Player.bagList.Count);
        Assert.Equal(2, Player.BasStatus.Level);
        Assert.Equal(130, Player.SumStatus.HP);
        Assert.Equal(Player.SumStatus.MP, Player.CurStatus.MP);
        Assert.Contains("text \"130 / 130\"", Game.Run("show HUD/HP"));
    }

    [Fact]
    public void RegenerationEachSecondUpToTheMaximum()
    {
        Player.CurStatus.HP = 50;
        Player.CurStatus.MP = Player.SumStatus.MP - 1;
        Monster(3).curHP = 50;
        // Just over a second gives one regeneration tick: HP gains PerHP, MP stops at its maximum,
        // and Monster3 gains 1.
        Game.Run("wait 1.1");
        Assert.Equal(50 + Player.CurStatus.PerHP, Player.CurStatus.HP);
        Assert.Equal(Player.SumStatus.MP, Player.CurStatus.MP);
        Assert.Equal(51, Monster(3).curHP);
    }

    [Fact]
    public void ZRefillsCurrentStats()
    {
        Player.CurStatus.HP = 1;
        Player.CurStatus.MP = 1;
        // Z sets current HP and MP back to their sums.
        Game.Run("down Z");
        Assert.Equal(Player.SumStatus.HP, Player.CurStatus.HP);
        Assert.Equal(Player.SumStatus.MP, Player.CurStatus.MP);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Commands.Run returns true to keep going and false after Escape.
        Assert.True(Commands.Run("down X", System.IO.TextWriter.Null));
        Assert.False(Commands.Run("down Escape", System.IO.TextWriter.Null));
    }

    [Fact]
    public void RotatorSpinsAtItsSpeed()
    {
        // Only the horizontal parts of forward are compared, through the dot and cross products
        // below.
        Transform t = Game.Find("Rotator").transform;
        Vector3 before = t.forward;
        Game.Run("wait 1");
        Vector3 after = t.forward;
        Assert.Equal(0, before.x * after.x + before.z * after.z, 3);  // 90 degrees
        Assert.Equal(1, before.z * after.x - before.x * after.z, 3);  // clockwise seen from above
    }
}
