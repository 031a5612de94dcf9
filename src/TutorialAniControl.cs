/*
 * Chooses a tutorial animation from a counter saved in PlayerPrefs and advances it, so each load
 * shows the next step. Update removes the object on a tap, a button flag or the player's fever
 * flag.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class TutorialAniControl : MonoBehaviour
{
    public int AniChange;

    SkeletonAnimation skeletonAnimation;

    void Awake()
    {
        // An unsaved key reads as 0, the first step.
        AniChange = PlayerPrefs.GetInt("AniChange");
    }

    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        Debug.Log(PlayerPrefs.GetInt("AniChange"));
        if(AniChange == 0)
        {
            skeletonAnimation.state.SetAnimation(0, "Swipe_Tuto_Down", true);
            PlayerPrefs.SetInt("AniChange", 1);         //引き継ぎデータ投下
        }
        else if(AniChange == 1)
        {
            skeletonAnimation.state.SetAnimation(0, "Swipe_Tuto_Left", true);
            PlayerPrefs.SetInt("AniChange", 2);         //引き継ぎデータ投下
        }
        else if(AniChange == 2)
        {
            skeletonAnimation.timeScale = 0.6f;             //アニメーションのスピード調整
            skeletonAnimation.state.SetAnimation(0, "Double_Swipe_Tuto", false);
            // Counts 2 through 15, queuing 14 pairs and leaving AniChange at 16 in memory. That
            // puts this step past the tap check in Update, so only the second and third checks
            // remove it.
            while(AniChange <= 15)
            {
                skeletonAnimation.state.AddAnimation(0, "Double_Button_Tuto", false, 0.5f);
                skeletonAnimation.state.AddAnimation(0, "Double_Swipe_Tuto", false, 0.5f);

                AniChange++;
            }
            // The saved value skips 3, so the next load takes the fever branch and saves 5.
            PlayerPrefs.SetInt("AniChange", 4);         //引き継ぎデータ投下
        }
        else if(AniChange >= 4)
        {
            skeletonAnimation.timeScale = 1f;             //アニメーションのスピード調整
            skeletonAnimation.state.SetAnimation(0, "Fever_Tuto", true);
            PlayerPrefs.SetInt("AniChange", 5);         //引き継ぎデータ投下
        
        }
    }

    void Update()                                       //ループ
    {
        // In the first two steps (0 or 1) any mouse release removes the hint.
        if(Input.GetMouseButtonUp(0) &&  AniChange < 4)
        {
            Destroy(this.gameObject);
        }

        else if(AniChange > 9 && GameObject.Find("Button").GetComponent<ButtonControl>().TutoAniDestroy)      //Fever発動で消す
        {
            Destroy(this.gameObject);
        }

        else if(PlayerPrefs.GetInt("AniChange") >= 5 && GameObject.Find("test_player").GetComponent<PlayerMove>().FeverTimeSpineJudge)

        {
            Destroy(this.gameObject);
        }
    }
}
