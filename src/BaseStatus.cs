/// <summary>
/// Stat block with level and experience; the first fourteen fields follow the same order as
/// Equipment.statusNameArray.
/// </summary>
public class BaseStatus
{
    public double Strength; // 力量
    public double Intelligence; // 智力
    public double Dexterity; // 敏捷
    public double HP; // 生命
    public double MP; // 魔力
    public double Attack; // 物理攻击
    public double Spell; // 法术伤害
    public double Defend; // 物理防御
    public double Resistance; // 法术防御
    public double AttackSpeed; // 攻击速度
    public double CastSpeed; // 施法速度
    public double MoveSpeed; // 移动速度
    public double PerHP; // 每秒生命回复
    public double PerMP; // 每秒魔力回复
    public int Level; // 等级
    public double CurExp; // 当前经验值
}
