/*
 * Drives the confirmation panel for discarding a backpack item. BackpackItem.endDrag shows the
 * panel and writes bagnum. The remove button then deletes that bagList entry and redraws the
 * backpack, and the other button only closes the panel. Awake keeps a single Instance and destroys
 * any later copy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DeleteBag : MonoBehaviour
{
    public static DeleteBag Instance;

    public int bagnum;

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

        btnRemove.onClick.AddListener(()=> {OnClick(1);});

        btnRevocation.onClick.AddListener(() => { OnClick(2); });
    }

    public void OnClick(int i)
    {
        switch(i)
        {
            case 1:
                PlayerCharacer.Instance.bagList.RemoveAt(bagnum);
                playerBackpack.Instance.UpdateBackpack();
                transform.gameObject.SetActive(false);
                break;
            case 2:
                transform.gameObject.SetActive(false);
                break;
        }

    }
}
