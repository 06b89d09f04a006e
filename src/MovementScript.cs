/*
 * Drives a touch-controlled character each frame: it reads a direction from one TouchScreenVal and
 * a drag from another, raycasts in the facing or backing direction to detect nearby obstacles,
 * maps zones of the direction vector onto the Animator floats "Direction" and "Speed", and yaws
 * the body from the drag. Awake caches the Animator and sets it idle, and Start resets state and
 * finds the shared HeroCamera and audioEffects instances. OnGUI draws both controls, and the
 * movement control is hidden while the static hideNavigator flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MovementScript : MonoBehaviour
{
    /// <summary>
    /// Supplies touchDir each frame and is drawn by OnGUI unless hideNavigator is set.
    /// </summary>
    public TouchScreenVal touchMove;
    /// <summary>
    /// Supplies the drag used for turning, and is always drawn.
    /// </summary>
    public TouchScreenVal touchDragRotate;
    [HideInInspector]
    public Vector2 touchDir; // looks local DO NO declare this as ANYTHING Dont give it initial vector value
    [HideInInspector]
    public Vector2 touchRotate; // looks local DO NO declare this as ANYTHING Dont give it initial vector value	
    private float moveMobile;
    private float moveRightMobile;
    private float move;
    private float moveRight;
    private bool moveForward;
    public LayerMask layerMasking;
    private audioEffects audio;
    private bool walk;
    
    public AudioClip whatThe;

    public GUISkin guiSkin;
    private bool idleAnimation;
    private Animator anim;
    private float speedLerp;
    private float stopLerp;
    private float stopLerp2;
    private float speedLerp2;
    private bool oneTime;
    private bool oneTime2;
    private float RotateValue;
    private HeroCamera hero;
    /// <summary>
    /// Static, so it is shared by every instance; Start clears it.
    /// </summary>
    public static bool hideNavigator;
    [HideInInspector]
    private int enemies;
    private float sensitivity;

    // Use this for initialization
    void Start()
    {
        hideNavigator = false;
        speedLerp = 0f;
        speedLerp2 = 1f;
        stopLerp2 = -0.2f;
        stopLerp = 0f;
        // oneTime and oneTime2 alternate: forward input resets speedLerp2 once after backward
        // input, and backward input re-arms that reset once.
        oneTime = true;
        oneTime2 = true;
        idleAnimation = true;
        move = 4;
        moveRight = 25;
        moveMobile = 7;
        moveRightMobile = 0.2f;
        moveForward = true;
        walk = true;
        audio = FindObjectOfType(typeof(audioEffects)) as audioEffects;
        // Used in the forward zones, so a HeroCamera must exist in the scene.
        hero = FindObjectOfType(typeof(HeroCamera)) as HeroCamera;
    }

    void Awake()
    {
        //Animations
        anim = GetComponent<Animator>();
        // -1 on both floats is the idle value that Update also writes when there is no input.
        anim.SetFloat("Direction", -1f);
        anim.SetFloat("Speed", -1f);
    }

    // Update is called once per frame
    void Update()
    {

        if (idleAnimation)
        {
        }

        //Movement

        //Finding out what is the information on Touching Movement
        touchDir = touchMove.OnTouchDirection(false);

        //Finding out what is the infromation on Touch Rotation
        touchRotate = touchDragRotate.OnDragDirection(true);

        //idleAnimation is used to handle that if on of the movements are working then we don't need to execute Idleanimation
        if (idleAnimation)
        {
        }

        //beginning cast ray to define which side we are looking at and from that side face cast ray 
        if (moveForward)

        {
            // The ray starts 0.7 units up and looks 2.5 units ahead; a hit from any collider on
            // the default raycast layers zeroes both speeds and forces the idle Speed.
            if (Physics.Raycast(gameObject.transform.position + new Vector3(0, .7f, 0), transform.forward, 2.5f))
            {
                move = 0;
                moveMobile = 0;
                anim.SetFloat("Speed", -1f);
            }
            else
            {
                moveMobile = 7;
                move = 5;
            }
        }
        else
        {
            // This branch is used after backward input. Its ray is lower at 0.3 units and longer
            // at 3 units, pointing behind.
            if (Physics.Raycast(gameObject.transform.position + new Vector3(0, .3f , 0), -transform.forward, 3f))
            {
                move = 0;
                moveMobile = 0;
                anim.SetFloat("Speed", -1f);
            }
            else
            {
                moveMobile = 7;
                move = 5;
            }
        }


        //walking easing in gradually

        if (touchDir.y > .7f && touchDir.x > -.65f && touchDir.x < .65f)

        {
            hero.ThirdPerson();
            anim.SetFloat("Direction", -1f);
            if (oneTime)
            {
                speedLerp2 = 1f;
                oneTime2 = true;
                oneTime = false;
            }

            // The ramp rises 0.4 per second, so from 0 it reaches the 0.7 cap in about 1.75
            // seconds.
            if (speedLerp < 0.7f)
            {
                speedLerp = speedLerp + Time.smoothDeltaTime * 0.4f;
            }
            else
            {
                speedLerp = 0.7f;
            }

            anim.SetFloat("Speed", speedLerp);

            idleAnimation = false;
            moveForward = true;
        }



        // A light forward push with y from 0 to 0.5 gives a fixed slow Speed of 0.1. Values of y
        // between 0.5 and 0.7 match neither forward zone.
        if (touchDir.y > 0f && touchDir.y < .5f && touchDir.x > -.65f && touchDir.x < .65f)
        {
            hero.ThirdPerson();
            stopLerp2 = -.2f;
            stopLerp = 0f;
            anim.SetFloat("Direction", -1f);
            anim.SetFloat("Speed", 0.1f);

        }





        if (touchDir.y < 0 && touchDir.x > -.65f && touchDir.x < .65f)
        {
            idleAnimation = false;
            moveForward = false;
            anim.SetFloat("Direction", 0.1f);
            anim.SetFloat("Speed", 0f);
            if (oneTime2)
            {
                oneTime = true;
                oneTime2 = false;
            }
            // Decreases by 0.6 per second for as long as backward input lasts, with no lower
            // bound.
            speedLerp2 = speedLerp2 - Time.smoothDeltaTime * .6f;
        }


        // The side zones overlap the forward and backward zones, and the last block run wins. For
        // example, (0.3, 0.3) matches the light-forward zone, then this one, which leaves
        // Direction 1 and Speed 1.
        if (touchDir.x > 0 && touchDir.y > -.45f && touchDir.y < .45f)
        {
            idleAnimation = false;
            anim.SetFloat("Direction", 1f);
            anim.SetFloat("Speed", 1f);
        }


        if (touchDir.x < 0 && touchDir.y > -.45f && touchDir.y < .45f)
        {
            anim.SetFloat("Direction", 1f);
            if (speedLerp < 0.7f)
            {
                // Shares speedLerp with the forward ramp but climbs four times slower.
                speedLerp = speedLerp + Time.smoothDeltaTime * 0.1f;
            }
            else
            {
                speedLerp = 0.7f;
            }

            anim.SetFloat("Speed", 0.5f);


        }



        //Rotating speed for Pc 

        if (touchRotate.x > 0)
        {

            if (ChangetoMilitary.drawWeaponFire == true)
            {
                // Turning is six times less sensitive while the weapon is drawn (0.05 against
                // 0.3).
                sensitivity = 0.05f;
            }
            else
            {
                sensitivity = 0.3f;
            }
            // The target is deltaTime * 25 * (touchDir.x + drag * sensitivity). With a deltaTime
            // of 0.02, no stick and a drag of 10 unarmed, that is 1.5 degrees, and RotateValue
            // moves 4% of the way toward it each frame.
            RotateValue = Mathf.Lerp(RotateValue, Time.deltaTime * 25f * (touchDir.x + touchRotate.x * sensitivity), 2f * Time.deltaTime);

            gameObject.transform.Rotate(0f, RotateValue, 0f);
        }


        if (touchRotate.x < 0)
        {
            if (ChangetoMilitary.drawWeaponFire == true)
            {
                sensitivity = 0.05f;
            }
            else
            {
                sensitivity = 0.3f;
            }
            // A left drag applies the target angle directly, with no smoothing through
            // RotateValue.
            gameObject.transform.Rotate(0f, Time.deltaTime * 25f * (touchDir.x + touchRotate.x * sensitivity), 0f);
        }



        //if no directional buttons are pressed then idle animation play. 
        if (touchDir.y == 0 && touchDir.x == 0)
        {

            // These drift only while there is no input, and zeroing speedLerp makes the next
            // forward press ramp from rest.
            stopLerp = stopLerp - Time.smoothDeltaTime * .2f;
            stopLerp2 = stopLerp2 + Time.smoothDeltaTime * .2f;
            speedLerp = 0f;
            anim.SetFloat("Speed", -1f);
            anim.SetFloat("Direction", -1f);


            idleAnimation = false;




        }

    }



    //Show buttons
    void OnGUI()
    {

        if (!hideNavigator)
        {
            touchMove.DrawMove();
        }
        	touchDragRotate.Draw();

    }




}
