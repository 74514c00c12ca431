/*
 * Persistent singleton holding the game-wide pause flag and the JSON tables other classes read
 * through static fields. Awake keeps the first instance across scene loads and destroys later
 * duplicates. ReadJson is static, so it runs without an instance; each call reparses all seven
 * streaming-assets files and replaces every table. Characters.Awake calls it, so the tables reload
 * for each character that wakes. Escape quits the application.
 */
using UnityEngine;
using System.IO;
using LitJson;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public static JsonData baseData;
    public static JsonData modData;
    public static JsonData newGameStatus;
    public static JsonData baseStatus;
    public static JsonData growStatus;
    public static JsonData statusToStatus;
    public static JsonData skillData;

    private void Awake()
    {
        if (instance != null)
        {
            // Destroying the duplicate leaves instance pointing at the first manager, so its
            // isPause stays authoritative.
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);
            isPause = false;
        }
    }
    public static void ReadJson()
    {
        // Each file is closed when the method returns; a missing file throws before any table is
        // set.
        using StreamReader reader = new StreamReader(Application.streamingAssetsPath + "/Json/Mods.json");
        using StreamReader reader1 = new StreamReader(Application.streamingAssetsPath + "/Json/BaseEquipment.json");
        using StreamReader reader2 = new StreamReader(Application.streamingAssetsPath + "/Json/NewGameStatus.json");
        using StreamReader reader3 = new StreamReader(Application.streamingAssetsPath + "/Json/BaseStatus.json");
        using StreamReader reader4 = new StreamReader(Application.streamingAssetsPath + "/Json/GrowStatus.json");
        using StreamReader reader5 = new StreamReader(Application.streamingAssetsPath + "/Json/StatusToStatus.json");
        using StreamReader reader6 = new StreamReader(Application.streamingAssetsPath + "/Json/Skills.json");
        // 读json文件
        string jsonStrMods = reader.ReadToEnd();
        string jsonStrBaseEquip = reader1.ReadToEnd();
        string newGameStatu = reader2.ReadToEnd();
        string baseStatu = reader3.ReadToEnd();
        string growStatu = reader4.ReadToEnd();
        string staToStatu = reader5.ReadToEnd();
        string skillDataStr = reader6.ReadToEnd();

        // All files are read before any parsing starts. A parse error partway through leaves the
        // earlier tables already replaced.
        modData = JsonMapper.ToObject(jsonStrMods);
        baseData = JsonMapper.ToObject(jsonStrBaseEquip);
        newGameStatus = JsonMapper.ToObject(newGameStatu);
        baseStatus = JsonMapper.ToObject(baseStatu);
        growStatus = JsonMapper.ToObject(growStatu);
        statusToStatus = JsonMapper.ToObject(staToStatu);
        skillData = JsonMapper.ToObject(skillDataStr);
    }

    /// <summary>
    /// Characters reads this flag to freeze movement, and playerinfo sets it when the info panel
    /// opens or closes.
    /// </summary>
    public bool isPause = false;// 是否暂停游戏
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
