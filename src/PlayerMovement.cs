/*
 * Moves a 2D player in one of three modes, picked each physics step from the two collisionCheck
 * limiters. With both limiters out of ground, the body is dynamic and falls under gravity. With
 * one out, it is kinematic and vertical moves go only one way. With neither out, it moves freely
 * on both axes. Update catches the jump and S keys between physics steps, and FixedUpdate uses
 * them. A drop makes the cable's collider a trigger and restarts tiempo, and cuentaAtras makes the
 * collider solid again once tiempo passes timeTrigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] bool ground1;

    private float inputX;
    private float inputY;

    public float horizontalSpeed = 5f;
    public float verticalSpeed = 5f;
    private Vector2 movement;


    public float jumpSpeed;

    public GameObject limiterTop, limiterBot;
    public bool checkGroundTop, checkGroundBot;

    [HideInInspector] public Rigidbody2D rb;

    bool jump;
    bool dropPressed;
    Animator anim;

    public float speed;

    public float timeTrigger;

    /// <summary>
    /// Seconds since the last drop; cuentaAtras compares it with timeTrigger.
    /// </summary>
    float tiempo;
    public GameObject cable;

    public GameObject playerSprite;

    float timeJumpAnim;

    private bool isGrounded;
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public float checkRadius;

    public AudioManager audioManager;
    public float timeFootSteps;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        rb = gameObject.GetComponent<Rigidbody2D>();
        anim = playerSprite.GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        timeJumpAnim += Time.deltaTime;

        // outOfGround turns true after a limiter leaves a Ground-tagged trigger, so these flags
        // tell which edge has left the ground.
        checkGroundBot = limiterBot.GetComponent<collisionCheck>().outOfGround;
        checkGroundTop = limiterTop.GetComponent<collisionCheck>().outOfGround;

        // Comprobar la colision con un circulo en groundCheck

        isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);


        inputX = Input.GetAxisRaw("Horizontal");
        inputY = Input.GetAxisRaw("Vertical");

        tiempo += Time.deltaTime;

        cuentaAtras(tiempo);

        // Turning 180 degrees around Y mirrors the sprite; the 0.0001 dead zone keeps the last
        // facing when there is no input.
        if (Input.GetAxis("Horizontal") < -0.0001f)
        {
            playerSprite.transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        else if (Input.GetAxis("Horizontal") > 0.0001f)
        {
            playerSprite.transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            // Check if not jumping

            if (!jump)
            {
                anim.SetBool("Moving", true);
            }
            else
            {
                anim.SetBool("Moving", false);
            }
        }

        else
        {
            anim.SetBool("Moving", false);
        }


        // The 0.2 s wait keeps the jump from clearing at once, while groundCheck may still overlap
        // the ground just after takeoff.
        if (isGrounded && timeJumpAnim > 0.2)
        {
            anim.SetBool("Jump", false);
            jump = false;
        }


        if (checkGroundTop && checkGroundBot)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;

            // The cable turns passable only while grounded. Resetting tiempo starts the countdown
            // in cuentaAtras, so with timeTrigger 0.5 the cable turns solid again about 0.5 s
            // later.
            if (dropPressed && isGrounded)
            {
                cable.GetComponent<PolygonCollider2D>().isTrigger = true;
                tiempo = 0;
            }

            // Only the horizontal velocity is set, so gravity and jumps keep the vertical part.
            rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, rb.velocity.y);

            rb.gravityScale = 1.5f;

        }


        // If theres collision either on the top or bottom

        else if (checkGroundBot || checkGroundTop)
        {

            rb.bodyType = RigidbodyType2D.Kinematic;

            rb.gravityScale = 0;

            // Vertical input moves the player only upward when the bottom limiter is out and only
            // downward when the top one is out; otherwise only X changes.
            if (checkGroundBot && Input.GetAxis("Vertical") > 0.005f)
            {
                rb.MovePosition(new Vector2(rb.position.x + inputX * horizontalSpeed * Time.deltaTime, rb.position.y + inputY * verticalSpeed * Time.deltaTime));
            }

            else if (checkGroundTop && Input.GetAxis("Vertical") < -0.005f)
            {
                rb.MovePosition(new Vector2(rb.position.x + inputX * horizontalSpeed * Time.deltaTime, rb.position.y + inputY * verticalSpeed * Time.deltaTime));
            }

            else
            {
                rb.MovePosition(new Vector2(rb.position.x + inputX * horizontalSpeed * Time.deltaTime, rb.position.y));
            }
        }


        // Both top and bottom ground checks return false

        else if (!checkGroundBot && !checkGroundTop)
        {
            if (timeFootSteps > 0.25)
            {
                if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
                {
                    timeFootSteps = 0;
                    // Integer Random.Range excludes the max, so this picks Ground0, Ground1 or
                    // Ground2.
                    int step = Random.Range(0, 3);
                    audioManager.Play("Ground" + step.ToString());

                }
            }

            // Means its atached so we can't manipulate gravity

            rb.bodyType = RigidbodyType2D.Kinematic;

            // Each step moves speed times step time per axis: horizontalSpeed 5 with a 0.02 s step
            // gives 0.1 units.
            rb.MovePosition(new Vector2(rb.position.x + inputX * horizontalSpeed * Time.deltaTime, rb.position.y + inputY * verticalSpeed * Time.deltaTime));
        }

        timeFootSteps += Time.deltaTime;
        // Cleared here so one S press is used by a single physics step.
        dropPressed = false;
    }


    void cuentaAtras(float tiempo)

    {

        if (tiempo > timeTrigger)
        {
            // Called every step, so the collider stays solid from timeTrigger seconds after the
            // last drop until the next drop.
            cable.GetComponent<PolygonCollider2D>().isTrigger = false;

        }


    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("GroundPlatform"))
        {
            if(Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                if (!jump)
                {
                    print("PLATAFORM");
                    // This shares timeFootSteps with the Ground sounds but waits 0.5 s instead of
                    // 0.25 s; the range yields Tejado0 or Tejado1.
                    if (timeFootSteps > 0.5)
                    {
                        timeFootSteps = 0;
                        int step = Random.Range(0, 2);
                        audioManager.Play("Tejado" + step.ToString());
                    }
                }
            }
        }
    }


    void Update()
    {
        if (Input.GetKeyDown("space") && isGrounded)
        {
            timeJumpAnim = 0;
            anim.SetBool("Jump", true);
            jump = true;
            // This replaces the whole velocity, so horizontal speed is zero until FixedUpdate sets
            // it again.
            rb.velocity = Vector2.up * jumpSpeed;
        }

        // A frame may have no physics step, so S is kept until the next one.
        dropPressed |= Input.GetKeyDown(KeyCode.S);
    }
}
