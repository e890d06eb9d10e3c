/*
 * Checks each frame whether the minigame manager's instrumentCount equals 3; once it does, the
 * wall is hidden and the alert shows while the player stands in this trigger.
 */
using UnityEngine;

public class tirolina : MonoBehaviour
{
    public GameObject colliderWall;
    public GameObject alert;
    public GameObject MiniGameManager;
    private bool alertActive;

    // Start is called before the first frame update
    void Start()
    {
        alert.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing here clears alertActive or restores the wall, so a later count change does not
        // undo this.
        if (this.MiniGameManager.GetComponent<MiniGameManager>().instrumentCount == 3)
        {
            colliderWall.SetActive(false);
            alertActive = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && alertActive)
        {
            alert.SetActive(true);
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && alertActive)
        {
            alert.SetActive(false);
        }
    }
}
