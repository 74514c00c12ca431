/*
 * Singleton that shows or hides the info canvas on the B key and sets the shared pause flag to
 * match. Opening also shows the first two children and refreshes the status, backpack and
 * equipment panels. Those three singletons must exist by then.
 */
using UnityEngine;

public class playerinfo : MonoBehaviour
{
    public static playerinfo Instance = null;
    public Canvas canvas;
    //是否开启
    public bool isActive;
    private void Awake()
    {
        if (Instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            Instance = this;
            canvas = GetComponent<Canvas>();
            isActive = false;
            canvas.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            // canvas.enabled and isActive are toggled separately. Both start false in Awake, so
            // they stay in step, and the second branch sets isPause to the same value again.
            if (canvas.enabled)
            {
                canvas.enabled = false;
                GameManager.instance.isPause = false;
            }
            else
            {
                canvas.enabled = true;
                GameManager.instance.isPause = true;
            }

            if (!isActive)
            {
                this.transform.GetChild(0).gameObject.SetActive(true);
                this.transform.GetChild(1).gameObject.SetActive(true);
                // The panels refresh only on opening, so changes made while the panel is open are
                // not redrawn.
                statusInfo.Instance.UpdatePlayerInfo();
                playerBackpack.Instance.UpdateBackpack();
                playerEquipment.Instance.UpdateEquipment();
                isActive = true;
                GameManager.instance.isPause = true;
            }
            else
            {
                this.transform.GetChild(0).gameObject.SetActive(false);
                this.transform.GetChild(1).gameObject.SetActive(false);
                isActive = false;
                GameManager.instance.isPause = false;
            }
        }
    }
}
