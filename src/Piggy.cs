/*
 * Pig physics: the pig waits with no gravity and its collider off until Activate enables them,
 * after which each new touch that is not over the UI lifts it. Its gravity follows the coin count
 * passed to GainWeight, a hit on an Obstacle reports game over once, and Reset returns it, paused
 * and waving, to its start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Piggy : MonoBehaviour {
    
    public float liftForce;
    public float gravity;
    private float defaultLiftForce;
    private float defaultGravity;

    Animator anim;
    float angle;
    Rigidbody2D piggyRigibody;//piggy's RigibodyComponent
    CircleCollider2D piggyCollider;
    PiggyWave piggyWave;
    Vector3 piggyDefaultPos;//piggy's start position
    bool beenHit;
    public int flySpeed = 1;
    
    public GameObject coinParticle;

    [Range(0, 0.1f)]
    public float sizeChangeValue = 0.05f;
    [Space(10)]
	public float middleweight = 5f;
	public float heavyweight = 10f;
 
    public void ResetForce()
    {
        liftForce = defaultLiftForce;
        gravity = defaultGravity;
    }

    // Use this for initialization
    void Start () {
        // Gravity stays off until Activate, so the pig does not fall while waiting.
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;
        //Get and save Components
        anim = this.GetComponent<Animator>();
        piggyCollider = GetComponent<CircleCollider2D>();
        piggyRigibody = GetComponent<Rigidbody2D>();
        piggyWave = GetComponent<PiggyWave>();
        piggyDefaultPos = transform.position;

        // The inspector values are kept so that ResetForce can undo GainWeight.
        defaultLiftForce = liftForce;
        defaultGravity = gravity;
    }
    void Update ()
    {
        //if player taps to make pig fly (in mobile)
        if (GameManager.ins().GameState == GameManager.GAMESTATES.GAMESTATE_PLAYING && Input.touchCount > 0)
        {
            // Only the Began phase of the first touch counts, and touches over a UI element are
            // skipped so that button taps don't lift the pig.
            if (Input.GetTouch(0).phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                GetTouch();
            }
        }
    }

	/// <summary>
	/// A falling pig starts from 0 and the result is capped at 1.25 times liftForce. With liftForce
	/// 5, a fall at -3 becomes 5, and a rise at 2 would reach 7 but is capped at 6.25.
	/// </summary>
	public void GetTouch()
    {
        SoundManager.ins.pigFlyEfxSource.Play();
        float yValue = piggyRigibody.velocity.y;

        //if pig is falling
        if (yValue < 0)
        {
            yValue = 0;
        }
        yValue += liftForce;
        if (yValue > liftForce * 1.25f)
        {
            yValue = liftForce * 1.25f;
        }
        piggyRigibody.velocity = new Vector2(piggyRigibody.velocity.x, yValue);
    }

    public void Move()
    {
        piggyRigibody.velocity = new Vector2(flySpeed, piggyRigibody.velocity.y);
    }

    //when touch, change from default/pause state to "fly mode"
    public void Activate()
    {
        piggyWave.DoWave = false;
        piggyCollider.enabled = true;
        piggyRigibody.gravityScale = gravity;
        GetTouch();
    }

    //When game is still pig remain still, no gravity and influence
    public void Pause()
    {
        piggyCollider.enabled = false;
        piggyRigibody.gravityScale = 0;
        piggyRigibody.velocity = new Vector2(0, 0);
    }

    //when Reset, pig back to starting position
    public void Reset()
    {
        coinParticle.SetActive(false);
        anim.SetBool("Revival", true);
        beenHit = false;//init
        transform.position = piggyDefaultPos;
        piggyRigibody.angularVelocity = 0;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        piggyRigibody.velocity = new Vector2(0, 0);//init 
        // Pause runs after the move, so the pig rests at its start with the collider off and zero
        // gravity and velocity.
        Pause();
        angle = 0;
        piggyWave.DoWave = true;
    }

    /// <summary>
    /// Only exact counts change the weight. Below middleweight the defaults return, and counts
    /// equal to middleweight or heavyweight set gravity to 1.6 or 1.9. Any other count keeps the
    /// current gravity, so with the defaults 5 and 10, a count of 7 stays at 1.6.
    /// </summary>
    public void GainWeight(int value)
    {
        if (value < middleweight)
        {
            anim.SetFloat("Weight", 0f);
            ResetForce();
        }
        else if (value == middleweight)
        {
            anim.SetFloat("Weight", 0.5f);
            gravity = 1.6f;
            piggyRigibody.gravityScale = gravity;
        }
        else if (value == heavyweight)
        {
            anim.SetFloat("Weight", 1f);
            gravity = 1.9f;
            piggyRigibody.gravityScale = gravity;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // beenHit stops repeated contacts from calling GameOver more than once; Reset clears it.
        if (col.gameObject.tag == "Obstacle" && !beenHit)
        {
            SoundManager.ins.pigHitEfxSource.Play();
            GameManager.ins().GameOver() ;
            beenHit = true;
        }
    }

    public void Dead()
    {
        anim.SetBool("Revival", false);
        coinParticle.transform.position = transform.position + new Vector3(0, 1f, 0);
        coinParticle.SetActive(true);
        SoundManager.ins.pigDieEfxSource.Play();
        anim.SetTrigger("Dead");
    }

}
