/*
 * Drives the player bear with a CharacterController: each Update reads the on-screen joystick for
 * forward or backward speed and turning, applies jump and gravity, and picks a walk, run or idle
 * clip, deferring to CheckRaycasting for water below and things ahead. It also scans for
 * enemy-layer colliders near the bear and, depending on the saved CurrentLevel, stops their
 * waypoint movement and turns them to attack; with none near, the tagged groups go back to eating
 * or running. An obstacle within 25 units shows a hint and freezes time until the cross is tapped
 * through the HUD camera. Start must run first, as it caches the joystick, jump button, layer
 * masks and tagged lists.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class Bear : MonoBehaviour {
    public GameObject moveJoystickObject;
    private JoyStick moveJoystick;
    public GameObject BearObject;
    /// <summary>
    /// Recomputed every frame as speed times the larger joystick axis magnitude, so it is never
    /// negative.
    /// </summary>
    private float finalSpeed;
    /// <summary>
    /// Upward velocity written into moveDirection.y by either jump input.
    /// </summary>
    public float jumpSpeed;
    /// <summary>
    /// Holds a bitmask built in Start, not a layer index, because OverlapSphere takes a mask.
    /// </summary>
    private int enemyLayer;
    private int obstaclelayer;
    private bool canJump = true;
    /// <summary>
    /// These four arrays are filled once in Start by tag, so objects created later are not in them.
    /// </summary>
    GameObject[] List_of_Animals;
    GameObject[] List_of_goats;
    GameObject[] List_of_hipo;
    GameObject[] List_of_wolf;
    private CharacterController character;
    private Vector3 velocity;
    /// <summary>
    /// Only the y component is used here, as the vertical velocity that jumps set and gravity
    /// reduces.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    public GameObject[] enemies;
    private int hitCount;
    private DialogButton jumpButton;
    public bool run;
    public float speed = 5f;
    public GameObject circleclose, crossbutton;
    bool notify = false;
    public Camera hudcamera;
    /// <summary>
    /// Set true when the cross is tapped; nothing here sets it back to false, so after the first
    /// tap the obstacle hint no longer appears.
    /// </summary>
    private bool show;
    float distance;
    /// <summary>
    /// Used by CheckRaycasting; the ray test in Update declares its own local of the same name.
    /// </summary>
    private RaycastHit hit;

    void Start()
    {
        circleclose.SetActive(false);
        crossbutton.SetActive(false);

        // moveJoystickObject must carry a JoyStick component, or every joystick read in Update
        // fails.
        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
        character = GetComponent<CharacterController>();
        // Needs a scene object named JumpButton with a DialogButton; the subscription below makes
        // JumpButton_OnClick run on touch down.
        jumpButton = GameObject.Find("JumpButton").GetComponent<DialogButton>();
        
        jumpButton.TouchDown_Click_Event += JumpButton_OnClick;
        // Shifting turns the layer index into a single-bit mask, for example layer 9 gives 512.
        enemyLayer = 1 << LayerMask.NameToLayer("EnemyLayer");
        obstaclelayer = 1 << LayerMask.NameToLayer("obstacleslayer");
        

        List_of_hipo = GameObject.FindGameObjectsWithTag("hipoenemy");
        List_of_wolf = GameObject.FindGameObjectsWithTag("wolfenemy");
        List_of_Animals = GameObject.FindGameObjectsWithTag("Enemy");
        List_of_goats = GameObject.FindGameObjectsWithTag("Enemy1");

    }

    /// <summary>
    /// The jump happens through the gravity step in Update, which moves by moveDirection; nothing
    /// here checks isGrounded, so a tap in the air sets the upward speed again.
    /// </summary>
    public void JumpButton_OnClick(GameObject sender)
    {
        moveDirection.y = jumpSpeed;
		BearObject.animation.CrossFade("2LegsBiteAttack");
    }

    
    void Update()
    {
        if (!Constants.isGameOver && !Constants.IsLevelCompleted )
        {
            // A released tap is cast through hudcamera, and only a collider tagged crossbutton
            // clears the hint and restores normal time.
            if (Input.GetMouseButtonUp(0))
            {
                RaycastHit hit;
                Ray r = hudcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(r, out hit))
                {
                    Debug.Log("collider tag is " + hit.collider.tag);
                    if (hit.collider.tag == "crossbutton")
                    {
                        show = true;
                        Debug.Log("incrossbuttob");
                        Time.timeScale = 1f;
                        circleclose.SetActive(false);
                        crossbutton.SetActive(false);
                    }
                }
            }
            // Both spheres are centred on BearObject: enemies react within 15 units, obstacles
            // trigger the hint within 25.
            Collider[] hitColliders = Physics.OverlapSphere(BearObject.transform.position, 15f, enemyLayer);
            Collider[] obstacleColliders = Physics.OverlapSphere(BearObject.transform.position, 25f, obstaclelayer);
            if (hitColliders.Length > 0)
            {
                for (int i = 0; i < hitColliders.Length; i++)
                {
                    distance = Vector3.Distance(hitColliders[i].gameObject.transform.position, BearObject.transform.position);

                    // Below level 4 an enemy must also be closer than 8 units; from level 4
                    // anything inside the 15-unit sphere counts.
                    if (PlayerPrefs.GetInt("CurrentLevel") < 4)
                    {
                        // Every collider on the enemy layer is expected to have
                        // GoatCollisionScript; iscollided keeps enemies already hit out of this.
                        if (!hitColliders[i].GetComponent<GoatCollisionScript>().iscollided && distance < 8)
                        {
                            // Both the name and the tag must match; other enemies in range are
                            // left as they were.
                            if ((hitColliders[i].gameObject.name).Equals("HIPPOPOTAMUS") && hitColliders[i].gameObject.tag == "hipoenemy")
                            {
                                hitColliders[i].GetComponent<Way_Points>().enabled = false;
                                hitColliders[i].gameObject.transform.LookAt(BearObject.transform);
                                hitColliders[i].gameObject.animation.Play("bite");
                            }

                            if ((hitColliders[i].gameObject.name).Equals("WolfLP") && hitColliders[i].gameObject.tag == "wolfenemy")
                            {
                                hitColliders[i].GetComponent<Way_Points>().enabled = false;
                                hitColliders[i].gameObject.transform.LookAt(BearObject.transform);
                                hitColliders[i].gameObject.animation.Play("Attack");
                            }
                        }

                       
                    }
                    else if (PlayerPrefs.GetInt("CurrentLevel") >= 4 && PlayerPrefs.GetInt("CurrentLevel") < 6)
                    {
                        if (!hitColliders[i].GetComponent<GoatCollisionScript>().iscollided)
                        {
                            // Waypoint movement is switched on first, so only the hippo and wolf
                            // below are stopped again, and other enemies in range keep moving.
                            hitColliders[i].GetComponent<Way_Points>().enabled = true;
                            if ((hitColliders[i].gameObject.name).Equals("HIPPOPOTAMUS") && hitColliders[i].gameObject.tag == "hipoenemy")
                            {
                                hitColliders[i].GetComponent<Way_Points>().enabled = false;
                                hitColliders[i].gameObject.transform.LookAt(BearObject.transform);
                                hitColliders[i].gameObject.animation.Play("bite");
                            }

                            if ((hitColliders[i].gameObject.name).Equals("WolfLP") && hitColliders[i].gameObject.tag == "wolfenemy")
                            {
                                hitColliders[i].GetComponent<Way_Points>().enabled = false;
                                hitColliders[i].gameObject.transform.LookAt(BearObject.transform);
                                hitColliders[i].gameObject.animation.Play("Attack");
                            }
                        }
                    }
                    else if (PlayerPrefs.GetInt("CurrentLevel") >= 6)
                    {
                        // Looks up the Player's fourth child (index 3) for every collider; that
                        // child must exist and carry HipoCollision.
                        Debug.Log("Childname" + GameObject.Find("Player").transform.GetChild(3).name);
                        // Enemies resume their waypoints only once that child's startrunning is
                        // set; the attack checks below run regardless.
                        if (GameObject.Find("Player").transform.GetChild(3).GetComponent<HipoCollision>().startrunning && !hitColliders[i].GetComponent<GoatCollisionScript>().iscollided)
                        {
                            hitColliders[i].GetComponent<Way_Points>().enabled = true;
                        }
                            if ((hitColliders[i].gameObject.name).Equals("HIPPOPOTAMUS") && hitColliders[i].gameObject.tag == "hipoenemy" && !hitColliders[i].GetComponent<GoatCollisionScript>().iscollided)
                            {
                                Debug.Log("Hipo found");
                                hitColliders[i].GetComponent<Way_Points>().enabled = false;
                                hitColliders[i].gameObject.transform.LookAt(BearObject.transform);
                                hitColliders[i].gameObject.animation.Play("bite");
                            }

                            if ((hitColliders[i].gameObject.name).Equals("WolfLP") && hitColliders[i].gameObject.tag == "wolfenemy" && !hitColliders[i].GetComponent<GoatCollisionScript>().iscollided)
                            {
                                hitColliders[i].GetComponent<Way_Points>().enabled = false;
                                hitColliders[i].gameObject.transform.LookAt(BearObject.transform);
                                hitColliders[i].gameObject.animation.Play("Attack");
                            }
                        
                    }

                }
            }
            else
            {
                // Runs only when no enemy collider is within 15 units: the Enemy and Enemy1 groups
                // stop and eat, while hippos and wolves run their waypoints.
                for (int i = 0; i < List_of_Animals.Length; i++)
                {

                    // Objects without Way_Points are skipped entirely, including their animation.
                    if (List_of_Animals[i].gameObject.GetComponent<Way_Points>() != null)
                    {
                        List_of_Animals[i].gameObject.GetComponent<Way_Points>().enabled = false;
                        if (!List_of_Animals[i].GetComponent<GoatCollisionScript>().iscollided)
                        {
                            List_of_Animals[i].animation.CrossFade("Eating");
                        }

                    }

                }

                for (int i = 0; i < List_of_goats.Length; i++)
                {

                    if (List_of_goats[i].gameObject.GetComponent<Way_Points>() != null)
                    {
                        List_of_goats[i].gameObject.GetComponent<Way_Points>().enabled = false;
                        if (!List_of_goats[i].GetComponent<GoatCollisionScript>().iscollided)
                        {
                            List_of_goats[i].animation.CrossFade("idleEat");
                        }

                    }

                }

                for (int i = 0; i < List_of_hipo.Length; i++)
                {

                    if (List_of_hipo[i].gameObject.GetComponent<Way_Points>() != null)
                    {
                        if (!List_of_hipo[i].GetComponent<GoatCollisionScript>().iscollided)
                        {
                            List_of_hipo[i].animation.CrossFade("run");
                            List_of_hipo[i].gameObject.GetComponent<Way_Points>().enabled = true;
                        }


                    }

                }

                for (int i = 0; i < List_of_wolf.Length; i++)
                {

                    if (List_of_wolf[i].gameObject.GetComponent<Way_Points>() != null)
                    {
                        if (!List_of_wolf[i].GetComponent<GoatCollisionScript>().iscollided)
                        {
                            List_of_wolf[i].animation.CrossFade("Run");
                            List_of_wolf[i].gameObject.GetComponent<Way_Points>().enabled = true;
                        }

                    }

                }
            }
            if (obstacleColliders.Length > 0 && show==false)
            {
                crossbutton.SetActive(true);
                circleclose.SetActive(true);
                // Set to zero each frame while the hint is up. The ramp below leaves a full stop
                // alone, so the game stands still until the cross is tapped.
                Time.timeScale = 0;
            }

            // Absolute values make direction irrelevant to speed; for example (-0.3, 0.8) with the
            // default speed of 5 gives finalSpeed 4.
            Vector2 joyPosition = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
            this.finalSpeed = speed * ((joyPosition.x > joyPosition.y) ? joyPosition.x : joyPosition.y);
            // Restores time after a slowdown at 0.03 per frame, but not after the hint's full stop.
            // From 0.6 it takes 14 frames, and the 1.02 result is clamped to 1.
            if (Time.timeScale > 0f && Time.timeScale < 1.0f)
            {
                Time.timeScale += 0.03f;
                if (Time.timeScale > 1.0f)
                {
                    Time.timeScale = 1.0f;
                }
            }
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // Because finalSpeed is never negative, the sign of the joystick's y picks forward or
            // backward; SimpleMove adds its own gravity and ignores any vertical part.
            if (moveJoystick.GetPosition().y < 0)
                character.SimpleMove(forward * (-finalSpeed));
            else
                character.SimpleMove(forward * finalSpeed);
            // The raw x value is used as degrees per frame, not scaled by deltaTime, so turning
            // speed depends on frame rate.
            transform.Rotate(0, moveJoystick.GetPosition().x, 0);
           
                    // Keyboard or gamepad Jump does the same as the on-screen button.
                    if (Input.GetButtonDown("Jump"))
                {
                    moveDirection.y = jumpSpeed;
                }
                  
            // Gravity of 13 units per second squared; for example with jumpSpeed 8 the rise lasts
            // about 0.62 seconds before moveDirection.y turns negative.
            moveDirection.y -= 13 * Time.deltaTime;
            character.Move(moveDirection * Time.deltaTime);
            // Standing on the ground gathers no fall speed.
            if (character.isGrounded)
            {
                moveDirection.y = 0;
            }

          
            // Walk covers joystick y magnitudes above 0 and below 0.5; the clip plays at -1.5 when
            // pulling back.
            if (Mathf.Abs(moveJoystick.GetPosition().y) > 0.0f)
            {

                if (Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f)
                {
                    BearObject.animation["walk"].speed = (moveJoystick.GetPosition().y < 0) ? -1.5f : 1.5f;
                    // Skipped while moveDirection.y is positive, so a rising jump keeps its attack
                    // clip.
                    if (moveDirection.y <= 0)
                    {
                        // Walk plays only when CheckRaycasting did not choose a clip itself.
                        if(!CheckRaycasting())
                            BearObject.animation.CrossFade("walk");
                    }
                }
            }
            if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.5f)
            {
                // Clip speed follows the stick, for example y of -0.8 gives -1.2, so running
                // backward plays in reverse.
                BearObject.animation["run"].speed = 1.5f * moveJoystick.GetPosition().y;
                if (moveDirection.y <= 0)
                {
                    if (!CheckRaycasting())
                        BearObject.animation.CrossFade("run");
                }
            }
            else if (moveJoystick.GetPosition().y == 0f && moveDirection.y <= 0)
            {
                // Idle needs the stick exactly centred on y and the bear not rising.
                BearObject.animation.CrossFade("idle4Legs");
             }
            
        }
       
	}

    /// <summary>
    /// Casts from 0.45 above the origin. Water below within 2.5 plays run; other ground below
    /// leaves the clip to the caller. With nothing below, something ahead within 2.5 plays
    /// jumpAttack and slows time to 0.6. Returns true when it chose a clip.
    /// </summary>
    public bool CheckRaycasting()
    {
        // The ray starts 0.45 above the origin, so the 2.5 downward reach ends about 2.05 below
        // it.
        Vector3 headRay = new Vector3(transform.position.x, transform.position.y+0.45f, transform.position.z);
        // Uses the bear's local down, so a tilted bear casts along its own axis.
        if (Physics.Raycast(headRay, transform.TransformDirection(Vector3.down), out hit, 2.5f))
        {
            if (hit.transform.tag == "water")
            {
                BearObject.animation.CrossFade("run");
                return true;
            }
            
            return false;
        }
        else if (Physics.Raycast(headRay, transform.TransformDirection(Vector3.forward), out hit, 2.5f))
        {
            // Reached only when nothing lies below within 2.5; the 0.6 time scale is ramped back
            // to 1 by Update.
            BearObject.animation.CrossFade("jumpAttack");
            Debug.Log("Hit Tag "+hit.transform.tag);
            Time.timeScale = 0.6f;
            return true;
        }
        return false;
    }

	/// <summary>
	/// Has an empty body, so calling it has no effect.
	/// </summary>
	public void mover() {

	}


  
}
