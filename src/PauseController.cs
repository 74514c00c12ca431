/*
 * Sets GameManager's pause flag and toggles the player info canvas in response to UI events.
 * Hovering over the control pauses the game and leaving it unpauses. OpenBag flips the canvas, and
 * separately, based on playerinfo.isActive, shows or hides its first two panels, refreshing the
 * status, backpack and equipment views before showing them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour
{

    public void PointEnter()
    {
        GameManager.instance.isPause = true;
    }
    public void PointExit()
    {
        GameManager.instance.isPause = false;
    }
    public void OpenBag()
    {
        if (playerinfo.Instance.canvas.enabled)
        {
            playerinfo.Instance.canvas.enabled = false;
            GameManager.instance.isPause = false;
        }
        else
        {
            playerinfo.Instance.canvas.enabled = true;
            GameManager.instance.isPause = true;
        }

        
        // This second toggle sets isPause last, so its value wins over the one set just above.
        if (!playerinfo.Instance.isActive)
        {
            playerinfo.Instance.transform.GetChild(0).gameObject.SetActive(true);
            playerinfo.Instance.transform.GetChild(1).gameObject.SetActive(true);
            statusInfo.Instance.UpdatePlayerInfo();
            playerBackpack.Instance.UpdateBackpack();
            playerEquipment.Instance.UpdateEquipment();
            playerinfo.Instance.isActive = true;
            GameManager.instance.isPause = true;
        }
        else
        {
            playerinfo.Instance.transform.GetChild(0).gameObject.SetActive(false);
            playerinfo.Instance.transform.GetChild(1).gameObject.SetActive(false);
            playerinfo.Instance.isActive = false;
            GameManager.instance.isPause = false;

        }
    }
}
