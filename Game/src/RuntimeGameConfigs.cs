/*
 * Scene component holding every config table asset. The first copy to wake is exposed through a
 * static instance and survives scene loads.
 */
using UnityEngine;

public class RuntimeGameConfigs : MonoBehaviour
{
    public AchievementConfigTable achievement;
    public TextConfigTable text;
    public EmotionConfigTable emotion;
    public LevelExpConfigTable levelExp;
    public PortraitConfigTable portrait;
    public BattleValueConfigTable battleValue;
    public CueConfigTable cue;
    public ImageConfigTable image;
    public ConstantConfigTable constant;
    public ShopConfigTable shop;
    public ExpConfigTable exp;
    public RankConfigTable rank;
    public PraiseConfigTable praise;
    public CupConfigTable cup;
    public AIPropertyConfigTable aiProperty;
    public SocialConfigTable social;
    public SpinConfigTable spin;
    public ChatConfigTable chat;
    public ActivityModelConfigTable activityModel;
    public OnlineCountConfigTable onlineCountTable;
    public QuestConfigTable questConfig;

    private static RuntimeGameConfigs _instance;
    public static RuntimeGameConfigs instance
    {
        get; private set;
    }

    /// <summary>
    /// Properties such as CupConfig.displayName read instance.text, so this Awake must run before
    /// them or they hit a null instance.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            // A later copy, for example one in a reloaded scene, destroys its whole GameObject so
            // that the first copy stays.
            Destroy(gameObject);
        }
    }
}
