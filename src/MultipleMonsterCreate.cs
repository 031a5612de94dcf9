/*
 * Spawns a row of monsters for one multi-swipe encounter and records which prefab index each slot
 * got. On each mouse release it collects the player's swipes until there is one per monster, then
 * hands both lists and the count to ButtonControl. When the player's trigger enters, the encounter
 * is armed and the button is shown. While ButtonControl.DestroyMultipleMonster is set, staying
 * contact spawns a combo image and kills this monster if the other collider's tag matches its own.
 * It reads and bumps MonsterCreate.TutorialMonCreate to run a fixed tutorial row first.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;

public class MultipleMonsterCreate : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;
    //이펙트 재생 추가 232616
    public GameObject Effect;

    /// <summary>
    /// Prefabs picked by index; the random branch draws 0 to 3, so at least four entries are
    /// needed.
    /// </summary>
    public List<GameObject> MultipleMonsterSelect = new List<GameObject>();
    /// <summary>
    /// Prefab index of each spawned monster in left-to-right order; its Count sets how many swipes
    /// are awaited.
    /// </summary>
    public List<int> MultipleMonsterTurn = new List<int>();
    public List<int> MultipleSwipeVector = new List<int>();
    private int MultipleMonsterCount;
    public int RandomMonsterCount;
    public int RandomMonsterSelect;
    public bool DestroyMultipleMonster;
    public bool CheckPlayer;
    public bool CheckFeverPlayer;

    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        CheckPlayer = false;
        GameObject.Find("Button").GetComponent<ButtonControl>().DestroyMultipleMonster = false;
        // Integer Range excludes the upper bound, so this is 1, 2 or 3.
        RandomMonsterCount = Random.Range(1, 4);

        //튜토리얼 트윈 1개만나옴 추가 232322
        if(GameObject.Find("MonsterCreate").GetComponent<MonsterCreate>().TutorialMonCreate < 3)
        {
            RandomMonsterCount = 1;
            MultipleMonsterTurn.Add(0);
            MultipleMonsterTurn.Add(1);
            // The tutorial row is always the two monsters at indices 0 and 1, placed at x = -1/3
            // and about 0.29.
            Instantiate(MultipleMonsterSelect[0], new Vector3(-RandomMonsterCount / 3f, this.transform.position.y - 0.72f, 0), Quaternion.identity);
            Instantiate(MultipleMonsterSelect[1], new Vector3(-RandomMonsterCount / 3f + 0.625f, this.transform.position.y - 0.72f, 0), Quaternion.identity);
            GameObject.Find("MonsterCreate").GetComponent<MonsterCreate>().TutorialMonCreate ++;
        }
        else
        {
            MultipleMonsterCount = 0;
            // The loop runs RandomMonsterCount + 1 times; with 2 it places three monsters at x
            // about -0.67, -0.04 and 0.58, spaced 1/1.6 apart.
            while (MultipleMonsterCount <= RandomMonsterCount)
            {
                RandomMonsterSelect = Random.Range(0, 4); //하드코딩으로 몬스터 종류 늘려야 한다면 이곳에 추가 224434
                MultipleMonsterTurn.Add(RandomMonsterSelect);
                Instantiate(MultipleMonsterSelect[RandomMonsterSelect], new Vector3(-RandomMonsterCount / 3f + MultipleMonsterCount / 1.6f, this.transform.position.y - 0.72f, 0), Quaternion.identity);
                MultipleMonsterCount++;
            }
        }

       

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (this.gameObject.transform.position.y <= 1)
            {
                MultipleSwipeVector.Add(GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeInt);

                // Judgement fires once the swipe count catches up with the monster count; the
                // lists are passed by reference, so ButtonControl works on these same instances.
                if (MultipleMonsterTurn.Count == MultipleSwipeVector.Count)
                {
                    MultiSwipeJudgement();
                }
            }
        }
    }
    private void MultiSwipeJudgement()
    {
        GameObject.Find("Button").GetComponent<ButtonControl>().MultipleMonsterTurn = MultipleMonsterTurn;
        GameObject.Find("Button").GetComponent<ButtonControl>().MultipleSwipeVector = MultipleSwipeVector;
        GameObject.Find("Button").GetComponent<ButtonControl>().RandomMonsterCount = RandomMonsterCount;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            CheckPlayer = true;
            if (!GameObject.Find("test_player").GetComponent<PlayerMove>().FeverState)
            {
                GameObject.Find("Button").GetComponent<Button>().enabled = true;
                GameObject.Find("Button").GetComponent<Image>().enabled = true;
                GameObject.Find("Button").GetComponent<ButtonControl>().DestroyMultipleMonster = false; // 이미 멀티몬스터  
            }

            // Moves the tutorial counter from 3 to 4; the tutorial branch in Start only runs while
            // it is below 3.
            if(GameObject.Find("MonsterCreate").GetComponent<MonsterCreate>().TutorialMonCreate == 3)// 해당 수치 바꾸면 몬스터 튜토리얼
            {
                GameObject.Find("MonsterCreate").GetComponent<MonsterCreate>().TutorialMonCreate++;
            }
        }
    }

   private void OnTriggerStay2D(Collider2D col)
    {
        if (GameObject.Find("Button").GetComponent<ButtonControl>().DestroyMultipleMonster && CheckPlayer == true)
        {
            // The combo image spawns before the tag check, on every stay callback while both flags
            // hold.
            Instantiate(GameObject.Find("Main Camera").GetComponent<ComboCreateTest>().Combo, new Vector3(0, 0, 0), Quaternion.identity);
            // These values are set after Instantiate, but ComboImage reads them in its Start,
            // which runs later, so the image lands at x - 1, y + 3 relative to this monster.
            GameObject.Find("Main Camera").GetComponent<ComboCreateTest>().ImageXPosition = this.transform.position.x - 0.5f;
            GameObject.Find("Main Camera").GetComponent<ComboCreateTest>().ImageYPosition = this.transform.position.y + 1f;

            if (col.gameObject.tag == this.gameObject.tag)
            {
                skeletonAnimation.timeScale = 1.3f; //몬스터 죽을때 속도 추가 232622
                skeletonAnimation.state.SetAnimation(0, "Death", false);
                //이펙트 재생 추가 232616
                Instantiate(Effect, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0), Quaternion.identity);
                // Disabling the collider stops further trigger callbacks for this monster.
                GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
