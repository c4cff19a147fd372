using UnityEngine;

/// <summary>
/// A hero button of the hero screen; disabled while the hero is locked. A click selects the hero
/// and opens the world screen.
/// </summary>
public class UIHeroSelector : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public Hero.Name hero;
    public UIButton button;

    public void OnHeroClicked()
    {
        GUISoundPool.instance.PlayClick();
        player.SelectHero(hero);
        screenManager.heroScreenLogic.Hide();
        screenManager.worldScreenLogic.Show();
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void OnEnable()
    {
        button.isEnabled = !player.IsHeroLocked(hero);
    }
}
