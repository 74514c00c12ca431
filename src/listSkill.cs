/*
 * Assigns a skill from the list to one of the three slots. The clicked entry's parent index
 * selects from skillList, and the great-grandparent's name, matching CurSkill's hierarchy, picks
 * skill1, skill2 or skill3. The list then closes.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class ListSkill : MonoBehaviour
{
    int num;
    public void OnClick()
    {
        num = transform.parent.GetSiblingIndex();
        switch(transform.parent.parent.parent.name)
        {
            case "skill1":
                PlayerCharacer.Instance.skill1 = PlayerCharacer.Instance.skillList[num];
                break;
            case "skill2":
                PlayerCharacer.Instance.skill2 = PlayerCharacer.Instance.skillList[num];
                break;
            case "skill3":
                PlayerCharacer.Instance.skill3 = PlayerCharacer.Instance.skillList[num];
                break;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }
}
