/*
 * Drives the same confirmation flow for an equipped item. EquipItem.endDrag shows this panel and
 * stores the item's part number in equippart. The first button unequips that part and redraws the
 * equipment view, and the second only closes the panel. Awake keeps one Instance and destroys
 * later copies.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DeleteEquip : MonoBehaviour
{
    public static DeleteEquip Instance;

    public int equippart;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }

    private void Start()
    {
        Button btnRemove = transform.GetChild(1).GetComponent<Button>();
        Button btnRevocation = transform.GetChild(2).GetComponent<Button>();

        btnRemove.onClick.AddListener(() => { OnClick(1); });

        btnRevocation.onClick.AddListener(() => { OnClick(2); });
    }

    public void OnClick(int i)
    {
        switch (i)
        {
            case 1:
                // equippart is the item's part number, the same value EquipItem passes to
                // UnequipEquipment.
                PlayerCharacer.Instance.UnequipEquipment(equippart);
                playerEquipment.Instance.UpdateEquipment();
                transform.gameObject.SetActive(false);
                break;
            case 2:
                transform.gameObject.SetActive(false);
                break;
        }
    }
}
