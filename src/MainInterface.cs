/*
 * Copies the player's HP, MP and experience into three bars and their labels every frame, and
 * shows the images of the three selected skills. Start caches the Text and Slider of children 0 to
 * 2. Update reads PlayerCharacer.Instance, truncates the values to int, writes "current / total"
 * labels and sets each slider to the current-to-total ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainInterface : MonoBehaviour
{
    public static MainInterface Instance;
    //血量
    int SumHP;
    //血量
    int CurHP;
    //MP
    int SumMP;
    //MP
    int CurMP;
    //升级所需经验
    int NeedExp;
    //当前经验值
    int CurExp;
    //显示血量 
    private Text showHP;
    //显示MP 
    private Text showMP;
    //显示经验 
    private Text showExp;
    //血条显示的Slider 
    private Slider HPSlider;
    //MP条显示的Slider 
    private Slider MPSlider;
    //经验条显示的Slider 
    private Slider ExpSlider;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }

    // Start is called before the first frame update
    public void Start()
    {
        // Each bar object holds its label text as its own child 3.
        showHP = transform.GetChild(0).GetChild(3).GetComponent<Text>();
        showMP = transform.GetChild(1).GetChild(3).GetComponent<Text>();
        showExp = transform.GetChild(2).GetChild(3).GetComponent<Text>();

        HPSlider = transform.GetChild(0).GetComponent<Slider>();
        MPSlider = transform.GetChild(1).GetComponent<Slider>();
        ExpSlider = transform.GetChild(2).GetComponent<Slider>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Casting to int drops the fraction, so 99.7 HP shows as 99.
        SumHP = (int)PlayerCharacer.Instance.SumStatus.HP;
        SumMP = (int)PlayerCharacer.Instance.SumStatus.MP;
        CurHP = (int)PlayerCharacer.Instance.CurStatus.HP;
        CurMP = (int)PlayerCharacer.Instance.CurStatus.MP;
        NeedExp = (int)PlayerCharacer.Instance.NeedExp;
        CurExp = (int)PlayerCharacer.Instance.BasStatus.CurExp;

        showHP.text = CurHP + " / " + SumHP;
        showMP.text = CurMP + " / " + SumMP;
        showExp.text = CurExp + " / " + NeedExp;

        // A ratio above 1 is clamped: CurHP 150 of SumHP 100 gives 1.5, so the slider is set to 1.
        // A ratio of 1 or less is used as it is.
        if (((float)CurHP/(float)SumHP) <= 1)
            HPSlider.value = ((float)CurHP / (float)SumHP);
        else
            HPSlider.value = 1;

        if (((float)CurMP/(float)SumMP) <= 1)
            MPSlider.value = ((float)CurMP / (float)SumMP);
        else
            MPSlider.value = 1;

        if (((float)CurExp / (float)NeedExp) <= 1)
            ExpSlider.value = ((float)CurExp / (float)NeedExp);
        else
            ExpSlider.value = 1;
        // Children 3 to 5 are the skill buttons. Their images are refreshed every frame, so a
        // skill swapped through ListSkill shows at once.
        transform.GetChild(3).GetChild(0).GetComponent<Image>().sprite = PlayerCharacer.Instance.skill1.image;
        transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite = PlayerCharacer.Instance.skill2.image;
        transform.GetChild(5).GetChild(0).GetComponent<Image>().sprite = PlayerCharacer.Instance.skill3.image;

    }

}
