/*
 * Plays the Spine animation that matches the integer state set elsewhere, plays an attack when the
 * attack flag is raised, and plays sounds.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SpineScript : MonoBehaviour
{
    public GameObject SlashSound;
    public GameObject ExplosionSound;

    /// <summary>
    /// Looked up on this GameObject in Start; the other methods use it without a null check.
    /// </summary>
    Spine.Unity.SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// The values 1 to 6 pick an animation: odd for left, even for right, in pairs for rising, wall
    /// and fever.
    /// </summary>
    public int AnimationState;                                                  //アニメーション管理用
    public int AnimationStateSave;
    public int AnimationAttack;

    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();                  //スタートアニメーション
        skeletonAnimation.state.SetAnimation(0, "LeftRising", true);
    }

    // Update is called once per frame
    void Update()
    {
        // A loop restarts only when the state changes, not every frame, so the running loop keeps
        // playing.
        if(AnimationState != AnimationStateSave)                                //状態が変わった場合
        {
            // Clears the faster attack speed, which stays on until the next state change.
            skeletonAnimation.timeScale = 1f;
            Animation();
            AnimationStateSave = AnimationState;
        }

        // Nonzero means an attack is due; Attack resets it to 0, so one request plays once.
        if(AnimationAttack != 0)                                                //攻撃モーション
        {
            skeletonAnimation.timeScale = 1.5f;                                 //スピード調整
            Attack();
        }
    }

    /// <summary>
    /// A state outside 1–6 matches no branch and keeps the current animation.
    /// </summary>
    private void Animation()                                                    //アニメーションを繰り返す
    {
            //ここからプレイヤーのアニメーション設定
        if(AnimationState == 1)                                                 //左右昇降
        {
            skeletonAnimation.state.SetAnimation(0, "LeftRising", true);
        }
        else if(AnimationState == 2)
        {
            skeletonAnimation.state.SetAnimation(0, "RightRising", true);
        }

            //ここから壁設定
        else if(AnimationState == 3)                                              //左右壁上昇
        {
            skeletonAnimation.state.SetAnimation(0, "LeftWall", true);
        }
        else if(AnimationState == 4)
        {
            skeletonAnimation.state.SetAnimation(0, "RightWall", true);
        }

            //ここからFever設定
        else if(AnimationState == 5)                                              //左右昇降
        {
            skeletonAnimation.state.SetAnimation(0, "LeftRising_Fever", true);
        }
        else if(AnimationState == 6)                                               //左右昇降
        {
            skeletonAnimation.state.SetAnimation(0, "RightRising_Fever", true);
        }
    }

    private void Attack()                                                       //モンスターを攻撃
    {
        SlashSound.GetComponent<AudioSource>().Play();
        // The left states (1, 3, 5) take the left attack; the others play the right attack.
        if(AnimationState % 2 == 1)
        {
            skeletonAnimation.state.SetAnimation(0, "LeftAttack", false);
            // The state's own loop is queued 0.4 seconds of track time after the attack starts,
            // about 0.27 real seconds at speed 1.5.
            skeletonAnimation.state.AddAnimation(0, AnimationState == 3 ? "LeftWall" : AnimationState == 5 ? "LeftRising_Fever" : "LeftRising", true, 0.4f);
            AnimationAttack = 0;
        }
        else
        {
            // Even and unmatched states, 0 included, take the right attack and queue RightRising.
            skeletonAnimation.state.SetAnimation(0, "RightAttack", false);
            skeletonAnimation.state.AddAnimation(0, AnimationState == 4 ? "RightWall" : AnimationState == 6 ? "RightRising_Fever" : "RightRising", true, 0.4f);
            AnimationAttack = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Looks up the player by name on each trigger entry; the explosion sound plays only while
        // its FeverState is set.
        if(GameObject.Find("test_player").GetComponent<PlayerMove>().FeverState)
        {
            ExplosionSound.GetComponent<AudioSource>().Play();
        }
    }
}
