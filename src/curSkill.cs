/*
 * Drives one skill button on the main interface; which skill it tracks is chosen by its GameObject
 * name, skill1, skill2 or skill3. Start fills child 3 with one prefab entry per learned skill,
 * each showing that skill's image. OnClick opens that list, and ListSkill on an entry writes the
 * choice back. Update shows the remaining cooldown as a fill mask and a seconds label.
 */
using UnityEngine;
using UnityEngine.UI;
public class CurSkill : MonoBehaviour 
{
    public GameObject prefeb;

    public Transform mask;

    private void Start()
    {
        for (int i = 0; i < PlayerCharacer.Instance.skillList.Count; ++i)
        {
            GameObject SkillYuLanList=Instantiate(prefeb);
            // Entries go under child 3, which ListSkill reaches through parent links. Local scale
            // is reset to 1 so reparenting does not leave the entry resized.
            SkillYuLanList.transform.SetParent(transform.GetChild(3));
            SkillYuLanList.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            SkillYuLanList.transform.GetChild(0).GetComponent<Image>().sprite = PlayerCharacer.Instance.skillList[i].image;
        }

        // Assigning mask here replaces any value set in the inspector.
        mask = transform.GetChild(1);
    }

    private void Update()
    {
        switch (transform.name)
        {
            case "skill1":
                // The fill is curCD divided by maxCD, so 2.5 of 10 gives 0.25. The label shows one
                // decimal place followed by "s" and is hidden only when curCD is exactly 0.
                mask.GetComponent<Image>().fillAmount = PlayerCharacer.Instance.skill1.curCD / PlayerCharacer.Instance.skill1.maxCD;
                if (PlayerCharacer.Instance.skill1.curCD==0)
                {
                    mask.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    mask.GetChild(0).gameObject.SetActive(true);
                    mask.GetChild(0).GetComponent<Text>().text = PlayerCharacer.Instance.skill1.curCD.ToString("f1") + "s";
                }
                    break;
            case "skill2":
                mask.GetComponent<Image>().fillAmount = PlayerCharacer.Instance.skill2.curCD / PlayerCharacer.Instance.skill2.maxCD;
                if (PlayerCharacer.Instance.skill2.curCD == 0)
                {
                    mask.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    mask.GetChild(0).gameObject.SetActive(true);
                    mask.GetChild(0).GetComponent<Text>().text = PlayerCharacer.Instance.skill2.curCD.ToString("f1") + "s";
                }
                break;
            case "skill3":
                mask.GetComponent<Image>().fillAmount = PlayerCharacer.Instance.skill3.curCD / PlayerCharacer.Instance.skill3.maxCD;
                if (PlayerCharacer.Instance.skill3.curCD == 0)
                {
                    mask.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    mask.GetChild(0).gameObject.SetActive(true);
                    mask.GetChild(0).GetComponent<Text>().text = PlayerCharacer.Instance.skill3.curCD.ToString("f1") + "s";
                }
                break;
        }
    }

    public void OnClick()
    {
        transform.GetChild(3).gameObject.SetActive(true);
    }
}
