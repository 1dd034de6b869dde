/*
 * When an object tagged Player or soldier collides with this object, calls PlaneCollideCall on its
 * PlayerHandle. Objects without that component are ignored.
 */
using UnityEngine;

public class LevelFailCheck : MonoBehaviour
{
	public AudioSource CameraSource;
	public AudioClip JumpFail;
    PlayerHandle playerref;
    void Start()
    {

    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("soldier"))
        {
            playerref = col.gameObject.GetComponent<PlayerHandle>();
            if (playerref)
            {
                playerref.PlaneCollideCall();
            }
        }
    }
}
