using UnityEngine;

/// <summary>
/// A weapon of the shop: its name, price and state. Its button buys a new weapon for its price in
/// coins, or takes a purchased one into use.
/// </summary>
public class UIWeapon : MonoBehaviour
{
    Player player;

    public Hero.Name hero;
    public Weapon.Name weapon;
    public UILabel labelText;
    public UILabel labelPrice;
    public UILabel labelState;

    public void OnWeaponClicked()
    {
        var w = player.selectedHero.weapons[weapon];
        if (w.state == Weapon.State.New)
        {
            if (player.coins < w.price)
                return;
            GUISoundPool.instance.PlayBuy();
            player.coins -= w.price;
            player.ChangeWeaponState(w, Weapon.State.Purchased);
        }
        else if (w.state == Weapon.State.Purchased)
        {
            GUISoundPool.instance.PlayClick();
            player.SelectWeapon(weapon);
        }
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
    }

    void Update()
    {
        var w = player.heroes[hero].weapons[weapon];
        labelText.text = w.text;
        labelPrice.text = w.price.ToString();
        labelState.text = w.state.ToString();
    }
}
