/// <summary>
/// Current stats in the same field order as BaseStatus.
/// </summary>
public class CurrentStatus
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
}
