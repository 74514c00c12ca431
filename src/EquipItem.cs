/*
 * Lets the player drag an equipped item back into the backpack, or out of the panel to ask for its
 * removal, and shows its tooltip on hover. beginDrag picks the item from
 * PlayerCharacer.Instance.equipList using the icon's tag. duringDrag follows the mouse using the
 * stored offset. endDrag acts on tempequip, then always resets the icon and redraws the equipment
 * view. PointerEnter and PointerExit share the Equipinfo panel with BackpackItem and fill it the
 * same way.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EquipItem : MonoBehaviour
{
    Vector3 offset = Vector3.zero;
    //临时保存鼠标与脚本GameObject差值
    private GameObject equipinfo;
    string equiptag;
    private Equipment tempequip;
    //临时保存Equip
    public void beginDrag()
    {
        transform.parent.GetComponent<Image>().color = new Color32(120, 93, 56, 255);
        offset = Input.mousePosition - this.GetComponent<RectTransform>().position;
        //在鼠标点击时计算此时鼠标距脚本挂载的GameObject的中心点的差

        equiptag = transform.tag;//记录是哪个装备位置
        // The icon's tag selects the equipList index, from weapon at 1 to amulet at 7, mirroring
        // the part-to-tag mapping in BackpackItem. A tag that matches no case leaves tempequip as
        // set by the previous drag.
        switch(equiptag)
        {
            case "weapon":
                tempequip = PlayerCharacer.Instance.equipList[1];
                break;
            case "head":
                tempequip = PlayerCharacer.Instance.equipList[2];
                break;
            case "cloth":
                tempequip = PlayerCharacer.Instance.equipList[3];
                break;
            case "gauntlets":
                tempequip = PlayerCharacer.Instance.equipList[4];
                break;
            case "shoes":
                tempequip = PlayerCharacer.Instance.equipList[5];
                break;
            case "ring":
                tempequip = PlayerCharacer.Instance.equipList[6];
                break;
            case "amulet":
                tempequip = PlayerCharacer.Instance.equipList[7];
                break;
        }
    }
    //拖拽脚本GameObject目标

    public void duringDrag()
    {
        this.GetComponent<RectTransform>().position = Input.mousePosition - offset;
        //在拖拽时计算目标位置
    }

    public void endDrag()
    {
        // bgspace is the backpack area that accepts a drop. infoArea, the parent of the equipment
        // view, marks the region outside which a drop asks for deletion.
        GameObject bagspace = playerBackpack.Instance.gameObject;
        RectTransform infoArea = playerEquipment.Instance.transform.parent.GetComponent<RectTransform>();
        RectTransform bgspace = bagspace.GetComponent<RectTransform>();
        //获得GameObject的范围矩形

        if (bgspace.rect.Contains(Input.mousePosition - bgspace.position))
        {
            // A drop on the backpack adds the item to bagList, clears its equipment slot by part
            // number, and redraws the backpack.
            this.GetComponent<RectTransform>().localPosition = Vector3.zero;
            //注意复位
            PlayerCharacer.Instance.bagList.Add(tempequip);
            //换装备到背包
            PlayerCharacer.Instance.UnequipEquipment(tempequip.part);
            //让player中的list变为null
            playerBackpack.Instance.UpdateBackpack();
            //更新背包
        }
        else if(!(infoArea.rect.Contains(Input.mousePosition - infoArea.position)))
        {
            // The drop landed outside both areas: child 2 of playerinfo is shown, and DeleteEquip
            // is given the part number its remove button will unequip.
            playerinfo.Instance.transform.GetChild(2).gameObject.SetActive(true);
            DeleteEquip.Instance.equippart = tempequip.part;
        }
        // This runs for every outcome, including a drop inside the info area that changes nothing,
        // so the icon always returns and the equipment view reflects any unequip.
        this.GetComponent<RectTransform>().localPosition = Vector3.zero;
        //注意复位
        playerEquipment.Instance.UpdateEquipment();
        //更新装备

    }
    public void PointerEnter()
    {
        equipinfo = Equipinfo.Instance.gameObject.transform.GetChild(0).gameObject;
        equipinfo.SetActive(true);

        // Unlike beginDrag, the tooltip picks its item by the parent's sibling index. It shows the
        // right item only if slot order under the equipment view matches equipList indices.
        int i = transform.parent.GetSiblingIndex();
        Equipment equip = PlayerCharacer.Instance.equipList[i];
        // The rarity name colors the name text in the same way as in BackpackItem.
        switch (equip.rareName)
        {
            case "普通的":
                equipinfo.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                break;
            case "魔法的":
                equipinfo.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 179, 255, 255);
                break;
            case "精华的":
                equipinfo.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 0, 255);
                break;
        }
        equipinfo.transform.GetChild(0).GetComponent<Text>().text = "名称：" + equip.name;
        equipinfo.transform.GetChild(1).GetComponent<Text>().text = "部位：" + equip.partName;
        equipinfo.transform.GetChild(2).GetComponent<Text>().text = "等级：" + equip.level;
        //更改Text
        equipinfo.transform.GetChild(3).GetComponent<Text>().text = equip.baseDescribe;

        // Mod rows 4 to 7 are shown only for exactly 2 or 4 mods, in the same colors BackpackItem
        // uses.
        switch (equip.modList.Count)
        {
            case 0:
                break;
            case 2:
                equipinfo.transform.GetChild(4).gameObject.SetActive(true);
                equipinfo.transform.GetChild(5).gameObject.SetActive(true);
                equipinfo.transform.GetChild(4).GetComponent<Text>().color = new Color32(0, 179, 255, 255);
                equipinfo.transform.GetChild(5).GetComponent<Text>().color = new Color32(0, 179, 255, 255);
                equipinfo.transform.GetChild(4).GetComponent<Text>().text = equip.modList[0];
                equipinfo.transform.GetChild(5).GetComponent<Text>().text = equip.modList[1];
                break;
            case 4:
                equipinfo.transform.GetChild(4).gameObject.SetActive(true);
                equipinfo.transform.GetChild(5).gameObject.SetActive(true);
                equipinfo.transform.GetChild(6).gameObject.SetActive(true);
                equipinfo.transform.GetChild(7).gameObject.SetActive(true);
                equipinfo.transform.GetChild(4).GetComponent<Text>().color = new Color32(255, 255, 0, 255);
                equipinfo.transform.GetChild(5).GetComponent<Text>().color = new Color32(255, 255, 0, 255);
                equipinfo.transform.GetChild(6).GetComponent<Text>().color = new Color32(255, 255, 0, 255);
                equipinfo.transform.GetChild(7).GetComponent<Text>().color = new Color32(255, 255, 0, 255);
                equipinfo.transform.GetChild(4).GetComponent<Text>().text = equip.modList[0];
                equipinfo.transform.GetChild(5).GetComponent<Text>().text = equip.modList[1];
                equipinfo.transform.GetChild(6).GetComponent<Text>().text = equip.modList[2];
                equipinfo.transform.GetChild(7).GetComponent<Text>().text = equip.modList[3];

                break;
        }





    }

    public void PointerExit()
    {
        // Hides every mod row and then the panel. equipinfo must have been set by an earlier
        // PointerEnter.
        equipinfo.transform.GetChild(4).gameObject.SetActive(false);
        equipinfo.transform.GetChild(5).gameObject.SetActive(false);
        equipinfo.transform.GetChild(6).gameObject.SetActive(false);
        equipinfo.transform.GetChild(7).gameObject.SetActive(false);
        equipinfo.SetActive(false);
    }
}
