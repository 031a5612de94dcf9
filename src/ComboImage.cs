using UnityEngine.UI;
using UnityEngine;

public class ComboImage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Reparents onto the UI canvas before scaling so the 0.7 scale is applied in canvas space.
        this.transform.SetParent(GameObject.Find("UICanvas").transform);
        this.transform.localScale = new Vector2(0.7f, 0.7f);

        // Net offset from the monster is x - 1 and y + 3, since the monster already stored x - 0.5
        // and y + 1.
        this.transform.position = new Vector2(GameObject.Find("Main Camera").GetComponent<ComboCreateTest>().ImageXPosition - 0.5f, GameObject.Find("Main Camera").GetComponent<ComboCreateTest>().ImageYPosition + 2f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
