using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayContinue : MonoBehaviour
{
    public GameObject PauseImage;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Continue()
    {
        PauseImage.SetActive(false);
        Time.timeScale = 1;
    }
    public void Retry()
    {
        // LoadScene takes effect at the end of the frame, so the lookup below still finds the
        // current scene's player.
        SceneManager.LoadScene("Play");
        GameObject.Find("test_player").GetComponent<PlayerMove>().MoveSpeed = GameObject.Find("test_player").GetComponent<PlayerMove>().ChangeSpeed;
        // timeScale is not reset by a scene load, so it must be put back to 1 here or the new
        // scene starts paused.
        Time.timeScale = 1;
    }
    public void Home()
    {
        SceneManager.LoadScene("Main2");
        Time.timeScale = 1;
    }
}
