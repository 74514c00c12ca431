/*
 * Singleton UI panel that mirrors the player's bagList into 40 slot children. Each slot's first
 * child is the item icon, and the slot's own Image is tinted by rarity. The panel only changes
 * when UpdateBackpack is called, which playerinfo does on opening. The transform needs at least 40
 * children.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class playerBackpack : MonoBehaviour
{
    public static playerBackpack Instance = null;
    private void Awake()
    {
        if (Instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }
    public void UpdateBackpack()
    {
        for (int i = 0; i < 40; i++)
        {
            // Bag index maps straight to slot index. For example, 3 items fill slots 0–2, while
            // slots 3–39 get the empty color and a hidden icon.
            if (i < PlayerCharacer.Instance.bagList.Count)
            {
                this.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>().sprite = PlayerCharacer.Instance.bagList[i].image;
                // Matching is on rareName text, so these cases must equal Equipment's
                // rareNameArray strings exactly; any other name keeps the previous tint.
                switch (PlayerCharacer.Instance.bagList[i].rareName)
                {
                    case "普通的":
                        this.transform.GetChild(i).GetComponent<Image>().color = new Color32(0xff, 0xff, 0xff, 0xff);
                        break;
                    case "魔法的":
                        this.transform.GetChild(i).GetComponent<Image>().color = new Color32(0x00, 0xb3, 0xff, 0xff);
                        break;
                    case "精华的":
                        this.transform.GetChild(i).GetComponent<Image>().color = new Color32(0xff, 0xff, 0x00, 0xff);
                        break;
                }
            }
            else
            {
                this.transform.GetChild(i).GetComponent<Image>().color = new Color32(0x78, 0x5d, 0x38, 0xff);
                this.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
