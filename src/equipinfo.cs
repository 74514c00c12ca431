/*
 * Keeps a single Instance of the shared tooltip panel; any later copy destroys itself.
 */
using UnityEngine;

public class Equipinfo : MonoBehaviour
{
    public static Equipinfo Instance;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }
}
