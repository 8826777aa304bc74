/*
 * Moves this object up or down by a fixed step for each scroll direction while play is active,
 * clamped to a band around the camera's height.
 */
using UnityEngine;

public class ScrollWheel : MonoBehaviour
{
    public GameController gc;
    public Player player;
    public Camera camera;

    public float pointerStep = 0.6f;
    public float topBound = 5f;
    public float bottomBound = -5f;

    void Start()
    {
        
    }

    void Update()
    {
        if (!gc.paused && !player.dead)
        {
            // Only the sign of the axis is used, so a scroll moves exactly pointerStep no matter
            // how far the wheel turned.
            float val = Input.GetAxis("Mouse ScrollWheel");
            if (val > 0f)
            {
                // With the camera at y 0, position y 4.8 and step 0.6, the result 5.4 is clamped
                // to 5; building a Vector2 also sets z to 0.
                gameObject.transform.position = new Vector2(gameObject.transform.position.x,
                    Mathf.Clamp(gameObject.transform.position.y + pointerStep,
                    camera.transform.position.y + bottomBound, camera.transform.position.y + topBound));
            }
            else if (val < 0f)
            {
                gameObject.transform.position = new Vector2(gameObject.transform.position.x,
                    Mathf.Clamp(gameObject.transform.position.y - pointerStep, 
                    camera.transform.position.y + bottomBound, camera.transform.position.y + topBound));
            }
        }
    }
}
