/*
 * Drives the player as a singleton component. It loads stats and skills from GameManager's JSON
 * tables, moves and animates from axis input, and runs a press-to-aim, release-to-fire skill flow
 * that hands damage to RayCast. Stats are built in layers: BasStatus plus equipment-derived
 * AddStatus plus primary-stat ratios give SumStatus. SumStatus is mirrored into playerStatus for
 * display and copied into CurStatus as the live, regenerating values. Start must create the
 * containers and run the initializers in its fixed order; leveling, equipping and the Z key then
 * re-run parts of that chain.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PlayerCharacer : Characters
{
    /// <summary>
    /// Set by the first instance to wake; statusInfo reads playerStatus through it.
    /// </summary>
    public static PlayerCharacer Instance;

    public BaseStatus BasStatus;
    public GrowthStatus GrowStatus;
    public AdditionStatus AddStatus;
    public SumStatus SumStatus;
    public CurrentStatus CurStatus;

    /// <summary>
    /// When true, PerHPMP skips regeneration.
    /// </summary>
    public bool isDead;
    private int MaxLevel;

    /// <summary>
    /// Seconds accumulated since the last regeneration tick; reset once it reaches 1.
    /// </summary>
    public double PerSecond;
    /// <summary>
    /// Experience required for the next level, always Level * Level * 100.
    /// </summary>
    public double NeedExp;

    public JsonData baseData;
    public JsonData growData;
    public JsonData newGameStauts;
    public JsonData statusToStatus;

    protected float MoveSpeed;

    public float AttackDistance;

    public bool Fire1Down;
    public bool Fire2Down;

    /// <summary>
    /// True while a skill key is held and its indicator is shown; blocks starting another skill
    /// until release.
    /// </summary>
    private bool isInput;

    public List<Skill> skillList;
    public Skill curSkill;
    public Skill skill1;
    public Skill skill2;
    public Skill skill3;
    /// <summary>
    /// Which input started the current aim: 0 none, 1 Fire1, 2 Fire2, 3 Space. It selects the
    /// release check in CauseDamege.
    /// </summary>
    public int curKey;

    /// <summary>
    /// Summed stats keyed 0–14 in statusName order, with key 14 holding the level; statusInfo shows
    /// child i from key i.
    /// </summary>
    public Dictionary<int, double> playerStatus;
    public Dictionary<int, Equipment> equipList;
    public List<Equipment> bagList;
    /// <summary>
    /// Equipment totals keyed 1–14, one higher than the matching playerStatus key.
    /// </summary>
    public Dictionary<int, double> allEquipStatus;

    public double StrToHP;
    public double StrToAttack;
    public double StrToDefend;
    public double StrToPerHP;
    public double IntToMP;
    public double IntToSpell;
    public double IntToResistance;
    public double IntToPerMP;
    public double DexToAttackSpeed;
    public double DexToCastSpeed;

    /// <summary>
    /// Labels in the same order as playerStatus keys 0–14.
    /// </summary>
    public string[] statusName = new string[] { "力量" , "智力" , "敏捷" , "生命" , "魔力" , "物理伤害" , "法术伤害" , "防御" , "抗性" , "攻击速度" , "施法速度" , "移动速度", "每秒生命回复", "每秒魔力回复" ,"等级" };

    protected override void Awake() 
    {
        base.Awake();
        // Keeps a single player: a later duplicate destroys its own GameObject, so only the first
        // instance sets Instance and loads skills.
        if (Instance != null)
            Destroy(this.gameObject);
        else
        {
            Instance = this;
            // Skills load here, before Start, so skillList exists for Update and for
            // InitializeSkillCD at the end of Start.
            InitializeSkill();
        }
    }

    protected override void Start()
    {
        base.Start();

        // The containers are created before the initializers because CalculateEquipStatus iterates
        // equipList and UpdateStatus writes playerStatus.
        equipList = new Dictionary<int, Equipment>();
        bagList = new List<Equipment>();

        BasStatus = new BaseStatus();
        GrowStatus = new GrowthStatus();
        AddStatus = new AdditionStatus();
        SumStatus = new SumStatus();
        CurStatus = new CurrentStatus();
        playerStatus = new Dictionary<int, double>();

        MaxLevel = 30;
        AttackDistance = 2f;

        isInput = false;
        Fire1Down = false;
        Fire2Down = false;
        curKey = 0;
        curSkill = new Skill();

        // The order of these calls matters. Base, growth, zeroed bonuses and conversion ratios
        // must be loaded before CalculateEquipStatus and UpdateStatus combine them. CurStatus then
        // copies the totals, and the cooldowns divide by the summed attack and cast speeds.
        InitializeBaseStatus();
        InitializeGrowStatus();
        InitializeAddStatus();
        InitializeStatusToStatus();
        CalculateEquipStatus();
        UpdateStatus();
        UpdateCurToSum();
        InitializeSkillCD();
    }

    protected override void Update()
    {
        base.Update();

        //每秒回复
        if(PerSecond >= 1)
        {
            PerHPMP();

            PerSecond = 0;
        }
        PerSecond += Time.deltaTime;

        //技能冷却
        for (int i = 0; i < skillList.Count; i++)
        {
            // Counts each cooldown down by frame time and pins it at exactly 0, which CauseDamege
            // tests with == 0 to allow a cast.
            if (skillList[i].curCD <= 0)
                skillList[i].curCD = 0;
            else
                skillList[i].curCD -= Time.deltaTime;
        }
        //装备物品
        if(Input.GetKeyDown(KeyCode.X))
        {
            Equipment equip = new Equipment();
            equip.CreateEquip();
            if (bagList.Count == 40)
            {
                Debug.Log("背包满了，装备被丢弃");
            }
            if (bagList.Count < 40)
            {
                bagList.Add(equip);
                playerBackpack.Instance.UpdateBackpack();
            }

        }
        if(Input.GetKeyDown(KeyCode.Z))
        {
            // Z refills CurStatus from the current totals, restoring HP and MP to full.
            UpdateCurToSum();
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
    }

    protected override void UpdateControll()
    {
        base.UpdateControll();

        //更改方向
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");
        // Axis input is mapped onto the XZ plane. Its magnitude is capped at 1, so diagonal moves
        // are no faster than straight ones.
        Vector3 move = v * Vector3.forward + h * Vector3.right;

        if (move.magnitude > 1f) move.Normalize();

        // Uses the MoveSpeed from the previous frame, since MoveSpeed is recomputed below.
        forwardAmount = move.magnitude*MoveSpeed;

        // Target point at most one unit ahead of the current position, in the input direction.
        targetPosition = this.transform.position + move;

        //更改速度
        MoveSpeed = (float)SumStatus.MoveSpeed * 0.3f;

        //动画切换
        if (Input.GetButton("Horizontal") | Input.GetButton("Vertical"))
        {
                anim.SetBool("run", true);
        }

        else
        {
            anim.SetBool("run", false);
        }
    }

    protected override void UpdateMovement()
    {
        base.UpdateMovement();
    }

    protected override void UpdateDamageControll()
    {
        base.UpdateDamageControll();
        // Skill aiming and release are processed every time this override runs.
        CauseDamege();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    //初始化玩家属性
    public void InitializeBaseStatus()
    {
        // Rows are read by position, so the JSON table must list its 16 values in exactly this
        // order. Each LitJson cast needs the stored type to match: double for most rows, int for
        // the level.
        newGameStauts = GameManager.newGameStatus;

        BasStatus.Strength = (double)newGameStauts[0]["Value"];
        BasStatus.Intelligence = (double)newGameStauts[1]["Value"];
        BasStatus.Dexterity = (double)newGameStauts[2]["Value"];
        BasStatus.HP = (double)newGameStauts[3]["Value"];
        BasStatus.MP = (double)newGameStauts[4]["Value"];
        BasStatus.Attack = (double)newGameStauts[5]["Value"];
        BasStatus.Spell = (double)newGameStauts[6]["Value"];
        BasStatus.Defend = (double)newGameStauts[7]["Value"];
        BasStatus.Resistance = (double)newGameStauts[8]["Value"];
        BasStatus.AttackSpeed = (double)newGameStauts[9]["Value"];
        BasStatus.CastSpeed = (double)newGameStauts[10]["Value"];
        BasStatus.MoveSpeed = (double)newGameStauts[11]["Value"];
        BasStatus.PerHP= (double)newGameStauts[12]["Value"];
        BasStatus.PerMP = (double)newGameStauts[13]["Value"];

        BasStatus.Level = (int)newGameStauts[14]["Value"];
        BasStatus.CurExp = (double)newGameStauts[15]["Value"];
        // Example: level 3 needs 900 experience.
        NeedExp = BasStatus.Level * BasStatus.Level * 100;
    }

    public void InitializeGrowStatus()
    {
        // Per-level growth that StatusGrowth adds to the base; only the three primaries plus HP
        // and MP grow.
        growData = GameManager.growStatus;
        GrowStatus.Strength = (double)growData[0]["Value"];
        GrowStatus.Intelligence = (double)growData[1]["Value"];
        GrowStatus.Dexterity = (double)growData[2]["Value"];
        GrowStatus.HP = (double)growData[3]["Value"];
        GrowStatus.MP = (double)growData[4]["Value"];
    }

    public void InitializeAddStatus()
    {
        // Equipment bonuses start at 0; CalculateEquipStatus overwrites them from the equipped
        // items.
        AddStatus.Strength = 0;
        AddStatus.Intelligence = 0;
        AddStatus.Dexterity = 0;
        AddStatus.HP = 0;
        AddStatus.MP = 0;
        AddStatus.Attack = 0;
        AddStatus.Spell = 0;
        AddStatus.Defend = 0;
        AddStatus.Resistance = 0;
        AddStatus.AttackSpeed = 0;
        AddStatus.CastSpeed = 0;
        AddStatus.MoveSpeed = 0;
        AddStatus.PerHP = 0;
        AddStatus.PerMP = 0;
    }
    
    public void InitializeStatusToStatus()
    {
        // Ratios that turn each point of a primary stat into derived stats inside UpdateStatus.
        statusToStatus = GameManager.statusToStatus;
        StrToHP = (double)statusToStatus[0]["Value"];
        StrToAttack = (double)statusToStatus[1]["Value"];
        StrToDefend = (double)statusToStatus[2]["Value"];
        StrToPerHP = (double)statusToStatus[3]["Value"];
        IntToMP = (double)statusToStatus[4]["Value"];
        IntToSpell = (double)statusToStatus[5]["Value"];
        IntToResistance = (double)statusToStatus[6]["Value"];
        IntToPerMP = (double)statusToStatus[7]["Value"];
        DexToAttackSpeed = (double)statusToStatus[8]["Value"];
        DexToCastSpeed = (double)statusToStatus[9]["Value"];
    }

    //经验增长，等级增长，所有属性值增长，投影值增长
    public void UpdateExp(float GetExp)
    {
        // At most one level is gained per call, and leftover experience is dropped. Example: at
        // level 1 (NeedExp 100), gaining 150 moves to level 2 with CurExp 0 and NeedExp 400. At
        // MaxLevel 30, any gained experience is discarded.
        if(BasStatus.Level < MaxLevel)
        {
            BasStatus.CurExp += GetExp;
            if (BasStatus.CurExp >= NeedExp)
            {
                BasStatus.Level += 1;
                BasStatus.CurExp = 0;
                NeedExp = BasStatus.Level * BasStatus.Level * 100;
                // Grow, recompute the totals, then refill CurStatus, so a level-up also restores
                // full HP and MP.
                StatusGrowth();
                UpdateStatus();
                UpdateCurToSum();
            }
        }
        else
        {
            BasStatus.CurExp = 0;
        }   
    }

    public void StatusGrowth()
    {
        BasStatus.HP += GrowStatus.HP;
        BasStatus.MP += GrowStatus.MP;
        BasStatus.Strength += GrowStatus.Strength;
        BasStatus.Intelligence += GrowStatus.Intelligence;
        BasStatus.Dexterity += GrowStatus.Dexterity;
    }

    public void UpdateStatus()
    {
        // Primary stats are combined first because every derived stat below reads the summed
        // values. Example: base HP 100, equipment HP 20, Strength 10 and StrToHP 5 give 170.
        SumStatus.Strength = BasStatus.Strength + AddStatus.Strength;
        SumStatus.Intelligence = BasStatus.Intelligence + AddStatus.Intelligence;
        SumStatus.Dexterity = BasStatus.Dexterity + AddStatus.Dexterity;

        SumStatus.HP = BasStatus.HP + AddStatus.HP + SumStatus.Strength*StrToHP;
        SumStatus.MP = BasStatus.MP + AddStatus.MP + SumStatus.Intelligence * IntToMP;
        SumStatus.Attack = BasStatus.Attack + AddStatus.Attack + SumStatus.Strength * StrToAttack;
        SumStatus.Spell = BasStatus.Spell + AddStatus.Spell + SumStatus.Intelligence * IntToSpell;
        SumStatus.Defend = BasStatus.Defend + AddStatus.Defend + SumStatus.Strength * StrToDefend;
        SumStatus.Resistance = BasStatus.Resistance + AddStatus.Resistance + SumStatus.Intelligence * IntToResistance;
        SumStatus.AttackSpeed = BasStatus.AttackSpeed + AddStatus.AttackSpeed + SumStatus.Dexterity * DexToAttackSpeed;
        SumStatus.CastSpeed = BasStatus.CastSpeed + AddStatus.CastSpeed + SumStatus.Dexterity * DexToCastSpeed;
        // Move speed gets no contribution from primary stats.
        SumStatus.MoveSpeed = BasStatus.MoveSpeed + AddStatus.MoveSpeed;
        SumStatus.PerHP = BasStatus.PerHP + AddStatus.PerHP + SumStatus.Strength * StrToPerHP;
        SumStatus.PerMP = BasStatus.PerMP + AddStatus.PerMP + SumStatus.Intelligence * IntToPerMP;

        // Mirrored into playerStatus for display. The first call adds the keys through these
        // assignments, so the dictionary must already exist.
        playerStatus[0] = SumStatus.Strength;
        playerStatus[1] = SumStatus.Intelligence;
        playerStatus[2] = SumStatus.Dexterity;
        playerStatus[3] = SumStatus.HP;
        playerStatus[4] = SumStatus.MP;
        playerStatus[5] = SumStatus.Attack;
        playerStatus[6] = SumStatus.Spell;
        playerStatus[7] = SumStatus.Defend;
        playerStatus[8] = SumStatus.Resistance;
        playerStatus[9] = SumStatus.AttackSpeed;
        playerStatus[10] = SumStatus.CastSpeed;
        playerStatus[11] = SumStatus.MoveSpeed;
        playerStatus[12] = SumStatus.PerHP;
        playerStatus[13] = SumStatus.PerMP;
        playerStatus[14] = BasStatus.Level;
    }

    public void UpdateCurToSum()
    {
        // Overwrites every current value with its total, which resets current HP and MP to their
        // maximum.
        CurStatus.Strength = SumStatus.Strength;
        CurStatus.Intelligence = SumStatus.Intelligence;
        CurStatus.Dexterity = SumStatus.Dexterity;
        CurStatus.HP = SumStatus.HP;
        CurStatus.MP = SumStatus.MP;
        CurStatus.Attack = SumStatus.Attack;
        CurStatus.Spell = SumStatus.Spell;
        CurStatus.Defend = SumStatus.Defend;
        CurStatus.Resistance = SumStatus.Resistance;
        CurStatus.AttackSpeed = SumStatus.AttackSpeed;
        CurStatus.CastSpeed = SumStatus.CastSpeed;
        CurStatus.MoveSpeed = SumStatus.MoveSpeed;
        CurStatus.PerHP = SumStatus.PerHP;
        CurStatus.PerMP = SumStatus.PerMP;
    }

    //每秒回复
    public void PerHPMP()
    {
        if(!isDead)
        {
            // Adds one tick of regeneration, then clamps to the total so a tick can't overshoot.
            // The clamp also pulls HP or MP down if it is above a lowered maximum. Rates come from
            // CurStatus.PerHP and PerMP, which change only when UpdateCurToSum copies them.
            if (CurStatus.HP < SumStatus.HP)
            {
                CurStatus.HP += CurStatus.PerHP;
            }
            if (CurStatus.MP < SumStatus.MP)
            {
                CurStatus.MP += CurStatus.PerMP;
            }
            if (CurStatus.HP >= SumStatus.HP)
                CurStatus.HP = SumStatus.HP;
            if (CurStatus.MP >= SumStatus.MP)
                CurStatus.MP = SumStatus.MP;
        }
    }

    //装备专用方法
    public Equipment CreateEquipment()
    {
        return new Equipment();
    }

    public void EquipEquipment(Equipment equip)
    {
        int part = equip.part;
        Equipment cur = null;
        // Slots 1–7 all swap the same way: the old item is taken, the new one goes into the slot
        // and out of the bag, and the old one returns to the bag. Other part values leave both
        // lists unchanged but still trigger the recalculation below.
        switch (part)
        {
            //头部
            case 1:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
            //胸部防具
            case 2:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
            //腿部
            case 3:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
            //脚
            case 4:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
            //项链
            case 5:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
            //左戒
            case 6:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
            //右戒
            case 7:
                if (equipList.ContainsKey(part))
                {
                    cur = equipList[part];
                }
                equipList[part] = equip;
                bagList.Remove(equip);
                if (cur != null)
                {
                    bagList.Add(cur);
                }
                break;
        }

        // Recalculates bonuses and totals and refreshes the panel. CurStatus is left as it is,
        // except that HP and MP are clamped down when the new maximum is lower.
        CalculateEquipStatus();
        UpdateStatus();
        statusInfo.Instance.UpdatePlayerInfo();

        if (CurStatus.HP >= SumStatus.HP)
        {
            CurStatus.HP = SumStatus.HP;
        }
        if (CurStatus.MP >= SumStatus.MP)
        {
            CurStatus.MP = SumStatus.MP;
        }
    }

    public void UnequipEquipment(int part)
    {
        // Only the slot entry is removed; bagList is left as it is. Parts outside 1–7 remove
        // nothing.
        switch (part)
        {
            case 1:
                equipList.Remove(part);
                break;
            case 2:
                equipList.Remove(part);
                break;
            case 3:
                equipList.Remove(part);
                break;
            case 4:
                equipList.Remove(part);
                break;
            case 5:
                equipList.Remove(part);
                break;
            case 6:
                equipList.Remove(part);
                break;
            case 7:
                equipList.Remove(part);
                break;
        }

        // Same recalculation and clamp as in EquipEquipment.
        CalculateEquipStatus();
        UpdateStatus();
        statusInfo.Instance.UpdatePlayerInfo();
        if (CurStatus.HP >= SumStatus.HP)
        {
            CurStatus.HP = SumStatus.HP;
        }
        if (CurStatus.MP >= SumStatus.MP)
        {
            CurStatus.MP = SumStatus.MP;
        }
    }

    public void CalculateEquipStatus()
    {
        // All 14 keys start at 0, so a stat that no equipped item provides any more resets its
        // AddStatus field to 0 rather than keeping the old value.
        allEquipStatus = new Dictionary<int, double>();
        allEquipStatus[1] = 0;//力量
        allEquipStatus[2] = 0;//智力
        allEquipStatus[3] = 0;//敏捷
        allEquipStatus[4] = 0;//生命
        allEquipStatus[5] = 0;//法力
        allEquipStatus[6] = 0;//攻击
        allEquipStatus[7] = 0;//魔法
        allEquipStatus[8] = 0;//防御
        allEquipStatus[9] = 0;//抗性
        allEquipStatus[10] = 0;//攻击速度
        allEquipStatus[11] = 0;//施法速度
        allEquipStatus[12] = 0;//移动速度
        allEquipStatus[13] = 0;//每秒生命回复
        allEquipStatus[14] = 0;//每秒魔力回复

        // Sums each item's equipStatus per key. Example: two items with key 1 values 3 and 5 set
        // AddStatus.Strength to 8. Keys outside 1–14 are summed but match no case below, so they
        // are ignored.
        foreach (KeyValuePair<int,Equipment> keyvalue in equipList)
        {
            foreach(KeyValuePair<int,double> keyvv in keyvalue.Value.equipStatus)
            {
                if(allEquipStatus.ContainsKey(keyvv.Key))
                {
                    allEquipStatus[keyvv.Key] += keyvv.Value;
                }
                else
                {
                    allEquipStatus[keyvv.Key] = keyvv.Value;
                }
            }
        }

        foreach(KeyValuePair<int,double> item in allEquipStatus)
        {
            switch (item.Key)
            {
                case 1:
                    AddStatus.Strength = item.Value;
                    break;
                case 2:
                    AddStatus.Intelligence = item.Value;
                    break;
                case 3:
                    AddStatus.Dexterity = item.Value;
                    break;
                case 4:
                    AddStatus.HP = item.Value;
                    break;
                case 5:
                    AddStatus.MP = item.Value;
                    break;
                case 6:
                    AddStatus.Attack = item.Value;
                    break;
                case 7:
                    AddStatus.Spell = item.Value;
                    break;
                case 8:
                    AddStatus.Defend = item.Value;
                    break;
                case 9:
                    AddStatus.Resistance = item.Value;
                    break;
                case 10:
                    AddStatus.AttackSpeed = item.Value;
                    break;
                case 11:
                    AddStatus.CastSpeed = item.Value;
                    break;
                case 12:
                    AddStatus.MoveSpeed = item.Value;
                    break;
                case 13:
                    AddStatus.PerHP = item.Value;
                    break;
                case 14:
                    AddStatus.PerMP = item.Value;
                    break;
            }
        }
    }

    //释放技能
    public void CauseDamege()
    {
        //鼠标左键
        if (!isInput)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                if (skill1.curCD == 0)
                {
                    isInput = true;
                    curSkill = skill1;
                    curKey = 1;
                    DrawSkill(curSkill);
                }
            }

            //鼠标右键
            if (Input.GetButtonDown("Fire2"))
            {
                if (skill2.curCD == 0)
                {
                    isInput = true;
                    curSkill = skill2;
                    curKey = 2;
                    DrawSkill(curSkill);
                }
            }

            //空格输入
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (skill3.curCD == 0)
                {
                    isInput = true;
                    curSkill = skill3;
                    curKey = 3;
                    DrawSkill(curSkill);
                }
            }
        }
        
        //持续更新铺设路径
        if(isInput)
        {
            if(DrawTool.go!=null)
            {
                DrawTool.go.transform.position = transform.position + new Vector3(0, 0.1f, 0);
                DrawTool.go.transform.rotation = transform.rotation;
            }
            if (DrawTool.line != null)
            {
                DrawTool.line.transform.position = transform.position + new Vector3(0, 0.1f, 0);
            }
        }

        // Releasing the key recorded in curKey fires the skill. The indicator is destroyed, the
        // animation plays (which also starts the cooldown), and the raycast applies damage.
        switch (curKey)
        {
            case 0:
                break;
                //鼠标左键
            case 1:
                if (Input.GetButtonUp("Fire1"))
                {
                    Debug.Log(1);
                    if (isInput == true)
                    {
                        isInput = false;
                        curKey = 0;
                        Destroy(DrawTool.go);
                        if (DrawTool.line != null)
                        {
                            Destroy(DrawTool.line);
                        }
                        SkillAnim(curSkill);
                        SkillRayCast(curSkill);
                    }
                }
                break;
                //鼠标右键
            case 2:
                if (Input.GetButtonUp("Fire2"))
                {
                    if (isInput == true)
                    {
                        Debug.Log(2);
                        isInput = false;
                        curKey = 0;
                        Destroy(DrawTool.go);
                        if (DrawTool.line != null)
                        {
                            Destroy(DrawTool.line);
                        }
                        SkillAnim(curSkill);
                        SkillRayCast(curSkill);
                    }
                }
                break;
            case 3:
                //键盘输入
                if (Input.GetKeyUp(KeyCode.Space))
                {
                    if (isInput == true)
                    {
                        Debug.Log(3);
                        isInput = false;
                        curKey = 0;
                        Destroy(DrawTool.go);
                        if (DrawTool.line != null)
                        {
                            Destroy(DrawTool.line);
                        }
                        SkillAnim(curSkill);
                        SkillRayCast(curSkill);
                    }
                }
                break;
        }
    }
    //技能专用方法
    public void InitializeSkill()
    {
        // Builds one Skill per row of GameManager.skillData, read by named fields. Numeric fields
        // are read as double and narrowed to float.
        skillList = new List<Skill>();
        JsonData data = GameManager.skillData;
        for (int i = 0; i < data.Count; i++)
        {
            Skill skill = new Skill();
            skill.id = (int)data[i]["ID"];
            skill.skillName = data[i]["名称"].ToString();
            skill.type = (int)data[i]["类型"];
            skill.angle = (float)(double)data[i]["角度"];
            skill.radius = (float)(double)data[i]["半径"];
            skill.centor = (int)data[i]["中心"];
            skill.longth = (float)(double)data[i]["长度"];
            skill.width = (float)(double)data[i]["宽度"];
            skill.cd = (float)(double)data[i]["冷却时间"];
            skill.curCD = 0;
            skill.damageType = (int)data[i]["伤害类型"];
            skill.colorType = (int)data[i]["指示颜色"];

            // The icon is loaded from Resources using the row's path; the as-cast yields null if
            // no Sprite is found there.
            skill.image = Resources.Load(data[i]["图片路径"].ToString(), typeof(Sprite)) as Sprite;
            
            skillList.Add(skill);
        }
        // Fire1 uses row 0, Fire2 row 2 and Space row 1, so the table needs at least three rows.
        skill1 = skillList[0];
        skill2 = skillList[2];
        skill3 = skillList[1];
    }

    public void InitializeSkillCD()
    {
        // The initial maxCD scales the base cd inversely with the summed attack or cast speed,
        // depending on damageType. Other damageType values leave maxCD unset. Needs UpdateStatus
        // to have run first.
        for (int i = 0; i < skillList.Count; i++)
        {
            switch (skillList[i].damageType)
            {
                case 0:
                    skillList[i].maxCD = 18.466665f / (float)SumStatus.AttackSpeed * skillList[i].cd;
                    break;
                case 1:
                    skillList[i].maxCD = 11.7f / (float)SumStatus.CastSpeed * skillList[i].cd;
                    break;
            }
        }
    }

    public void DrawSkill(Skill skill)
    {
        // The indicator shape follows type: 0 is a sector, 2 a rectangle. Type 1 is a circle, plus
        // a ring one unit wider when centor is 2.
        switch (skill.type)
        {
            //扇形
            case 0:
                DrawTool.DrawSector(skill.angle, skill.radius, skill.colorType);
                break;
            case 1:
                //圆形
                if (skill.centor == 1)
                {
                    DrawTool.DrawCircle(skill.radius, skill.colorType);
                }
                //环
                if (skill.centor == 2)
                {
                    DrawTool.DrawRing(this.transform, skill.radius + 1);
                    DrawTool.DrawCircle(skill.radius, skill.colorType);
                }
                break;
            //长方形
            case 2:
                DrawTool.DrawRectAngle(skill.longth, skill.width, skill.colorType);
                break;
        }
    }

    public void SkillAnim(Skill skill)
    {
        // damageType 0 plays the attack animation and sound, 1 the cast. Animator speed and
        // cooldown both come from the current speed. Example: AttackSpeed 10 gives attackspeed 1.5
        // and maxCD 2.77 / 1.5 * cd, about 1.85 * cd, so a faster attack means a shorter cooldown.
        switch (skill.damageType)
        {
            case 0:
                float attackspeed = 0.15f * (float)CurStatus.AttackSpeed;
                anim.SetFloat("attackspeed", attackspeed);
                anim.SetTrigger("attack");
                // Sound sources are found by child index, so the order of children under this
                // object must stay fixed.
                transform.GetChild(3).GetChild(0).GetComponent<AudioSource>().Play();

                skill.maxCD = (2.77f / attackspeed) * skill.cd;
                skill.curCD = skill.maxCD;
                break;
            case 1:
                float castspeed = 0.1f * (float)CurStatus.CastSpeed;
                anim.SetFloat("castspeed", castspeed);
                anim.SetTrigger("skill");
                transform.GetChild(3).GetChild(1).GetComponent<AudioSource>().Play();

                skill.maxCD = (1.17f / castspeed) * skill.cd;
                skill.curCD = skill.maxCD;
                break;
        }
    }
    public void SkillRayCast(Skill skill)
    {
        // The hit area follows type, as in DrawSkill. Sectors and rectangles deal current Attack;
        // circles deal current Spell.
        switch (skill.type)
        {
            case 0:
                RayCast.RayCastSector(this.transform, skill.angle, skill.radius, (float)CurStatus.Attack);
                break;
            case 1:
                RayCast.RayCastCircle(this.transform, skill.radius, (float)CurStatus.Spell);
                break;
            case 2:
                RayCast.RayCastRectangle(this.transform, skill.longth, skill.width, (float)CurStatus.Attack);
                break;
        }
    }
}
