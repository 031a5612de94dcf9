using UnityEngine.UI;
using UnityEngine;

public class HPControl : MonoBehaviour
{
    public Text HPText;
    public int HP = 3;
    // Start is called before the first frame update
    void Start()
    {
        HPText.text = "HP: " + HP.ToString();
    }
}
