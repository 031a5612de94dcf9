using UnityEngine;

public class FeverBGControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys itself when PlayerMove's fever ends and FeverTimeSpineJudge is set back to
        // true.
        if(GameObject.Find("test_player").GetComponent<PlayerMove>().FeverTimeSpineJudge)
        {
            Destroy(this.gameObject);
        }
    }
}
