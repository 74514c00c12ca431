/*
 * Enemy that faces a random direction on spawn. On death it rolls an Equipment drop, awards exp to
 * the player and destroys itself. It empties UpdateMovement, so the base class never turns it or
 * sets dir, and it stays in place. Health regenerates by perHP once per accumulated second through
 * Recovery, and damage arrives from outside through TakeDamege.
 */
using UnityEngine;

public class MonsterCharacter : Characters
{
    public int level; // 等级
    public int exp; // 杀死后给予的经验值
    public float maxHP; // 最大生命
    public float curHP; // 当前生命
    public float attack; // 攻击力
    public float defend; // 防御
    public float resistance; // 抗性
    public float moveSpeed; // 移速

    public float perHP;
    public double PerSecond;
    
    private Vector3 playerForward; // 怪物面朝方向
    public float attakAngle; // 怪物攻击的最大角度
    public float pmAngle; // 怪物和玩家的夹角
    public float distance; // 怪物和玩家的距离
    public Vector3 playerMonster; // 怪物指向玩家的方向
    public bool inAttackRange; // 是否进入攻击范围
    
    protected override void Awake()
    {
        base.Awake();
        // The integer Range gives a yaw from 0 to 359 degrees.
        int ranRotation = Random.Range(0, 360);
        transform.rotation = Quaternion.Euler(0, ranRotation, 0);
    }
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // These Start assignments overwrite whatever the inspector set for these fields.
        attakAngle = 60;
        maxHP = 75;
        curHP = maxHP;
        exp = 50;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        if (curHP <= 0)
        {
            // The drop's level is never set and stays 0. It therefore gets the ×1 base value and
            // mods from rows 0–41.
            Equipment eq = new Equipment();
            eq.CreateEquip();
            PlayerCharacer.Instance.UpdateExp(exp);
            // 40 matches the backpack's slot count. At 40 items the drop is logged and discarded.
            if (PlayerCharacer.Instance.bagList.Count == 40)
            {
                Debug.Log("背包满了，装备被丢弃");
            }

            if (PlayerCharacer.Instance.bagList.Count < 40)
            {
                PlayerCharacer.Instance.bagList.Add(eq);
            }

            // Destroy takes effect at the end of the frame, so the regeneration code below still
            // runs this frame.
            Destroy(this.gameObject);
        }

        // The overshoot past one second is dropped when PerSecond resets to 0.
        if (PerSecond >= 1)
        {
            Recovery();
            PerSecond = 0;
        }

        PerSecond += Time.deltaTime;
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
    }

    protected override void UpdateControll()
    {
        base.UpdateControll();
    }

    protected override void UpdateMovement()
    {
    }

    protected override void UpdateDamageControll()
    {
        base.UpdateDamageControll();
    }

    public void TakeDamege(float damage)
    {
        curHP -= damage;
        Debug.Log(curHP);
    }

    public void Recovery()
    {
        // Recovery can exceed maxHP by up to perHP before being clamped. For example, maxHP 75,
        // curHP 74 and perHP 5 give 79, which is clamped to 75 the next second.
        if (curHP < maxHP)
        {
            curHP += perHP;
        }
        else
        {
            curHP = maxHP;
        }
    }
}
