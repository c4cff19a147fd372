/*
 * Holds the scene-set references through which the screens, bars and popups reach one another; the
 * screen classes find this object with GetComponentInParent in Awake.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public GameInfoBarLogic gameInfoBarLogic;
    public InfoBarLogic infoBarLogic;
    public MainScreenLogic mainScreenLogic;
    public HelpScreenLogic helpScreenLogic;
    public HeroScreenLogic heroScreenLogic;
    public WorldScreenLogic worldScreenLogic;
    public LevelScreenLogic levelScreenLogic;
    public ShopScreenLogic shopScreenLogic;
    public SkillScreenLogic skillScreenLogic;
    public FinalScreenLogic finalScreenLogic;
    public FinishPopupLogic finishPopup;
    public ChallengePopupLogic challengePopup;
    public BuyPopupLogic buyPopup;
}
