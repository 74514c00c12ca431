/*
 * Singleton UI panel that shows equipList, a map keyed by part number 1–7. Child i of this
 * transform is the slot for part i, and child 0 is not a slot. UpdateEquipment resets every slot
 * to the empty color, then tints occupied slots by rarity. Empty slots clear and hide their second
 * child's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class playerEquipment : MonoBehaviour
{
    public static playerEquipment Instance = null;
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

    public void UpdateEquipment()
    {
        for(int i = 1; i < 8; i++)
        {
            // Resetting first stops a slot emptied since the last refresh from keeping its old
            // rarity tint.
            this.transform.GetChild(i).GetComponent<Image>().color = new Color32(0x78, 0x5d, 0x38, 0xff);
            if (PlayerCharacer.Instance.equipList.ContainsKey(i))
            {
                // Occupied slots are only tinted here; their icon child is left as it is.
                switch (PlayerCharacer.Instance.equipList[i].rareName)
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
                this.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = null;
                this.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
        }
        
        
    }
}
