/*
 * Reads keyboard input every frame to move the player, run a timed dash and drop bombs. Update
 * turns input and activeSpeed into the shared velocity field, and FixedUpdate moves the
 * Rigidbody2D by it. A dash switches the object to the invulnerable layer and raises activeSpeed
 * until dashCounter runs out. After that, dashCoolCounter must count down before the next dash.
 * Power-up methods scale the speed and dash values, and the static fields hold the player
 * transform and the current room.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Bomb Settings")]
    public int bombs = 3;               // Number of bombs
    /// <summary>
    /// Multipliers applied to each dropped bomb; 1.0 leaves the prefab's delay and radius
    /// unchanged.
    /// </summary>
    public float bombDelayMultiplier = 1.0f;
    public float bombRadiusMultiplier = 1.0f;    

    [SerializeField] public string name;
    [SerializeField] public float dashDuration = 1.0f;
    [SerializeField] public float dashCooldown = 1.0f;

    public string normalLayer = "Player";
    public string invulnerableLayer = "PlayerInvulnerable";

    private Animator animator;
    private Rigidbody2D rigidbody;
    private Vector3 velocity;

    private PlayerHealth playerHealth;
    public static Transform playerTransform;
    public static LevelRoom CurrentRoom;

    public int coins;
    public float speed;

    private Vector2 moveDirection;

    [Header("Sound effects")]
    public AudioClip steps;
    public AudioClip dashSfx;
    public AudioClip coinSfx;
    public AudioClip powerupSfx;

    public GameObject bombPrefab;       // Bomb Prefab 
    public Transform dropPoint;         // Spawn for bomb

    [Header("Dash Settings")]
    public float dashSpeed;             // Dash speed
    /// <summary>
    /// Both counters are seconds reduced by Time.deltaTime, and a dash starts only while both are
    /// at or below zero.
    /// </summary>
    private float dashCounter;          // Remaining dash time
    private float dashCoolCounter;      // Dash timer
    private float activeSpeed;          // Active speed

    [SerializeField] private TrailRenderer tr; // Trail render

    private void Start()
    {
        animator = GetComponent<Animator>();
        rigidbody = GetComponent<Rigidbody2D>();

        activeSpeed = speed;
    }

    void Update()
    {
        // Get movement input
        float moveX = Input.GetAxisRaw("Horizontal");
        float moveY = Input.GetAxisRaw("Vertical");

        // Dash

        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.Space))
        {
            // If not dashing or cooling down
            if (dashCoolCounter <= 0 && dashCounter <= 0)
            {
                // Trail enabled
                tr.emitting = true;

                // Invulnerable gameobject
                gameObject.layer = LayerMask.NameToLayer(invulnerableLayer);

                // Start dash speed
                dashSpeed = activeSpeed * 1.5f;          //Speed
                // The boost is relative to the current speed, e.g. an activeSpeed of 4 gives a
                // dash at 6.
                activeSpeed = dashSpeed;
                dashCounter = dashDuration;            // Dash duration

                // Play dash Sfx
                SoundManager.instance.RandomizeSfx(dashSfx);
            }
        }

        // Monitoring dash time
        if (dashCounter > 0)
        {
            dashCounter -= Time.deltaTime;

            // End dash
            if (dashCounter <= 0)
            {
                activeSpeed = speed;   // Velocity back to normal
                // The cooldown starts only when the dash ends, so dash starts are at least
                // dashDuration plus dashCooldown apart.
                dashCoolCounter = dashCooldown;

                // Normal gameobject
                gameObject.layer = LayerMask.NameToLayer(normalLayer);

                // Trail disabled
                tr.emitting = false;
            }
        }

        // Dash cooldown
        if (dashCoolCounter > 0)
        {
            dashCoolCounter -= Time.deltaTime;
        }

        // Status for animation and movement
        if (moveX != 0 || moveY != 0)
        {
            animator.SetFloat("Horizontal", moveX);
            animator.SetFloat("Vertical", moveY);
            animator.SetFloat("Speed", 1);

            // Normalizing keeps diagonals from being faster: raw input (1, 1) becomes about (0.71,
            // 0.71) before it is scaled by activeSpeed.
            Vector3 moveDirection = (Vector3.up * moveY + Vector3.right * moveX).normalized;
            velocity = moveDirection * activeSpeed;
        }
        else
        {
            animator.SetFloat("Speed", 0);
            velocity = Vector3.zero;
        }
        
        // Launch bomb
        if (Input.GetKeyDown(KeyCode.E) && bombs > 0)
        {
            DropBomb();
            bombs--;
        }
    }

    /// <summary>
    /// Moves by velocity times the fixed step, so the distance covered per second matches
    /// activeSpeed at any frame rate.
    /// </summary>
    private void FixedUpdate()
    {
        // Physic movement
        rigidbody.MovePosition(transform.position + velocity * Time.fixedDeltaTime);
    }

    private void DropBomb()
    {
        GameObject bomb = Instantiate(bombPrefab, dropPoint.position, Quaternion.identity);

        PlayerBomb bombScript = bomb.GetComponent<PlayerBomb>();

        if (bombScript != null){
            // These calls run right after Instantiate, before the bomb's Start schedules
            // detonation, so a multiplier of 0.5 turns a 2 s delay into 1 s for this bomb.
            bombScript.reduceDelay(bombDelayMultiplier);
            bombScript.increaseRadius(bombRadiusMultiplier);
        }
    }

    public void AddCoin()
    {
        coins++;

        // Play coin Sfx
        SoundManager.instance.PlaySingle(coinSfx);
        Debug.Log("Total coins: " + coins);
    }

    public void increaseSpeed(float buff)
    {
        // Scaling both values keeps a buff taken mid-dash after the dash ends: a base speed of 4
        // dashing at 6 with a buff of 1.25 moves at 7.5 now and returns to 5.
        activeSpeed *= buff;
        speed *= buff;

        // Play powerup Sfx
        SoundManager.instance.PlaySingle(powerupSfx);

        Debug.Log("Speed increased to: " + activeSpeed);
    }

    public void increaseDashDuration(float buff)
    {
        // Takes effect from the next dash, because dashCounter is loaded from dashDuration only
        // when a dash starts.
        dashDuration *= buff;

        // Play powerup Sfx
        SoundManager.instance.PlaySingle(powerupSfx);

        Debug.Log("Dash duration increased to: " + dashDuration);
    }

    public void reduceDashCooldown(float amount)
    {
        // Values below 1 shorten the cooldown, which applies the next time a dash ends.
        dashCooldown *= amount;

        // Play powerup Sfx
        SoundManager.instance.PlaySingle(powerupSfx);

        Debug.Log("Dash cooldown reduced to: " + dashCooldown);
    }
}
