/*
 * Lists the worlds for the selected hero. OnEnable hides worlds the hero lacks and disables locked
 * ones. A click selects the world, sends an analytics event and moves on to the level list.
 */
using UnityEngine;

public class WorldScreenLogic : MonoBehaviour
{
    Player player;
    ScreenManager screenManager;

    public UIWorld[] worldButtons;

    public void OnBackClicked()
    {
        GUISoundPool.instance.PlayClick();
        Hide();
        screenManager.heroScreenLogic.Show();
    }

    public void OnWorldClicked()
    {
        GUISoundPool.instance.PlayClick();
        // The world is read from the UIWorld on the button that raised the click.
        var name = UIButton.current.GetComponent<UIWorld>().name;
        Debug.Log("World clicked: " + name.ToString());
        player.SelectWorld(name);
        Player.GA.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Selection") 
                    .SetEventAction("World Selected")                  
                    .SetEventLabel(name.ToString()));
        Hide();
        screenManager.levelScreenLogic.Show();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
        screenManager.infoBarLogic.Hide();
        Player.GA.LogScreen("World Screen");
    }

    void Awake()
    {
        player = GetComponentInParent<Player>();
        screenManager = GetComponentInParent<ScreenManager>();
    }

    void OnEnable()
    {
        foreach (var worldButton in worldButtons)
        {
            var obj = worldButton.gameObject;
            // A world in the hero's map is shown, and made unclickable if IsWorldLocked reports it
            // locked; a world missing from the map is hidden.
            if (player.selectedHero.worlds.ContainsKey(worldButton.name))
            {
                var disabled = player.IsWorldLocked(worldButton.name);
                obj.GetComponent<UIButton>().isEnabled = !disabled;
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }


}
