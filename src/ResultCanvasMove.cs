using UnityEngine;
using UnityEngine.UI;

public class ResultCanvasMove : MonoBehaviour
{
    private bool GameOverSend = true;
    // Start is called before the first frame update
    void Start()
    {
        GameOverSend = true;
    }

    // Update is called once per frame
    void Update()
    {
        // When HP runs out the result canvas slides down by 0.1 per frame until its y goes below
        // 0.
        if(GameObject.Find("TextHP").GetComponent<HPControl>().HP <= 0 && this.gameObject.transform.position.y >= 0)
        {
            this.transform.Translate(Vector3.down * 0.1f);
        }
        else if(GameOverSend)
        {
            // GameOver is sent only once, after the canvas has arrived.
            if (this.gameObject.transform.position.y <= 0)
            {
                GameObject.Find("DataSave").GetComponent<DataSave>().GameOver = true;
                GameOverSend = false;
            }
        }
        
    }
}
