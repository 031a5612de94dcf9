using Spine.Unity;
using UnityEngine;

public class MonsterMove : MonoBehaviour
{
    public float Speed = 5f;
    public float DeathTime = 0.5f;

    // Update is called once per frame
    void Update()
    {
        // Monsters come down as the player climbs, so they wait while the player is slowed at one.
        this.transform.Translate(Vector3.down * Speed * GameObject.Find("test_player").GetComponent<PlayerMove>().MoveSpeed * Time.deltaTime);

        // Below the screen it is gone.
        if (this.transform.position.y < -10f)
        {
            Destroy(this.gameObject);
        }
    }

    public void NormalDestroy()
    {
        GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Death", false);
        GetComponent<BoxCollider2D>().enabled = false;
        Destroy(this.gameObject, DeathTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // PlayerMove turns the PlayerAnimation collider on only in fever: what it touches is smashed.
        if (col.gameObject.name == "PlayerAnimation")
        {
            GameObject.Find("TextCombo").GetComponent<ComboControl>().Hit();
            NormalDestroy();
        }
    }
}
