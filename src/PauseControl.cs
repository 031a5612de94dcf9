/*
 * Escape toggles a pause overlay while HP is above zero and quits the application once HP has run
 * out. Pausing sets Time.timeScale to 0, which halts PlayerMove's movement because its steps are
 * scaled by it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseControl : MonoBehaviour
{
    public GameObject PauseImage;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("TextHP").GetComponent<HPControl>().HP > 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (PauseImage.activeSelf == false)
                {
                    Pause();
                }
                else if (PauseImage.activeSelf == true)
                {
                    PauseImage.SetActive(false);
                    // Resuming also restores the player's normal speed from ChangeSpeed before
                    // time runs again.
                    GameObject.Find("test_player").GetComponent<PlayerMove>().MoveSpeed = GameObject.Find("test_player").GetComponent<PlayerMove>().ChangeSpeed;
                    Time.timeScale = 1;
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }
    public void Pause()
    {
        PauseImage.SetActive(true);

        Time.timeScale = 0;
    }
    public void Exit()
    {
        Application.Quit();
    }
}
