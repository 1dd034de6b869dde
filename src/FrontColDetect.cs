/*
 * Launches a Player-tagged object upward with an 18-unit impulse 0.3 seconds after it enters this
 * trigger, but only if the game state is GameResumed. On exit, the flags are cleared and the
 * pending coroutine is stopped, so leaving cancels the jump and re-entering starts a fresh delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrontColDetect : MonoBehaviour
{
    GameObject PlayerRef;
    bool ForceJumpCheck = true, OneTimeCheck = true;

    void Start()
    {

    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag.Equals("Player"))
        {
            ForceJumpCheck = true;
            PlayerRef = obj.transform.gameObject;
            if (OneTimeCheck)
            {
                // OneTimeCheck stops repeated enter events from stacking several delayed jumps. It
                // resets only on exit.
                OneTimeCheck = false;
                StartCoroutine(ForceJump());
            }

        }
    }
    
    private void OnTriggerExit(Collider obj1)
    {
        if (obj1.gameObject.tag.Equals("Player"))
        {
            ForceJumpCheck = false;
            OneTimeCheck = true;
            StopAllCoroutines();
        }
    }

    IEnumerator ForceJump()
    {
        yield return new WaitForSeconds(0.3f);
        if (GameManager.Instance.CurrentGameState.Equals(GameState.GameResumed) && ForceJumpCheck)
        {
            PlayerRef.GetComponent<Rigidbody>().AddForce(0f, 18f, 0, ForceMode.Impulse);
        }

    }
}
