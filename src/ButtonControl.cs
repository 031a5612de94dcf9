using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour
{
    public bool DestroyMultipleMonster;
    public bool TutoAniDestroy;
    public List<int> MultipleMonsterTurn = new List<int>();
    public List<int> MultipleSwipeVector = new List<int>();
    public int RandomMonsterCount;

    /// <summary>
    /// The button's click: the row dies when there is one swipe per monster and each matches its
    /// monster; either way the button hides and the player runs on.
    /// </summary>
    public void MultipleButton()
    {
        bool Match = MultipleMonsterTurn.Count == RandomMonsterCount + 1 && MultipleSwipeVector.Count == MultipleMonsterTurn.Count;
        for (int a = 0; Match && a <= RandomMonsterCount; a++)
        {
            Match = MultipleMonsterTurn[a] == MultipleSwipeVector[a];
        }

        if (Match)
        {
            DestroyMultipleMonster = true;
            for (int a = 0; a <= RandomMonsterCount; a++)
            {
                GameObject.Find("TextCombo").GetComponent<ComboControl>().Hit();
            }
        }

        // A row is judged once; the next row hands over its own lists.
        MultipleMonsterTurn = new List<int>();
        MultipleSwipeVector = new List<int>();

        TutoAniDestroy = true;
        GetComponent<Button>().enabled = false;
        GetComponent<Image>().enabled = false;
        GameObject.Find("test_player").GetComponent<PlayerMove>().MoveSpeed = GameObject.Find("test_player").GetComponent<PlayerMove>().ChangeSpeed;
    }
}
