public class GrowthStatus
{
    public double Strength; // 力量
    public double Intelligence; // 智力
    public double Dexterity; // 敏捷
    public double HP; // 生命
    public double MP; // 魔力
}
