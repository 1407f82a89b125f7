/*
 * Loads scenes by name asynchronously through a coroutine, or synchronously by build index: reload
 * the active scene, move to the next index, or return to index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using UnityEngine;

public class SceneControler : MonoBehaviour
{
    string strNextSceneName; //下一个场景的字段是


    void LoadScene(string sceneName)
    {
        strNextSceneName = sceneName;



        StartCoroutine(StartLoadScene());
    }


    IEnumerator StartLoadScene()
    {

        // The coroutine starts the load and ends at once, without waiting for it to finish.
        SceneManager.LoadSceneAsync(strNextSceneName);




        yield break;
    }
    public void ReLoadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void LoadNextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1); //buildindex这个数能够调节我们进入什么场景】()加一就是进入下一关
    }
    public void LoadFirstLevel()
    {
        SceneManager.LoadScene(0);
    }
}
