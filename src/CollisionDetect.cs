/*
 * Reacts to collisions between the player and two kinds of surface, chosen by this object's own
 * tag. On a "Plane" object, a "soldier" collider that arrives nearly level freezes the player's
 * root, plays the landing animation and sound, lets Update ease the root back to identity
 * rotation, and reloads the level one second later. A steeper arrival hands off to
 * PlayerHandle.PlaneCollideCall. On a "tramp" object, the player's tilt picks an upward impulse,
 * sometimes sized by the flip flags PlayerHandle writes on the shared GDK_GameController, and a
 * coroutine clears the trampoline animation flag shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetect : MonoBehaviour
{
    public Vector3 PositionAdd;
    /// <summary>
    /// Set by a level landing; while true, Update keeps rotating ColObj toward identity.
    /// </summary>
    bool collided;
    Transform ColObj;
    PlayerHandle PlayerScriptRef;
    Animator PlayerAnim;
    GDK_GameController ControllerIns;
	public AudioSource CameraAudio;
	public AudioClip TrampJump;
	public AudioClip LandingSound;
    void Start()
    {
        ControllerIns = GameObject.FindGameObjectWithTag("GameController").GetComponent<GDK_GameController>();
    }

    void Update()
    {
        if (collided)
        {
            // Lerping by deltaTime*2 each frame shrinks the tilt geometrically without reaching
            // zero, so the loop ends once the quaternion's x component drops under 0.001; the
            // other components are not checked.
            ColObj.rotation = Quaternion.Lerp(ColObj.rotation, Quaternion.identity, Time.deltaTime * 2);
            Quaternion Dir = ColObj.rotation;
            if (Mathf.Abs(Dir.x) < 0.001f)
            {
                collided = false;
            }
        }
    } 

    private void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag.Equals("soldier") && gameObject.tag.Equals("Plane"))
        {
            // This is the quaternion x component scaled by -120, not an angle: a 20 degree tilt
            // about x gives x = sin(10°) ≈ 0.174, so PlayerRot ≈ -20.8, inside the ±25 landing
            // window. The soldier collider must have a parent for this line to run.
            float PlayerRot = col.gameObject.transform.parent.root.transform.localRotation.x* -120f;

            if (PlayerRot > -25f && PlayerRot < 25f)
            {
                collided = true;
                ColObj = col.gameObject.transform.parent.root.transform;
                PlayerScriptRef = col.gameObject.transform.parent.root.GetComponent<PlayerHandle>();
                PlayerScriptRef.PlayerAnimator.SetBool("land", true);
                // Freezing every constraint keeps physics from moving the root while Update
                // straightens it.
                col.gameObject.transform.parent.root.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				CameraAudio.PlayOneShot(LandingSound);
                StartCoroutine(NextSpawnCall());
            }
            else
            {
                PlayerScriptRef = col.gameObject.transform.parent.root.GetComponent<PlayerHandle>();
                PlayerScriptRef.PlaneCollideCall();
            }

            
        }

        if (col.gameObject.tag.Equals("Player") && gameObject.tag.Equals("tramp"))
        {
            float PlayerRot;
            Vector3 Dir = col.gameObject.transform.rotation.eulerAngles;
            PlayerRot = col.gameObject.transform.localRotation.x * -120f;
            // Unity reports euler x in 0..360, so this accepts tilts of up to 80 degrees one way
            // and 90 the other.
            if ((Dir.x <= 80f && Dir.x >= 0f) || (Dir.x >= 270 && Dir.x <= 360f))
            {
                if (PlayerRot > -90f && PlayerRot < 80f)
                {
                    if (PlayerRot > -10f && PlayerRot < 10)
                    {
                        PlayerAnim = col.gameObject.GetComponent<PlayerHandle>().PlayerAnimator;
                        col.gameObject.GetComponent<PlayerHandle>().PlayerAnimator.SetBool("trmpjmp", true);
                        StartCoroutine(TrmpJumpFalse());
                        col.gameObject.GetComponent<Rigidbody>().AddForce(0f, 18f, 0, ForceMode.Impulse);
						CameraAudio.PlayOneShot(TrampJump);

					}
                    else if (PlayerRot > -25f && PlayerRot < 25)
                    {
                        PlayerAnim = col.gameObject.GetComponent<PlayerHandle>().PlayerAnimator;
                        col.gameObject.GetComponent<PlayerHandle>().PlayerAnimator.SetBool("trmpjmp", true);
                        StartCoroutine(TrmpJumpFalse());
						CameraAudio.PlayOneShot(TrampJump);
						// The flip flags are consumed here. If neither is set, this band gives
						// animation and sound but no impulse. BackFlip is tested first, though
						// PlayerHandle never leaves both true.
						if (ControllerIns.BackFlipCheck)
                        {
                            ControllerIns.BackFlipCheck = false;
                            col.gameObject.GetComponent<Rigidbody>().AddForce(0f, 20f, -.5f, ForceMode.Impulse);
                        }
                        if (ControllerIns.FrontFlipCheck)
                        {
                            ControllerIns.FrontFlipCheck = false;
                            col.gameObject.GetComponent<Rigidbody>().AddForce(0f, 20f, 0f, ForceMode.Impulse);
                        }
                    }
                    else
                    {
                        PlayerAnim = col.gameObject.GetComponent<PlayerHandle>().PlayerAnimator;
                        col.gameObject.GetComponent<PlayerHandle>().PlayerAnimator.SetBool("trmpjmp", true);
                        StartCoroutine(TrmpJumpFalse());
						CameraAudio.PlayOneShot(TrampJump);
						if (ControllerIns.BackFlipCheck)
                        {
                            ControllerIns.BackFlipCheck = false;
                            col.gameObject.GetComponent<Rigidbody>().AddForce(0f, 20f, -4f, ForceMode.Impulse);
                        }
                        if (ControllerIns.FrontFlipCheck)
                        {
                            ControllerIns.FrontFlipCheck = false;
                            col.gameObject.GetComponent<Rigidbody>().AddForce(0f, 20f, 0f, ForceMode.Impulse);
                        }
                    }
                }
                else
                {
                    PlayerScriptRef = col.gameObject.GetComponent<PlayerHandle>();
                    PlayerScriptRef.PlaneCollideCall();
                }
            }
            else
            {
                PlayerScriptRef = col.gameObject.GetComponent<PlayerHandle>();
                PlayerScriptRef.PlaneCollideCall();
            }
        }
       
    }
    /// <summary>
    /// Clears the flag on whichever animator the latest trampoline hit stored in PlayerAnim, so
    /// overlapping bounces share that one field.
    /// </summary>
    IEnumerator TrmpJumpFalse()
    {
        yield return new WaitForSeconds(0.01f);
        PlayerAnim.SetBool("trmpjmp", false);
    }

    /// <summary>
    /// Waits one second after a landing so the animation and sound can play before the level
    /// reloads.
    /// </summary>
    IEnumerator NextSpawnCall()
    {
        yield return new WaitForSeconds(1f);
        GameManager.Instance.GC.LoadThisLevel();
    }
}
