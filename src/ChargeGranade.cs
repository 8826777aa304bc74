using UnityEngine;

/// <summary>
/// Sits beside UpdatePointsBar: kills add grenade points until threshold makes the rainbow blast
/// ready.
/// </summary>
public class ChargeGranade : MonoBehaviour
{
    public int threshold = 10;
    public bool ready = false;
    private int points;

    public void Charge(int grenade_points)
    {
        points += grenade_points;
        if (points >= threshold)
        {
            ready = true;
        }
    }

    public void UseGranade()
    {
        ResetPoints();
    }

    public void ResetPoints()
    {
        points = 0;
        ready = false;
    }
}
