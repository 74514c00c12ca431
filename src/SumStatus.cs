/*
 * Per-stat totals after base, equipment and primary conversions, filled by
 * PlayerCharacer.UpdateStatus and used as caps for current values.
 */
using UnityEngine;

public class SumStatus
{
    public double Strength;
    public double Intelligence;
    public double Dexterity;
    public double HP;
    public double MP;
    public double Attack;
    public double Spell;
    public double Defend;
    public double Resistance;
    public double AttackSpeed;
    public double CastSpeed;
    public double MoveSpeed;
    public double PerHP;
    public double PerMP;
}
