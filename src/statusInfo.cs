/*
 * Singleton panel that writes each player total into the Text of the child at the same index. Each
 * child needs a Text, and there can be at most 15 children.
 */
using UnityEngine;
using UnityEngine.UI;

public class statusInfo : MonoBehaviour
{
    public static statusInfo Instance;

    private void Awake() 
    {
        if(Instance!=null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    public void UpdatePlayerInfo()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            //将英雄开始的投影值送给text的text属性
            transform.GetChild(i).GetComponent<Text>().text = PlayerCharacer.Instance.playerStatus[i].ToString();
        }
    }
}
