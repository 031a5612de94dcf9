using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FeverTimeSpineControl : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;
    public GameObject FeverBG;
    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        skeletonAnimation.state.SetAnimation(0, "Fever_Move", false);

        // The stay loop follows the one-shot entrance and repeats until the object is destroyed.
        skeletonAnimation.state.AddAnimation(0, "Fever_Stay", true, 0);

        // 230121 피버타임에 튜토리얼 애니 제거용 기능넣음
        Instantiate(GameObject.Find("test_player").GetComponent<PlayerMove>().TutorialAni, new Vector3(0, -5, 0), Quaternion.identity);

        Instantiate(FeverBG);
    }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.Find("test_player").GetComponent<PlayerMove>().FeverTimeSpineJudge)
        {
            Destroy(this.gameObject);
        }
    }
}
