using UnityEngine;

public class MissControl : MonoBehaviour
{    
    public float DestroyTime;                                               //時間管理

    // Update is called once per frame
    void Update()
    {
        DestroyTime += Time.deltaTime;

        // The marker lives 1.5 seconds, minus any starting DestroyTime set in the inspector.
        if(DestroyTime >= 1.5f)
        {
            Destroy(this.gameObject);
        }
    }
}
