using UnityEngine.UI;
using UnityEngine;

public class FadeControl : MonoBehaviour
{
    public bool StartFadeOut;
    public float FadeTime = 1f;
    private float Alpha = 1f;

    // Update is called once per frame
    void Update()
    {
        // The fade image goes clear over FadeTime seconds, then is hidden.
        if (StartFadeOut)
        {
            Alpha -= Time.deltaTime / FadeTime;
            GetComponent<Image>().color = new Color(0f, 0f, 0f, Alpha);

            if (Alpha <= 0)
            {
                StartFadeOut = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
