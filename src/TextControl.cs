/*
 * Fills the result screen with this run's score and combo from DataSave and the best score and
 * combo stored in PlayerPrefs under "Score" and "Combo", which read 0 when absent.
 */
using UnityEngine.UI;
using UnityEngine;

public class TextControl : MonoBehaviour
{
    public Text ScoreText;
    public Text ComboText;
    public Text HighScoreText;
    public Text MaxComboText;

    public int Score;
    public int HighScore;

    public int Combo;
    public int MaxCombo;
    // Start is called before the first frame update
    public void Start()
    {
        Score = GameObject.Find("DataSave").GetComponent<DataSave>().Score;
        Combo = GameObject.Find("DataSave").GetComponent<DataSave>().Combo;

        HighScore = PlayerPrefs.GetInt("Score");
        MaxCombo = PlayerPrefs.GetInt("Combo");

        ScoreText.text = GetCommaText(Score);
        ComboText.text = "Combo: " + Combo.ToString();
        HighScoreText.text = GetCommaText(HighScore);
        MaxComboText.text = "MaxCombo: " + MaxCombo.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public string GetCommaText(int number)
    {
        // The custom pattern groups thousands, e.g. 1234567 gives "1,234,567" where the culture
        // uses commas, and 0 gives "0".
        return string.Format("{0:#,##0}", number);
    }
}
