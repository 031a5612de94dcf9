using UnityEngine.UI;
using UnityEngine;

public class ComboText : MonoBehaviour
{
    public int Combo;
    public Text TextCombo;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the combo value at spawn time, so the shown number does not change after that.
        Combo = GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo;
        TextCombo.text = Combo.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
