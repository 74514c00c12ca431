/*
 * Plain data for one skill, filled by PlayerCharacer; curCD counts down to 0 and maxCD is set on
 * each cast.
 */
using UnityEngine;

public class Skill
{
    public int id;
    public string skillName;
    public int type;
    public float angle;
    public float radius;
    public int centor;
    public float longth;
    public float width;
    public float cd;
    public float curCD;
    public float maxCD;
    public int damageType;
    public int colorType;

    public Sprite image;
    public Color color;
}
