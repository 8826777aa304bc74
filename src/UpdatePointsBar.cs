/*
 * Adds up the score, shows it on this bar and on the death text, and passes grenade points to the
 * ChargeGranade on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePointsBar : MonoBehaviour
{
    private Text text;
    private int points;
    private ChargeGranade grenade;

    public Text deathText;

    // Start is called before the first frame update
    void Start()
    {
        points = 0;
        text = GetComponent<Text>();
        grenade = GetComponent<ChargeGranade>();
    }

    public void UpdatePoints(int enemyPoints, int grenade_points)
    {
        points += enemyPoints;
        text.text = points.ToString();
        deathText.text = points.ToString();
        // A matching shot kill sends (100, 5): the score rises by 100 and the grenade charges by
        // 5.
        grenade.Charge(grenade_points);
    }

    public void ResetPoints() {
        points = 0;
        // A reset shows "0000", but later updates show the bare number, such as "100".
        text.text = "0000";
        grenade.ResetPoints();
    }
}
