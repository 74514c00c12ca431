/*
 * Lets the player drag an item out of a backpack slot onto a matching equipment slot, and shows
 * its tooltip on hover. beginDrag records the slot index, the item at that index in
 * PlayerCharacer.Instance.bagList, and the part tag that item maps to. duringDrag moves the icon.
 * endDrag reads those fields to decide whether to equip, open the delete panel, or snap back. The
 * drag methods share offset, bagnum, tempequip, equippart and color, so beginDrag must run before
 * the other two. PointerEnter fills the shared Equipinfo panel and PointerExit hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BackpackItem : MonoBehaviour
{
    /// <summary>
    /// Kept from beginDrag through duringDrag so the icon keeps the point where it was grabbed
    /// instead of jumping its center to the cursor.
    /// </summary>
    private Vector3 offset;
    //临时保存鼠标与脚本GameObject差值
    private GameObject equipinfo;
    private Equipment tempequip;
    //临时保存Equip
    private string equippart;
    /// <summary>
    /// Filled by beginDrag; endDrag writes it back to the slot only when nothing was equipped.
    /// </summary>
    private Color32 color;
    //用来储存背包每一个格子的原来颜色
    private int bagnum;
    //用来储存背包格子的下标
    public void beginDrag()
    {
        // The slot's color is saved before it is tinted, so a drop that equips nothing can restore
        // it.
        color = transform.parent.GetComponent<Image>().color;
        transform.parent.GetComponent<Image>().color = new Color32(120, 93, 56, 255);

        offset = Input.mousePosition - this.GetComponent<RectTransform>().position;
        //在鼠标点击时计算此时鼠标距脚本挂载的GameObject的中心点的差

        bagnum = transform.parent.GetSiblingIndex();
        //获取当前格子下标
        tempequip = PlayerCharacer.Instance.bagList[bagnum];
        //把要换的装备储存
        switch(tempequip.part)
        {
            // Part numbers 1 to 7 map to the tag strings carried by the equipment slot images, and
            // endDrag compares equippart with that tag. A part outside 1 to 7 leaves equippart as
            // it was after the previous drag.
            case 1:
                equippart = "weapon";
                break;
            case 2:
                equippart = "head";
                break;
            case 3:
                equippart = "cloth";
                break;
            case 4:
                equippart = "gauntlets";
                break;
            case 5:
                equippart = "shoes";
                break;
            case 6:
                equippart = "ring";
                break;
            case 7:
                equippart = "amulet";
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
        // equippos holds the equipment slots as its children. rect is the area of its parent, used
        // to detect a drop outside the whole panel.
        GameObject equippos = playerEquipment.Instance.gameObject;
        RectTransform rect = playerEquipment.Instance.transform.parent.GetComponent<RectTransform>();
        //获得GameObject的范围矩形

        bool changed = false;


        // Child 0 is skipped. Each later child is a slot whose child 1 is the tagged Image. The
        // mouse is tested as an offset from the slot's position against the slot's rect.
        for (int i = 1; i < equippos.transform.childCount; i++)
        {
            RectTransform pos = equippos.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
            if (pos.rect.Contains(Input.mousePosition - pos.position))
            {
                // Only a slot whose image tag equals equippart accepts the item. For example, part
                // 1 gives "weapon", so only the slot tagged weapon matches.
                if(equippart==pos.GetChild(1).tag)
                { 
                    changed = true;
                    pos.GetChild(1).gameObject.SetActive(true);
                    //激活显示装备position中Image类型子物体

                    pos.GetChild(1).gameObject.GetComponent<Image>().sprite = tempequip.image;
                    //更改Image类型子物体的源图像

                    PlayerCharacer.Instance.EquipEquipment(tempequip);
                    // The character is changed before the equipment and backpack views are
                    // redrawn, so both redraws read the updated lists.
                    playerEquipment.Instance.UpdateEquipment();



                    // The icon snaps back to its slot origin, and the backpack redraw then shows
                    // what that slot now holds.
                    this.GetComponent<RectTransform>().localPosition = Vector3.zero;

                    playerBackpack.Instance.UpdateBackpack();//注意回得更新背包

                    break;
                }
            }
            else if(!(rect.rect.Contains(Input.mousePosition - rect.position)))
            {
                // When the mouse is outside this slot and outside the whole panel area, child 3 of
                // playerinfo is shown and DeleteBag is given the backpack index that its remove
                // button deletes.
                playerinfo.Instance.transform.GetChild(3).gameObject.SetActive(true);
                DeleteBag.Instance.bagnum = bagnum;
            }

        }

        // A drop that equipped nothing returns the icon, restores the slot color and clears
        // tempequip.
        if(!changed)
        {
            this.GetComponent<RectTransform>().localPosition = Vector3.zero;
            transform.parent.GetComponent<Image>().color = color;
            tempequip = null;
        }
    }
    public void PointerEnter()
    {
        Debug.Log(1);
        // The panel is looked up on each hover and stored in equipinfo, so PointerExit hides the
        // same object.
        equipinfo = Equipinfo.Instance.gameObject.transform.GetChild(0).gameObject;
        equipinfo.SetActive(true);

        // The slot's sibling index is used directly as the bagList index.
        int i = transform.parent.GetSiblingIndex();
        Equipment equip = PlayerCharacer.Instance.bagList[i];
        // The rarity name sets the color of the name text. A name that matches no case keeps
        // whatever color the text had last.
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
        equipinfo.transform.GetChild(0).GetComponent<Text>().text = "名称："+ equip.name;
        equipinfo.transform.GetChild(1).GetComponent<Text>().text = "部位："+ equip.partName;
        equipinfo.transform.GetChild(2).GetComponent<Text>().text = "等级："+ equip.level;
        //更改Text
        equipinfo.transform.GetChild(3).GetComponent<Text>().text = equip.baseDescribe;

        // Mod rows (children 4 to 7) are shown only when there are exactly 2 or 4 mods; any other
        // count shows none. Rows shown here stay active until PointerExit turns them off.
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
        // All four mod rows are turned off so the next hover starts from none, whatever count was
        // shown. This relies on equipinfo having been set by PointerEnter.
        equipinfo.transform.GetChild(4).gameObject.SetActive(false);
        equipinfo.transform.GetChild(5).gameObject.SetActive(false);
        equipinfo.transform.GetChild(6).gameObject.SetActive(false);
        equipinfo.transform.GetChild(7).gameObject.SetActive(false);
        equipinfo.SetActive(false);
    }

}
