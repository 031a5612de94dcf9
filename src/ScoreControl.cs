using UnityEngine.UI;
using UnityEngine;

public class ScoreControl : MonoBehaviour
{
    public Text ScoreText;
    public int Score;
    public int ScoreSave;
    // Start is called before the first frame update
    void Start()
    {
        ScoreText.text = "SCORE: " + Score.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Updates the text only when the score changes, keeping the "SCORE: " prefix that Start shows.
        if (Score != ScoreSave)
        {
            ScoreText.text = "SCORE: " + GetCommaText(Score);
            ScoreSave = Score;
        }

    }
    public string GetCommaText(int number)
    {
        return string.Format("{0:#,##0}", number);
    }
}
