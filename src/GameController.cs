using UnityEngine;

/// <summary>
/// Creates the pools that Player fires from, shows the death menu and restarts the game from it.
/// </summary>
public class GameController : MonoBehaviour
{
    public bool paused = false;
    public Player player;
    public UpdatePointsBar pointsBar;
    public GameObject deathMenu;

    void Awake()
    {
        ObjectPoolingManager.Instance.CreatePool(player.shot, 10, 30);
        ObjectPoolingManager.Instance.CreatePool(player.rainbow, 1, 2);
    }

    public void ShowDeathMenu()
    {
        deathMenu.SetActive(true);
    }

    /// <summary>
    /// The death menu's restart button.
    /// </summary>
    public void Restart()
    {
        deathMenu.SetActive(false);
        player.ResetPlayer();
        pointsBar.ResetPoints();
        paused = false;
    }
}
