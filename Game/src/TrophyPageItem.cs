/*
 * Fills one trophy entry from a TrophyManager, showing locked or unlocked parts, name, sprite
 * (grayscale when locked), remaining time and effect text. Afterwards, if the trophy's battle
 * config is not displayed, those settings are overridden by a black silhouette. The config lookup
 * goes through the trophy-to-ID mapping below.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TrophyPageItem : MonoBehaviour
{
    public TrophyType trophyType;

    public SpriteCollection trophySprites;

    public GameObject[] activeParts;
    /// <summary>
    /// Toggled opposite to activeParts; element 0 must exist and carry a TextChanger when the
    /// battle is hidden.
    /// </summary>
    public GameObject[] disactiveParts;

    public Text nameText, leftTime, trophyEffect;
    public Image trophyImage;
    public GameObject lightCup;

    /// <summary>
    /// Maps each trophy to its battle config ID, 1 to 6; any other type throws.
    /// </summary>
    private int battleValueID
    {
        get
        {
            switch (trophyType)
            {
                case TrophyType.SINGAPORE:
                    return 1;

                case TrophyType.LONDON:
                    return 2;

                case TrophyType.BERLIN:
                    return 3;

                case TrophyType.TOKYO:
                    return 4;

                case TrophyType.SHANGHAI:
                    return 5;

                case TrophyType.CHICAGO:
                    return 6;

                default:
                    throw new Exception(string.Format("No support trophy type {0}", trophyType));
            }
        }
    }

    /// <summary>
    /// Uses battleValueID, so an unsupported trophyType throws here, after Initialize has already
    /// set the earlier fields.
    /// </summary>
    private bool isBattleOpen
    {
        get
        {
            return RuntimeGameConfigs.instance.battleValue.GetConfig(battleValueID).isDisplay;
        }
    }

    public void Initialize(TrophyManager mgr)
    {
        bool unlocked = mgr.IsTrophyUnlocked(trophyType);

        foreach (var part in activeParts) part.SetActive(unlocked);
        foreach (var part in disactiveParts) part.SetActive(!unlocked);

        nameText.text = TrophyManager.GetTrophyName(trophyType);

        var sprites = new TrophySprites(trophySprites);
        trophyImage.sprite = sprites.GetSprite(trophyType);
        // The trophy image object needs a GrayscaleImage component, or this line fails.
        trophyImage.GetComponent<GrayscaleImage>().SetGrayscale(!unlocked);

        lightCup.SetActive(unlocked);

        var leftTimeSpan = mgr.GetTrophyLeftTime(trophyType);
        // Only whole days and hours are shown, so 2 days 5 hours 40 minutes reads "2d 5h".
        leftTime.text = string.Format("{0}d {1}h", leftTimeSpan.Days, leftTimeSpan.Hours);

        trophyEffect.text = TrophyManager.TrophyEffectDescriptWithColor(trophyType);

        // While the trophy's battle is hidden, the item is shown as a black silhouette. Only the
        // first inactive part stays visible, with its text replaced.
        if (!isBattleOpen)
        {
            trophyImage.color = Color.black;
            nameText.gameObject.SetActive(false);
            leftTime.gameObject.SetActive(false);
            trophyEffect.gameObject.SetActive(false);

            foreach (var part in activeParts)
            {
                part.SetActive(false);
            }

            foreach (var part in disactiveParts)
            {
                part.SetActive(false);
            }

            // The loop above has just hidden this part, so it is reactivated only after its text
            // ID is set.
            disactiveParts[0].GetComponent<TextChanger>().textConfigID = 1043;
            disactiveParts[0].SetActive(true);
        }
    }
}
