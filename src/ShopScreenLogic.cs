/*
 * Shows the weapon shop for the selected hero and returns to whichever screen opened it. Show
 * records the opener as a Referrer. Back then reopens the level list, the challenge panel in its
 * last form, or the skill screen. OnEnable filters the weapon entries collected in Awake.
 */
using UnityEngine;

public class ShopScreenLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    UIWeapon[] uiWeapons;

    public enum Referrer
    {
        Level,
        Challenge,
        Skill
    };
    /// <summary>
    /// Set by Show; read by OnBackClicked.
    /// </summary>
    Referrer referrer;

    public void OnBackClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        switch(referrer)
        {
        case Referrer.Level:
                screenManager.levelScreenLogic.Show();

            break;
        case Referrer.Challenge:
            screenManager.challengePopup.ShowCurrentState();
            break;
        case Referrer.Skill:
            screenManager.skillScreenLogic.Show();
            break;
        default:
            break;
        }
    }

    public void OnSkillsClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.skillScreenLogic.Show();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show(Referrer from)
    {
        referrer = from;
        NGUITools.SetActive(gameObject, true);
        screenManager.infoBarLogic.Show();
        screenManager.gameInfoBarLogic.Hide();
        Player.GA.LogScreen("Shop Screen");
    }

    public void OnEnable()
    {
        // An entry is shown only when it belongs to the selected hero and that hero's weapons
        // contain it; its parent is activated if inactive so the entry is visible.
        foreach (var weapon in uiWeapons)
        {
            Weapon pWeapon;
            var heroHasWeapon = weapon.hero == player.selectedHero.name
                && player.selectedHero.weapons.TryGetValue (weapon.weapon, out pWeapon);

            weapon.gameObject.SetActive(heroHasWeapon);

            if (heroHasWeapon && !weapon.gameObject.transform.parent.gameObject.activeSelf)
                weapon.gameObject.transform.parent.gameObject.SetActive(true);
        }
    }

    void Awake()
    {
        player = GetComponentInParent<Player> ();
        screenManager = GetComponentInParent<ScreenManager> ();
        // Passing true also collects entries that are inactive now. Awake runs before OnEnable, so
        // the list is ready for the first filtering.
        uiWeapons = gameObject.GetComponentsInChildren<UIWeapon>(true);
    }
}
