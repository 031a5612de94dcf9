using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultButtonControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Home()
    {
        SceneManager.LoadScene("Main2");
        Time.timeScale = 1;
    }
    public void Restart()
    {
        SceneManager.LoadScene("Play");
        Time.timeScale = 1;
    }

    public void Exit()
    {
        Application.Quit();
    }
}
