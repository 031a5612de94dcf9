/*
 * Drives the player back and forth between walls at x = -2.2 and 2.2, resting at each wall for
 * StopTime seconds. Swipes, misses and touches become score, combo, HP and fever changes on shared
 * objects found by name. Entering a monster's trigger slows the player and clears the swipe;
 * staying checks the swipe against the monster's tag; exiting counts a miss. Fifteen fever combos
 * start fever, which Fever ends once its timer reaches two seconds, with touches winning some time
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private SpriteRenderer Alpha;
    public GameObject FeverSound;
    public GameObject LandSound;
    public GameObject Miss;
    public GameObject TutorialAni;
    public GameObject FeverTimeSpine;
    public GameObject FeverPlayer;
    
    /// <summary>
    /// True while moving toward negative x.
    /// </summary>
    public bool PlayerPosition = true;
    /// <summary>
    /// Stays true outside fever; FeverBGControl and FeverTimeSpineControl destroy themselves when
    /// it is true.
    /// </summary>
    public bool FeverTimeSpineJudge;
    public float SetTime;
    public float StopTime;
    public int FeverComboCount;
    private int TouchCount;
    /// <summary>
    /// Tags matched against SwipeControl.SwipeVector; OnTriggerStay2D indexes 0 to 3, so it needs
    /// four entries.
    /// </summary>
    public List<string> MonsterTarget = new List<string>();
    public float MoveSpeed = 1f;
    /// <summary>
    /// Normal speed that MoveSpeed is restored to after every slowdown.
    /// </summary>
    public float ChangeSpeed = 0.6f;
    public bool FeverState = true;
    public float FeverTime;
    
    public float FeverTouch = 0.1f;
    public bool SwipeStart;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Fade").GetComponent<FadeControl>().StartFadeOut = true;

        MoveSpeed = ChangeSpeed;

        Alpha = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        SetTime += Time.deltaTime;

        // SetTime is zeroed at each wall, so with StopTime 0.2 the player rests there about 0.2 s;
        // fever sets StopTime to 0, so there is no rest.
        if(SetTime >= StopTime )
        {
            Move();
        }

        if (FeverComboCount >= 15)
        {
            // Only the first fever frame spawns the spine and plays the sound, since the flag goes
            // back to true only when the count drops under 15.
            if (FeverTimeSpineJudge) // 새로추가 232622
            {

                //이 클래스 안쪽으로 위치변경 230429
                Instantiate(FeverTimeSpine);
                FeverSound.GetComponent<AudioSource>().Play();
                FeverTimeSpineJudge = false;
                GameObject.Find("PlayerAnimation").GetComponent<BoxCollider2D>().enabled = true;
            }

            Fever();
            FeverState = true;
        }
        else
        {
            //피버타임 스파인추가전에 계단위로 내려와서 새로추가 232622
            FeverState = false;
            FeverTimeSpineJudge = true;
            GameObject.Find("PlayerAnimation").GetComponent<BoxCollider2D>().enabled = false;
        }
    }
    private void Move()
    {
        // Steps are scaled by Time.timeScale, so the player stays still while paused even though
        // Update still runs; with MoveSpeed 0.6 a step is 0.06 units, about 74 frames from wall to
        // wall.
        if (PlayerPosition == true)
        {
            //새로추가 3월 22 21:07
            this.transform.Translate(Vector3.left * 0.1f * MoveSpeed * Time.timeScale);

            //새로추가 3월 22 21:07
            if (FeverState == true)
            {
                GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationState = 5;
            }
            else
            {
                GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationState = 1;
            }
        }
        else
        {
            this.transform.Translate(Vector3.left * -0.1f * MoveSpeed * Time.timeScale);

            if(FeverState == true)
            {
                GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationState = 6;
            }
            else
            {
                GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationState = 2;
            }

        }

        // At zero HP the player also sinks by 0.1 each moving frame.
        if (GameObject.Find("TextHP").GetComponent<HPControl>().HP <= 0)
        {
            //변경사항
            this.transform.Translate(Vector3.down * 0.1f);
        }

        // Reaching a wall flips direction, restarts the wall rest and plays the landing.
        if (this.transform.position.x <= -2.2f)
        {
            SetTime = 0;
            PlayerPosition = false;
            LandSound.GetComponent<AudioSource>().Play();
            GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationState = 3; //새로추가 232322
        }
        if (this.transform.position.x >= 2.2f)
        {
            SetTime = 0;
            PlayerPosition = true;
            LandSound.GetComponent<AudioSource>().Play();
            GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationState = 4; //새로추가 232322
        }
    }
    /// <summary>
    /// A missing AniChange key reads as 0, so the tutorial animation shows until it is set above 3.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        //튜토 애니화면 추가
        if (PlayerPrefs.GetInt("AniChange") <= 3)// 일단 전체 튜토리얼은3으로 진행 0~1은 일반, 2는 later, 3은 출튜에서 20회이상 넘겨서 안보이게 함
        {
            if(col.gameObject.layer != 8) //8은 벽 슬라이드
            {
                Debug.Log("튜토애니생성");
                Instantiate(TutorialAni);
            }
        }


        if (FeverState == false)
        {
            if (col.gameObject.layer != 8)
            {
                if (PlayerPrefs.GetInt("AniChange") <= 3)
                {
                    // The string "null" is the empty-swipe marker that later checks compare
                    // against.
                    GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector = "null";
                    SwipeStart = true;
                    MoveSpeed = 0.0001f; // 0에 가까운 0.0001
                }
                else
                {
                    GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector = "null";
                    SwipeStart = true;
                    // Outside the tutorial the player slows to a tenth of normal speed (0.06 with
                    // ChangeSpeed 0.6) and crawls past the monster while a swipe is awaited.
                    MoveSpeed = ChangeSpeed / 10;
                }
            }
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        for (int a = 0; a <= 3; a++) // 4mon
        {
            if (col.gameObject.tag == MonsterTarget[a])
            {
                if (MonsterTarget[a] == GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector) // 일반 몬스터 스와이프 처리
                {
                    GameObject.Find("TextScore").GetComponent<ScoreControl>().Score += 100;
                    GameObject.Find("PlayerAnimation").GetComponent<SpineScript>().AnimationAttack = 1;
                    // FeverComboCount reaching 15 switches Update into fever on the next frame.
                    FeverComboCount++;
                    GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo ++;
                    GameObject.Find("TextCombo").GetComponent<ComboControl>().ComboSave++;
                    GameObject.Find("TextCombo").GetComponent<ComboControl>().ComboText.text = "COMBO: " + GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo.ToString();
                    col.gameObject.GetComponent<MonsterMove>().NormalDestroy();
                    MoveSpeed = ChangeSpeed;

                    GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector = "null";
                    SwipeStart = false;
                }
                else //스와이프 방향이 다르면 그냥 패스. 관련된것만 초기화하고 파괴안함, 피버와 다르게 진행하면 될듯. 232227
                {
                    // A wrong swipe restores speed and clears the swipe but leaves the monster in
                    // place, so the player passes it and the exit then counts a miss.
                    if (GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector != "null")
                    {
                        SwipeStart = false;
                        MoveSpeed = ChangeSpeed;
                        GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector = "null";
                    }
                }
            }

        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Leaving any collider not on layer 8 counts as a miss and hides the button that
        // MultipleMonsterCreate shows on contact.
        if (col.gameObject.layer != 8)
        {
            SwipeStart = false;
            GameObject.Find("Button").GetComponent<UnityEngine.UI.Button>().enabled = false;
            GameObject.Find("Button").GetComponent<UnityEngine.UI.Image>().enabled = false;
            MoveSpeed = ChangeSpeed;
            Failed();
            GameObject.Find("SwipeControl").GetComponent<SwipeControl>().SwipeVector = "null";
        }
    }
    private void Failed()
    {
        Instantiate(Miss);
        // Zeroing this sends Update to its non-fever branch next frame, which ends fever and
        // re-arms the spine flag.
        FeverComboCount = 0;
        if (FeverState)
        {
            // A miss ends the fever, so it is cleaned up as at the fever's own end.
            StopTime = 0.2f;
            Alpha.color = new Color(1f, 1f, 1f, 1f);
            FeverTime = 0;
            FeverTouch = 0.1f;
        }

        //새로추가 3월 23일 03:13
        GameObject.Find("PlayerAnimation").GetComponent<PlayerFailed>().StartBlink = true;
        GameObject.Find("PlayerAnimation").GetComponent<PlayerFailed>().BlinkTime = 0;

        // HP can reach 0 here, which starts the sinking in Move and makes Escape quit in
        // PauseControl.
        GameObject.Find("TextHP").GetComponent<HPControl>().HP--;
        GameObject.Find("TextHP").GetComponent<HPControl>().HPText.text = "HP: " + GameObject.Find("TextHP").GetComponent<HPControl>().HP.ToString();
        GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo = 0;
        GameObject.Find("TextCombo").GetComponent<ComboControl>().ComboText.text = "COMBO: " + GameObject.Find("TextCombo").GetComponent<ComboControl>().Combo.ToString();
    }
    private void Fever()
    {
        Debug.Log("피버");
        FeverTime += Time.deltaTime;
        StopTime = 0;
        Alpha.color = new Color(1f, 1f, 1f, 0.5f);
        // Touches win back time. With TouchCount at 0, the first frame always counts and raises
        // TouchCount to 1. After that, a frame counts only when at least TouchCount fingers are
        // down. TouchCount drops by one when it exceeds the finger count by two or more.
        if (Input.touchCount >= TouchCount && FeverTime >= 0.0f)
        {
            // Each counted touch is worth 0.001 less, e.g. 0.09 after ten; the FeverTime >= 0
            // guard keeps the timer from going more than one step below zero.
            FeverTime -= FeverTouch;
            FeverTouch -= 0.001f;
            ++TouchCount;

        }
        else if (TouchCount - Input.touchCount >= 2)
        {
            --TouchCount;
        }
        if (FeverTime >= 2.0f)
        {
            StopTime = 0.2f;
            Alpha.color = new Color(1f, 1f, 1f, 1f);
            // Subtracting rather than zeroing keeps surplus combos, e.g. 17 leaves 2.
            FeverComboCount -= 15;
            FeverTime = 0;

            FeverTouch = 0.1f;
        }

    }
}
