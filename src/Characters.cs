/*
 * Base MonoBehaviour for moving characters. Each frame, unless GameManager's shared pause flag is
 * set, it runs three overridable steps in order: control, movement, then damage. FixedUpdate then
 * moves the Rigidbody along dir. Awake loads the shared JSON tables through GameManager.ReadJson,
 * and Start caches the Animator, Rigidbody and collider. Subclasses drive motion by setting
 * targetPosition and forwardAmount, which UpdateMovement turns into dir.
 */
using UnityEngine;
using System;
using System.IO;
using LitJson;

public class Characters : MonoBehaviour {
    protected Animator anim;
    protected Rigidbody rigid;
    protected CapsuleCollider capsule;
    protected Vector3 velocity;

    protected float h;
    protected float v;

    protected Vector3 dir;
    protected Vector3 targetPosition;
    protected float forwardAmount;
    public JsonData mods;
    public JsonData basEquip;

    protected virtual void Awake()
    {
        GameManager.ReadJson();
    }

    // Use this for initialization
    protected virtual void Start () {
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody>();
        capsule = GetComponent<CapsuleCollider>();
    }
	
	// Update is called once per frame
	protected virtual void Update () {
        if (GameManager.instance.isPause) // 资料一旦打开暂停，原有的动作停止
        {
            // A paused frame stops the run animation on the player singleton, whichever character
            // this is, and skips all three update steps.
            PlayerCharacer.Instance.anim.SetBool("run", false);
        }
        else
        {
            UpdateControll();
            UpdateMovement();
            UpdateDamageControll();
        }
        
	}

    protected virtual void LateUpdate() {
        }

    private void FixedUpdate()
    {
        if (GameManager.instance.isPause) // 资料一旦打开暂停，原有的动作停止
        {
            return;
        }

        // dir is a per-second velocity. For example, forwardAmount 3 with a 0.02 fixed step moves
        // 0.06 units per physics step.
        rigid.MovePosition(rigid.position + dir * Time.fixedDeltaTime);
    }
    protected virtual void UpdateControll() {
    }
    protected virtual void UpdateMovement() {
        // Turning first means transform.forward already points at the target when dir is computed
        // on the next line.
        transform.LookAt(targetPosition);
        dir = transform.forward * forwardAmount;
    }

    protected virtual void UpdateDamageControll() {
    }
    /// <summary>
    /// Fills this component's own mods and basEquip from the data folder, apart from the static
    /// tables GameManager reads from streaming assets.
    /// </summary>
    public void ReadJson()
    {
        using StreamReader reader = new StreamReader(Application.dataPath + "/Json/Mods.json");
        using StreamReader reader1 = new StreamReader(Application.dataPath + "/Json/BaseEquipment.json");
        // 读json文件
        string jsonStrMods = reader.ReadToEnd();
        string jsonStrBaseEquip = reader1.ReadToEnd();
        // 转json对象
        mods = JsonMapper.ToObject(jsonStrMods);
        basEquip = JsonMapper.ToObject(jsonStrBaseEquip);
        Debug.Log(basEquip.Count);
    }
}
