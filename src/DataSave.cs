using UnityEngine;

public class DataSave : MonoBehaviour
{
    public int Score;
    public int Combo;
    public bool GameOver;

    // Update is called once per frame
    void Update()
    {
        // Keeps this run's score and its best combo.
        Score = GameObject.Find("TextScore").GetComponent<ScoreControl>().Score;
        if (GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo > Combo)
        {
            Combo = GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo;
        }

        // At game over the high score and best combo are saved where this run beat them, and the
        // result texts read them again.
        if (GameOver)
        {
            if (Score > PlayerPrefs.GetInt("Score"))
            {
                PlayerPrefs.SetInt("Score", Score);
            }
            if (Combo > PlayerPrefs.GetInt("Combo"))
            {
                PlayerPrefs.SetInt("Combo", Combo);
            }
            GameObject.Find("ResultCanvas").GetComponent<TextControl>().Start();
            GameOver = false;
        }
    }
}
