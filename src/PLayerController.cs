/*
 * Drives a Unity 2D player body that is held at a fixed x while it moves vertically. It reacts to
 * EasyTouch touches with jumps in RUN state or flaps in flying states. Update dispatches on
 * moveState to small per-state methods, which change state through SetState; SetState records the
 * previous state and lets OnChangeState pick the animation, tilt and wing. The gravity field (+1
 * or -1) multiplies vertical velocities and checks, so everything keeps working after
 * ChangeGravity flips world gravity. Triggers and collisions set grounding, grant extra jumps,
 * launch springs or kill the player, and other components reach it through the static instance set
 * in Awake.
 */
using UnityEngine;

public class PLayerController : MonoBehaviour
{
    public enum DIRECTION
    {
        RIGHT = 1,
        LEFT = -1
    };

    public enum MOVE_STATE
    {
        RUN,
        JUMP_UP,
        JUMP_DOWN,
        FLY_UP,
        FLY_DOWN,
        FLY_RUN,
        VICROTY

    };

    public enum STATE
    {
        ALIVE,
        DEATH,
        VICTORY
    };

    private const float ROTATE_IMAGE = 360f;
    private const float JUMP_VALUE = 0.3f;

    /// <summary>
    /// Sign of "up": +1 normally and -1 after ChangeGravity. For example, Jump with gravity -1 sets
    /// velocity.y to -30.
    /// </summary>
    public int gravity = 1;
    /// <summary>
    /// Radius of the ground overlap circle that Update centres on the body's position.
    /// </summary>
    private float radius = 1f;
    public string catjumpSound;

    private float jumpTime;
    /// <summary>
    /// Assigned in Awake, so with several controllers the last one awakened is the one other code
    /// reaches.
    /// </summary>
    public static PLayerController instance;

    /// <summary>
    /// The "jump" trigger entered last; a mid-air jump deactivates its RecycleJump.
    /// </summary>
    private Transform jumpTarget;

    public Transform rotateRoot;
    public STATE state;
    public MOVE_STATE moveState;

    public MOVE_STATE oldMoveState;

    public float v;

    public Transform thisTransform;
    /// <summary>
    /// Set by the overlap check and by landing on a tile, and cleared by Jump and by springs.
    /// </summary>
    public bool isGrounded;

    public bool isPressed;

    /// <summary>
    /// Set by Jump; it lets a touch release while rising stop the body, which gives a shorter jump.
    /// </summary>
    public bool canRelease;

    public LayerMask ground_layers;
    private Animator animator;

    /// <summary>
    /// True while inside a "jump" trigger; it allows one jump in mid-air.
    /// </summary>
    public bool canJumpAgain;

    public GameObject wing;

    public DIRECTION direct;
    private GameObject cam;

    public Transform image;
    private Rigidbody2D rigid;

    private void Awake()
    {
        instance = this;
        // Cached for the victory zoom in Update, so a main camera must exist when Awake runs.
        this.cam = Camera.main.gameObject;
    }

    // Use this for initialization
    private void Start()
    {
        this.direct = DIRECTION.RIGHT;
        this.rigid = GetComponent<Rigidbody2D>();
        this.thisTransform = this.transform;
        this.state = STATE.ALIVE;
        this.moveState = MOVE_STATE.RUN;
        // The image must carry an Animator, because every animation call goes through this one.
        this.animator = this.image.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // Paired with the removals in OnDisable, so a disabled controller receives no touches.
        EasyTouch.On_TouchStart += HandleOn_TouchStart;
        EasyTouch.On_TouchUp += HandleOn_TouchUp;
    }

    private void HandleOn_TouchUp(Gesture gesture)
    {
        if (this.state == STATE.ALIVE)
        {
            switch (this.moveState)
            {
                case MOVE_STATE.RUN:
                    // When rising relative to gravity with canRelease set, a release zeroes the
                    // velocity, so a short tap gives a low jump. For example, gravity -1 and
                    // velocity.y -12 give 12 > 0, so the body stops.
                    if (this.rigid.velocity.y*this.gravity > 0 && this.canRelease)
                    {
                        this.rigid.velocity = Vector2.zero;
                    }
                    this.isPressed = false;
                    break;
                // Flying states, and states with no case here, do nothing on release.
                case MOVE_STATE.FLY_UP:
                case MOVE_STATE.FLY_DOWN:
                    break;
            }
        }
    }

    private void HandleOn_TouchStart(Gesture gesture)
    {
        if (this.state == STATE.ALIVE)
        {

            switch (this.moveState)
            {
                case MOVE_STATE.RUN:
                    this.isPressed = true;
                    // A grounded body jumps. In the air only a cloud trigger allows a jump, and
                    // that cloud is removed afterwards, so each cloud gives one jump.
                    if (this.isGrounded)
                    {
                        Jump();
                    }
                    else if (this.canJumpAgain)
                    {
                        Jump();
                        this.jumpTarget.GetComponent<RecycleJump>().Deactive();
                    }
                    break;
                case MOVE_STATE.FLY_UP:
                case MOVE_STATE.FLY_DOWN:
                case MOVE_STATE.FLY_RUN:
                    // Every touch in a flying state flaps, whether the body is grounded or not.
                    Fly();
                    break;
            }
        }
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= HandleOn_TouchStart;
        EasyTouch.On_TouchUp -= HandleOn_TouchUp;
    }

    // Update is called once per frame
    private void Update()
    {
        if (this.state == STATE.ALIVE)
        {
            switch (this.moveState)
            {
                case MOVE_STATE.RUN:
                    UpdateMoveState(Time.deltaTime);
                    break;
                case MOVE_STATE.JUMP_UP:
                    UpdateJumpUpState(Time.deltaTime);
                    break;
                case MOVE_STATE.JUMP_DOWN:
                    UpdateJumpDownState(Time.deltaTime);
                    break;
                case MOVE_STATE.FLY_UP:
                    UpdateFlyUpState(Time.deltaTime);
                    break;
                case MOVE_STATE.FLY_DOWN:
                case MOVE_STATE.FLY_RUN:
                    UpdateFlyDownState(Time.deltaTime);

                    break;
            }
            // Ground is checked only when not rising, so a jump that starts inside the circle
            // isn't marked grounded again at once. This runs after the state dispatch, so the
            // state methods see the previous frame's value.
            if (this.rigid.velocity.y*this.gravity <= 0)
            {
                this.isGrounded = Physics2D.OverlapCircle(this.thisTransform.position, this.radius, this.ground_layers);
            }
        }

        if (this.state != STATE.VICTORY)
        {
            // While alive or dead, the body is pinned at x 1.5 every frame; only VICTORY lets the
            // tween in ChangeToVictory move it.
            if (this.thisTransform.position.x != 1.5f)
            {
                this.thisTransform.position = new Vector3(1.5f, this.thisTransform.position.y,
                                                           this.thisTransform.position.z);
            }
        }
        else
        {
            // Each victory frame starts a new 3-second camera move toward the player at z -500.
            // The orthographic size shrinks by one unit per second until it is 3 or less.
            LeanTween.move(this.cam, new Vector3(transform.position.x, transform.position.y, -500), 3);
            if (this.cam.camera.orthographicSize > 3)
            {
                this.cam.camera.orthographicSize -= Time.deltaTime;
            }
        }
    }

    private void Jump()
    {
        this.canRelease = true;
        // Vector2.up has x 0, so this also clears horizontal speed. The speed is 30 upward
        // relative to gravity, and canJumpAgain is cleared so one cloud gives only one extra jump.
        this.rigid.velocity = Vector2.up*30*this.gravity ;
        this.canJumpAgain = false;
        this.isGrounded = false;
        this.jumpTime = JUMP_VALUE;
        SoundManager.PlaySFX(catjumpSound);
    }

    private void Fly()
    {
        // Each flap sets the speed rather than adding to it: 17 upward, whatever the current speed
        // is.
        this.rigid.velocity = Vector2.up*17*this.gravity;
        SoundManager.PlaySFX("flap");
    }

    public void OnChangeState()
    {
        // JUMP and FLY states share animations, and only FLY_RUN shows the wing. States with no
        // case keep the current animation.
        switch (this.moveState)
        {
            case MOVE_STATE.RUN:
                this.animator.Play("Run");
                this.wing.SetActive(false);
                break;
            case MOVE_STATE.JUMP_UP:
            case MOVE_STATE.FLY_UP:
                this.animator.Play("FlyUp");
                this.rotateRoot.localEulerAngles = Vector3.zero;
                this.wing.SetActive(false);
                break;
            case MOVE_STATE.JUMP_DOWN:
            case MOVE_STATE.FLY_DOWN:
                this.animator.Play("FlyDown");
                this.wing.SetActive(false);
                break;
            case MOVE_STATE.FLY_RUN:
                this.wing.SetActive(true);
                this.animator.Play("Run");
                break;
        }
    }

    public void SetState(MOVE_STATE newState)
    {
        // Calls with the same state return early, so the animation isn't restarted every frame.
        if (newState != this.moveState)
        {
            this.oldMoveState = this.moveState;
            this.moveState = newState;
            OnChangeState();
        }
    }

    private void UpdateMoveState(float deltaTime)
    {
        this.animator.SetBool("isGround", this.isGrounded);
        if (this.isGrounded)
        {
            this.rotateRoot.localEulerAngles = Vector3.zero;
        }
        else
        {
            // The tilt is twice the vertical speed in degrees, signed by gravity. Unity reads
            // euler angles back in 0 to 360, so a nose-down tilt appears above 180. For example,
            // velocity.y -30 gives -60, which reads as 300, lies between 180 and 335, and is
            // clamped to -25; rising at 10 gives 20, which is kept.
            this.rotateRoot.localEulerAngles = Vector3.forward*this.rigid.velocity.y*2*this.gravity;
            var angle = this.rotateRoot.localEulerAngles;

            if (angle.z < 335 && angle.z > 180)
            {
                this.rotateRoot.localEulerAngles = Vector3.forward*- 25;
            }
        }
    }

    private void UpdateJumpUpState(float deltaTime)
    {
        if (this.rigid.velocity.y < 0 )
        {
            SetState(MOVE_STATE.JUMP_DOWN);
        }
    }

    private void UpdateJumpDownState(float deltaTime)
    {
        if (this.rigid.velocity.y > 0 )
        {
            SetState(MOVE_STATE.JUMP_DOWN);
        }
    }

    private void UpdateFlyUpState(float deltaTime)
    {
        // Moving toward gravity switches to the falling animation.
        if (this.rigid.velocity.y*this.gravity < 0)
        {
            SetState(MOVE_STATE.FLY_DOWN);
        }
    }
    private void UpdateFlyDownState(float deltaTime)
    {
        // Rising again returns to FLY_UP; otherwise, landing gives FLY_RUN, the running state with
        // the wing shown.
        if (this.rigid.velocity.y*this.gravity > 0)
        {
            SetState(MOVE_STATE.FLY_UP);
        }
        else if (this.isGrounded)
        {
            SetState(MOVE_STATE.FLY_RUN);
        }
    }

    private void FixedUpdate()
    {
        if (this.state == STATE.ALIVE)
        {
            Vector2 line = new Vector2(this.thisTransform.position.x, this.thisTransform.position.y);

            var hit = Physics2D.Linecast(line, line + Vector2.right*0.51f, this.ground_layers);
            if (hit.transform != null)
            {
                if (hit.transform.tag == "tile")
                {
                    this.DeathActive();
                }
            }
        }
    }

    private void DeathActive()
    {
        // Leaving ALIVE stops Update, the touch handlers and FixedUpdate from acting. Kinematic
        // means gravity and collisions no longer move the body.
        this.state = STATE.DEATH;
        this.rigid.isKinematic = true;
        GameManager.instance.OnGameOverUI();
        MovingLayer.instance.v = 0;
        this.animator.Play("Die2");
        SoundManager.StopMusicImmediately();
        SoundManager.PlaySFX("Cat_head");
    }

    private void DeathActive1(int direct)
    {
        this.state = STATE.DEATH;
        this.rigid.isKinematic = true;
        GameManager.instance.OnGameOverUI();
        MovingLayer.instance.v = 0;
        this.animator.Play("Die1");
        // Moves rotateRoot by 2 units times direct over 0.3 s (JUMP_VALUE); this parameter hides
        // the direct field.
        LeanTween.moveY(this.rotateRoot.gameObject, this.rotateRoot.position.y + 2*direct, JUMP_VALUE).
                  setEase(LeanTweenType.easeOutExpo);
        SoundManager.StopMusicImmediately();
        SoundManager.PlaySFX("Cat_cactus");
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        string tag = coll.gameObject.tag;
        if (tag == "jump")
        {
            // Adds a one-time force of 1200 toward the current up, on top of the existing
            // velocity.
            this.rigid.AddForce(Vector2.up*1200*this.gravity);
        }
        else if (tag == "obstacle")
        {
            // Rounded, so an angle that reads back just below 180 still counts as upside down. Such
            // obstacles knock the body down (-1); the others knock it up 2 units.
            if (Mathf.RoundToInt(coll.transform.eulerAngles.z) == 180 || Mathf.RoundToInt(coll.transform.eulerAngles.z) == - 180)
            {
                DeathActive1(-1);
            }
            else
            {
                DeathActive1(1);
            }
        }
        else if (tag == "tile")
        {
            // Landing on a tile marks the body grounded at once, before the next overlap check.
            this.isGrounded = true;
        }
    }

    public void ChangeToFlappy()
    {
        SetState(MOVE_STATE.FLY_UP);
    }

    public void ChangeGravity()
    {
        // Flips the gravity sign, mirrors the body vertically (forcing x and z scale to 1) and
        // negates the global Physics2D.gravity, which affects every body in the scene. The
        // velocity is cleared so old speed isn't carried into the new direction.
        this.gravity = -this.gravity;
        this.thisTransform.localScale = new Vector3(1, -this.thisTransform.localScale.y, 1);
        Physics2D.gravity = -Physics2D.gravity;
        this.rigid.velocity = Vector2.zero;
    }
    public void ChangeToRunning()
    {
        SetState(MOVE_STATE.RUN);
    }

    public void ChangeToVictory(Vector3 position)
    {
        GameManager.instance.firework.SetActive(true);
        this.animator.Play("Victory");
        this.rotateRoot.rotation = Quaternion.identity;
        // Only upward speed is dropped; a falling body keeps falling.
        if (this.rigid.velocity.y > 0)
        {
            this.rigid.velocity = Vector3.zero;
        }
        // VICTORY stops Update from pinning x, so the moveX tween can slide the body to position.x
        // in 0.3 s.
        this.state = STATE.VICTORY;
        LeanTween.moveX(gameObject, position.x, JUMP_VALUE);
        MovingLayer.instance.v = 0;
        // Invoked by name, so renaming Victory stops this call from reaching it.
        Invoke("Victory", 2f);
    }

    private void Victory()
    {
        GameManager.instance.OnVictoryUI();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "jump")
        {
            // Grants one mid-air jump and remembers the cloud so it can be removed.
            this.canJumpAgain = true;
            this.jumpTarget = other.transform;
        }
        else if (other.tag == "ground_jump")
        {
            // Spring launch at 40 upward, stronger than a jump's 30; Springs.Active untags the
            // spring so it fires once.
            this.rigid.velocity = Vector2.up * 40 * this.gravity;
            this.isGrounded = false;
            this.canJumpAgain = false;
            this.jumpTime = 0;
            other.GetComponent<Springs>().Active();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "jump")
        {
            this.canJumpAgain = false;
            // Untagging uses up the cloud even when no jump was taken, so entering it again grants
            // nothing.
            other.tag = "Untagged";
        }
    }
}
