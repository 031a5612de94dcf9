/*
 * Flashes the attached mesh by toggling its material's render queue once StartBlink is set, then
 * stops on its own.
 */
using UnityEngine;

public class PlayerFailed : MonoBehaviour
{
    public float BlinkTime;
    public bool StartBlink;
    private MeshRenderer Alpha;
    // Start is called before the first frame update
    void Start()
    {
        Alpha = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (StartBlink == true)
        {
            Blink();
        }
    }
    private void Blink()
    {
        BlinkTime += Time.deltaTime;

        // With BlinkTime starting at 0, the queue reads 2500, 3000, 2500 over successive 0.1 s
        // steps and ends at 3000 after 0.3 s, resetting the timer for the next blink.
        if (BlinkTime >= 0)
        {
            Alpha.material.renderQueue = 2500;

            if (BlinkTime >= 0.1f)
            {
                Alpha.material.renderQueue = 3000;

                if (BlinkTime >= 0.2f)
                {
                    Alpha.material.renderQueue = 2500;

                    if (BlinkTime >= 0.3f)
                    {
                        Alpha.material.renderQueue = 3000;
                        StartBlink = false;
                        BlinkTime = 0f;
                    }
                }
            }
        }
    }
}
