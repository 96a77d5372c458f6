/*
 * Drives one player's badge during a match: name, level, flag, portrait, avatar, and the
 * expression and sentence bubbles. The first SetPlayerInfo or SetAiInfo call runs Init, which
 * saves the placeholder name and records each tinted graphic below the badge. SetGray then dims
 * the badge whenever isSelf does not match whose turn it is. A real player is kept in userInfo and
 * a robot in data, and ClickPortrait opens the personal data panel for whichever is set.
 * Expressions and sentences hide after expressionTime seconds, and each new one restarts its
 * timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using PVPSdk;
using PVPSdk.PVP;

public class PlayerInfo : MonoBehaviour {
    public Text playerName;
    public Text playerLevel;
    public Image flag;
    public Transform expression;
    public Text sentence;
    public PlayerPortrait portrait;
    public CountryCodeIcon countryCodeIcon;
    public PlayerAvatarDisplay avatarDisplay;

    public PrefabCollection emotionPrefabs;

    /// <summary>
    /// Set only for real players; null when showing a robot or the placeholder.
    /// </summary>
    private IAppPlayerInfo userInfo;
    public bool isSelf = false;
    private IEnumerator sentenceEnumerator;
    private IEnumerator expressionEnumerator;
    private string defaultName;
    private bool hasInit;

    /// <summary>
    /// Each collected graphic mapped to the color it had at Init, so dimming is always computed
    /// from the original color and never compounds.
    /// </summary>
    Dictionary<Graphic, Color> childImageDic = new Dictionary<Graphic, Color>();

    /// <summary>
    /// Not cleared by SetPlayerInfo, so ClickPortrait's check order decides which player opens.
    /// </summary>
    private AppPlayerInfo data;
    private int expressionTime = 3;

    private void Init()
    {
        defaultName = playerName.text;
        FindChildImage(transform);
        SetGray();
        hasInit = true;
    }

    public void SetPlayerInfo(IAppPlayerInfo userInfo,bool isLocalUser = false)
    {
        // Init must run first, since it saves the placeholder name before the name is overwritten.
        if (!hasInit) {
            Init();
        }

        // A null player resets the badge to the placeholder; userInfo is cleared but data is not.
        if(userInfo == null)
        {
            this.userInfo = null;
            ShowDefaultPlayerInfo();
            return;
        }
        this.userInfo = userInfo;
        UserCustomDataGetter dataGetter = new UserCustomDataGetter(userInfo);
        playerName.text = userInfo.name;
        playerLevel.text = dataGetter.level.ToString();
        playerLevel.gameObject.SetActive(true);
        flag.gameObject.SetActive(true);
        portrait.Change(dataGetter.portrait.usingPortrait);
        SetGray();

        if (countryCodeIcon != null)
        {
            // The local flag comes from the signed-in player, the other from the match's rival
            // country code.
            if (isLocalUser)
            {
                countryCodeIcon.Change(PVPGlobal.player.countryCode);
            }
            else {
                countryCodeIcon.Change(SingleClass<BallOneMatch>.GetInstance().rivalCountryCode);
            }
        }

        // An empty avatar leaves the avatar display as it was.
        if (!string.IsNullOrEmpty(userInfo.avatar))
        {
            avatarDisplay.Initialize(userInfo.avatar);
        }
    }

    public void SetAiInfo(AppPlayerInfo robotInfo)
    {
        if (!hasInit) {
            Init();
        }
        data = robotInfo;
        // A real player shown before is not the one the portrait opens now.
        userInfo = null;
        playerName.text = data.name;
        playerLevel.text = data.level.ToString();
        playerLevel.gameObject.SetActive(true);
        flag.gameObject.SetActive(true);
        SetGray();

        countryCodeIcon.Change(data.countryCode);
    }

    private void ShowDefaultPlayerInfo()
    {
        playerName.text = defaultName;
        playerLevel.text = string.Empty;
        playerLevel.gameObject.SetActive(false);
        flag.gameObject.SetActive(false);
        if(countryCodeIcon != null)
        {
            // 对手信息隐藏时显示为中国
            countryCodeIcon.Change("CN");
        }
    }

    //设置为灰色
    public void SetGray()
    {
        // Full color when isSelf matches the turn: the own badge on the local player's turn, the
        // rival's badge on the other turn.
        bool isRightColor = isSelf && SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn
               || !isSelf && !SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn;

        Color color = Color.white;
        foreach (KeyValuePair<Graphic, Color> item in childImageDic)
        {
            if (item.Key.gameObject.GetComponent<PlayerInfoColorGray>() != null)
            {
                color = isRightColor ? item.Value : item.Value * 0.5f;
            }
            else
            {
                color = isRightColor ? Color.white : Color.gray;
            }
            // Halving the color also halves alpha, so alpha is reset to 1 for every graphic.
            color.a = 1;

            item.Key.color = color;
        }
    }

    public void ClickPortrait()
    {
        if (userInfo != null)
        {
            BasePanel basePanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel);
            basePanel.panel.GetComponent<PersonalDataPanel>().Initialize(userInfo,true);
        }
        else if (data != null) { 
            BasePanel basePanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel);
            basePanel.panel.GetComponent<PersonalDataPanel>().Initialize(new AppPlayerInfoAdapter(data),true);
        }
    }

    private void FindChildImage(Transform tran)
    {
        Transform child;
        Image image;
        Text text;
        for (int i = 0; i < tran.childCount; i++)
        {
            child = tran.GetChild(i);
            // A child marked DontChangeColor is skipped together with its whole subtree, because
            // the recursion happens only below this check.
            if (child.GetComponent<DontChangeColor>() != null)
            {
                continue;
            }

            image = child.GetComponent<Image>();
            text = child.GetComponent<Text>();

            if (image != null)
            {
                childImageDic[image] = image.color;
            }

            if (text != null)
            {
                childImageDic[text] = text.color;
            }

            FindChildImage(child);
        }
    }

    /// <summary>
    /// 显示表情
    /// </summary>
    /// <param name="config"></param>
    public void ShowExpression(EmotionConfig config)
    {
        //先销毁所有的
        for (int i = 0; i < expression.childCount; i++)
        {
            Destroy(expression.GetChild(i).gameObject);
        }
        //显示表情
        GameObject emotion = GameObject.Instantiate(emotionPrefabs.GetPrefabByName(config.animName));
        emotion.transform.SetParent(expression);
        emotion.transform.localPosition = Vector3.zero;
        emotion.transform.localScale = Vector3.one;

        // Stopping the old timer keeps an earlier expression's hide from cutting the new one
        // short.
        if (expressionEnumerator != null)
        {
            StopCoroutine(expressionEnumerator);
        }

        expressionEnumerator = HideExpression();
        StartCoroutine(expressionEnumerator);
    }

    /// <summary>
    /// 隐藏表情
    /// </summary>
    private IEnumerator HideExpression()
    {
        yield return new WaitForSeconds(expressionTime);
        for (int i = 0; i < expression.childCount; i++)
        {
            Destroy(expression.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 显示语句
    /// </summary>
    /// <param name="sentence"></param>
    public void ShowSentence(string sentence)
    {
        this.sentence.text = sentence;
        // Same restart rule as for expressions: only the latest sentence's timer can hide the
        // bubble.
        if (sentenceEnumerator != null)
        {
            StopCoroutine(sentenceEnumerator);
        }
        sentenceEnumerator = HideSentence();
        StartCoroutine(sentenceEnumerator);
        this.sentence.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏语句
    /// </summary>
    private IEnumerator HideSentence()
    {
        yield return new WaitForSeconds(expressionTime);
        sentence.transform.parent.gameObject.SetActive(false);
    }
}
