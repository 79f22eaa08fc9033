/*
 * Keeps one active set of LookAtPlayer checkpoints and shows them one at a time. The first
 * instance to enable claims the static Instance and shows only the first checkpoint.
 * CollisionCheck then advances current and switches which one is active. Disabling the owner
 * restores all checkpoints and frees Instance.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour
{

    public LookAtPlayer[] checkpoints;
    public int current;



    public static CheckPointScript Instance { get; private set; }
    private void OnEnable()
    {
        if (Instance != null)
        {
            return;
        }
        Instance = this;
        ActivateCheckPoint();
    }
    public void ActivateCheckPoint()
    {
        checkpoints = GetComponentsInChildren<LookAtPlayer>();
        for (int i = 0; i < checkpoints.Length; i++)
        {
            checkpoints[i].gameObject.SetActive(false);
        }

        // Throws if no active LookAtPlayer child was found.
        checkpoints[0].gameObject.SetActive(true);
        current = 0;

        
    }

    private void OnDisable()
    {
        // Only the instance that won OnEnable resets its checkpoints and frees the slot.
        if (Instance != this)
        {
            return;
        }
        current = 0;
        for (int i = 0; i < checkpoints.Length; i++)
        {
            // Re-enabling all of them lets the next ActivateCheckPoint find them again, since
            // GetComponentsInChildren skips inactive objects by default.
            checkpoints[i].gameObject.SetActive(true);
        }
        checkpoints = null;
        Instance = null;
    }
}
