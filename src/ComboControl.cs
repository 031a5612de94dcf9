using UnityEngine.UI;
using UnityEngine;

public class ComboControl : MonoBehaviour
{
    public Text ComboText;
    public int Combo;
    public int ComboSave;
    // Start is called before the first frame update
    void Start()
    {
        ComboText.text = "COMBO: " + Combo.ToString();
    }

    /// <summary>
    /// Counts one beaten monster as PlayerMove does for a swipe: score 100, combo and fever count + 1.
    /// </summary>
    public void Hit()
    {
        GameObject.Find("TextScore").GetComponent<ScoreControl>().Score += 100;
        GameObject.Find("test_player").GetComponent<PlayerMove>().FeverComboCount++;
        Combo++;
        ComboSave++;
        ComboText.text = "COMBO: " + Combo.ToString();
    }
}
