using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Holds the combo popup prefab and the world position that ComboImage reads when it starts.
/// </summary>
public class ComboCreateTest : MonoBehaviour
{
    public GameObject Combo;

    public Transform Parent;

    public float ImageXPosition;
    public float ImageYPosition;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }
}
