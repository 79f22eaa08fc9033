using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GemScript : MonoBehaviour 
{
    public GameObject GemScreen;

    /// <summary>
    /// Gives one gem on the first contact with a Player-tagged collider, plays the sound and hides
    /// the mesh, then deactivates the pickup after 1 second.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player") && gameObject.GetComponent<MeshRenderer>().enabled)
        {
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            SaveData.Instance.Gems++;
            GemScreen.SetActive(true);
            GSF_SaveLoad.SaveProgress();
            StartCoroutine(GemEnd());
        }
    }

    IEnumerator GemEnd()
    {
        yield return new WaitForSeconds(1f);
        GemScreen.SetActive(false);    
        // The pickup stays active for that second so the sound and coroutine can finish, and is
        // then switched off; its hidden mesh already keeps it from being taken twice.
        this.gameObject.SetActive(false);
    }
}
