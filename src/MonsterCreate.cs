using System.Collections.Generic;
using UnityEngine;

public class MonsterCreate : MonoBehaviour
{
    // One prefab per monster tag, in PlayerMove.MonsterTarget order: Up, Down, Left, Right.
    public List<GameObject> Monster = new List<GameObject>();
    public GameObject MultipleMonster;
    public int TutorialMonCreate;
    public float CreateTime = 1f;
    private float SetTime;

    // Update is called once per frame
    void Update()
    {
        // The timer runs with the player's climb, so monsters keep their spacing while it is slowed.
        SetTime += Time.deltaTime * GameObject.Find("test_player").GetComponent<PlayerMove>().MoveSpeed;

        if (SetTime >= CreateTime)
        {
            SetTime = 0;

            // Tutorial: a down monster, a left monster, then a row, which counts itself to 3; nothing
            // comes until the player meets that row and moves the count past 3.
            if (TutorialMonCreate == 0)
            {
                Instantiate(Monster[1], this.transform.position, Quaternion.identity);
                TutorialMonCreate++;
            }
            else if (TutorialMonCreate == 1)
            {
                Instantiate(Monster[2], this.transform.position, Quaternion.identity);
                TutorialMonCreate++;
            }
            else if (TutorialMonCreate == 2)
            {
                Instantiate(MultipleMonster, this.transform.position, Quaternion.identity);
            }
            else if (TutorialMonCreate > 3)
            {
                // 0 to 3 is a single monster, 4 a row.
                int Select = Random.Range(0, Monster.Count + 1);
                Instantiate(Select < Monster.Count ? Monster[Select] : MultipleMonster, this.transform.position, Quaternion.identity);
            }
        }
    }
}
