/// <summary>
/// Shows a hero's text as unlocked, passing null for no hero.
/// </summary>
public class UIUnlockedHero : UIUnlocked
{
    public void SetUnlockedHero(Hero hero)
    {
        SetUnlocked(hero != null ? hero.text : null);
    }
}
