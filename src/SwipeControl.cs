/*
 * Reads a mouse drag as a swipe in one of four directions, storing a name and an index (up 0, down
 * 1, left 2, right 3).
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    public Vector2 StartMousePos;
    public  Vector2 FinishMousePos;
    public  Vector2 Angler;
    public  string SwipeVector;
    public  int SwipeInt;
 
    void Start()
    {

    }
 
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if(GameObject.Find("test_player").GetComponent<PlayerMove>().SwipeStart)
            {
                StartMousePos = Input.mousePosition;
            }
            else
            {
                // A zero start marks a press made while swiping was not allowed, so its release is
                // ignored.
                StartMousePos = Vector2.zero;
            }
        }
 
        if(Input.GetMouseButtonUp(0))
        {
            if(GameObject.Find("test_player").GetComponent<PlayerMove>().SwipeStart && StartMousePos != Vector2.zero)
            {
                FinishMousePos = Input.mousePosition;

                SwipeJudgement();
            }
        }
    }
 
    void SwipeJudgement()
    {
        // On a unit vector x and y cannot both reach 0.75 in size (0.75² + 0.75² exceeds 1), so
        // one direction is picked at most. For (0.8, 0.6) only right matches; at (0.7, 0.7), or
        // for a drag of zero length, none does and the last result stays.
        Angler = (FinishMousePos - StartMousePos).normalized;
 
        if(Angler.x >= 0.75f)
        {
            SwipeVector = "RightMonster";
            SwipeInt = 3;
        }
        if(Angler.x <= -0.75f)
        {
            SwipeVector = "LeftMonster";
            SwipeInt = 2;
        }
        if(Angler.y >= 0.75f)
        {
            SwipeVector = "UpMonster";
            SwipeInt = 0;
        }
        if(Angler.y <= -0.75f)
        {            
            SwipeVector = "DownMonster";
            SwipeInt = 1;
        }
    }
}
