/*
 * Drives the player from cross-platform input and ends the run on a crash. Pressing Jump releases
 * the kinematic rigidbody, and releasing it hides the jump canvas and pushes the body upward,
 * adding a backward push chosen by the current tilt. Holding a rotate button spins the body and
 * records the flip direction on the shared GDK_GameController, which CollisionDetect reads on
 * trampolines. PlaneCollideCall, reached from triggers here or from CollisionDetect, swaps the
 * player for a ragdoll and reports the loss.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerHandle : MonoBehaviour
{
    Rigidbody PlayerRb;
    public float JumpSpeed, RotateSpeed;
    public GameObject Ragdoll;
    public Animator PlayerAnimator;
    GDK_GameController ControllerIns;
    public CanvasGroup JumpCanvas;
	public AudioSource CamerAudio;
	public AudioClip AudioClip;
	public AudioClip FailJump;
	bool OneTimeCheck = true;
    bool JumpSoundCheck = true;


    void Start()
    {
        PlayerRb = GetComponent<Rigidbody>();
        ControllerIns = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }

    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            PlayerRb.isKinematic = false;
            PlayerAnimator.SetBool("flipsit", true);
        }

        if (CrossPlatformInputManager.GetButtonUp("Jump"))
        {
            JumpCanvas.alpha = 0f;
            JumpCanvas.interactable = false;
            JumpCanvas.blocksRaycasts = false;
            // This is a scaled quaternion x, not degrees: x = -0.24 gives -30, so the z force is
            // -50. Boundary values such as exactly -40 fall through to no backward push.
            float xAxis = transform.rotation.x * 125f;

            if (xAxis < -20f && xAxis > -40f)
            {
                PlayerRb.AddForce(0f, JumpSpeed, -50);
            }
            else if (xAxis < -40f && xAxis > -60f)
            {
                PlayerRb.AddForce(0f, JumpSpeed, -100f);
            }
            else
            {
                PlayerRb.AddForce(0f, JumpSpeed, 0);
            }

            PlayerAnimator.SetBool("jump", true);
            // The jump sound plays only on the first release for this instance.
            if (JumpSoundCheck)
            {
                JumpSoundCheck = false;
				CamerAudio.PlayOneShot(AudioClip);
            }
        }

        if (CrossPlatformInputManager.GetButton("RotateBack"))
        {
            // Unity's object truth test skips the flag writes when no controller was found.
            if (ControllerIns)
            {
                ControllerIns.BackFlipCheck = true;
                ControllerIns.FrontFlipCheck = false;
            }
            PlayerAnimator.SetBool("flip", true);
            // Torque is added on every frame the button is held, so the spin grows with hold time.
            PlayerRb.AddTorque(-RotateSpeed, 0f, 0f);
        }
        if (CrossPlatformInputManager.GetButtonUp("RotateBack")) { PlayerAnimator.SetBool("flip", false); }

        if (CrossPlatformInputManager.GetButton("RotateFront"))
        {
            if (ControllerIns)
            {
                ControllerIns.FrontFlipCheck = true;
                ControllerIns.BackFlipCheck = false;
            }
            PlayerAnimator.SetBool("flip", true);
            PlayerRb.AddTorque(RotateSpeed, 0f, 0f);
        }
        if (CrossPlatformInputManager.GetButtonUp("RotateFront")) { PlayerAnimator.SetBool("flip", false); }
    }
    public void PlaneCollideCall()
    {
        // OneTimeCheck lets only the first call spawn a ragdoll; later calls from either script do
        // nothing.
        GameObject Ragobj = OneTimeCheck ? Instantiate(Ragdoll, gameObject.transform.GetChild(0).transform) : null;
        if (Ragobj && OneTimeCheck)
        {
            OneTimeCheck = false;
            // The ragdoll spawns under the first child, then is detached and moved to the player's
            // position before the player is deactivated.
            Ragobj.transform.parent = null;
            Ragobj.transform.position = gameObject.transform.position;
            gameObject.SetActive(false);
            CamerAudio.PlayOneShot(FailJump);
            GameManager.Instance.GameLoose(0);
        }
    }

    private void OnTriggerEnter(Collider Col)
    {
        if(Col.gameObject.CompareTag("Plane") || Col.gameObject.CompareTag("obst"))
        {
            PlaneCollideCall();
        }
    }
}
