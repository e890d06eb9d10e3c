using UnityEngine;

/// <summary>
/// Fades out, then teleports the player to Target and fades in, when E is pressed while the player
/// stands inside this trigger, and shows the door prompt only while they are there.
/// </summary>
public class elevator : MonoBehaviour
{
    [SerializeField] private bool canUseDoor;
    bool fading;
    public GameObject textoPuertas;
    public PlayerMovement Player;
    public GameObject Target;
    public Animation black;

    // Start is called before the first frame update
    void Start()
    {
        textoPuertas.SetActive(false);
        // This overwrites any Player set in the Inspector with the first PlayerMovement found in
        // the scene.
        Player = FindObjectOfType<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // canUseDoor is true only between the player's trigger enter and exit, so E does nothing
        // elsewhere.
        if (canUseDoor && Input.GetKeyDown(KeyCode.E))
        {
            
            black.Play("FadeOut");
            fading = true;
        }

        // The player is moved only once the screen is black.
        if (fading && !black.IsPlaying("FadeOut"))
        {
            fading = false;
            Player.transform.position = Target.transform.position;
            black.Play("FadeIn");
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            canUseDoor = true;
            textoPuertas.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            canUseDoor = false;
            textoPuertas.SetActive(false);
        }
    }
}
