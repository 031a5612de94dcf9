/*
 * Holds one private method that destroys this component's own GameObject.
 */
using UnityEngine;

public class MultipleMonsterDestroy : MonoBehaviour
{
    private void Destroy()
    {
        Destroy(this.gameObject);
    }
}
