/*
 * Loads the SampleScene scene in place of the current one when NextScene runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextScene : MonoBehaviour
{


    public void NextScene()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
