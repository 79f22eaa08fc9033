/*
 * A zone that, when a Player-tagged collider enters, fills the level-start screen's three images
 * with its sprites, shows the screen, and copies its level number, reward, drift value and
 * level-type flags into GameManager. Leaving the zone hides the screen and starts BoolFalse, which
 * clears the flags later unless the zone is entered again first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelStartScript : MonoBehaviour
{
    public GameObject LevelStartScreen;

    public Sprite header;
    public Sprite reward;
    public Sprite description;

    public int Level;
    public int Reward;
    public bool DriftLevel;
    public float LevelDrift;
    public bool Stuntlevel;
    public bool TimeTrial;
    public static LevelStartScript Instance
    {
        get; private set;
    }

    private void Awake()
    {
        // The first zone to wake keeps Instance and later ones return early, so Instance names
        // only one zone.
        if(Instance != null)
        {
            return;
        }
        Instance = this;
    }

    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            StopAllCoroutines();
            // The images are found by child index: header at child 0's child 0, reward at child 1
            // and description at child 3. Reordering the screen's children breaks these lookups.
            LevelStartScreen.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = header;
            LevelStartScreen.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = reward;
            LevelStartScreen.transform.GetChild(3).GetComponent<UnityEngine.UI.Image>().sprite = description;

            LevelStartScreen.SetActive(true);
            // These values overwrite whatever the last zone entered had set.
            GameManager.Instance.CurrentLevel = Level;
            GameManager.Instance.LevelReward = Reward;
            GameManager.Instance.LevelDrift = LevelDrift;
            GameManager.Instance.DriftLevel = DriftLevel;
            GameManager.Instance.StuntLevel = Stuntlevel;
            GameManager.Instance.TimeTrial = TimeTrial;
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            LevelStartScreen.SetActive(false);
            StartCoroutine(BoolFalse());
        }
    }

    /// <summary>
    /// Clears only the level-type flags, five seconds after leaving, while level, reward and drift
    /// value are kept. Entering this zone again stops it, and once another zone has set its level
    /// its flags are left alone.
    /// </summary>
    IEnumerator BoolFalse()
    {
        yield return new WaitForSeconds(5f);
        if (GameManager.Instance.CurrentLevel != Level)
        {
            yield break;
        }

        GameManager.Instance.DriftLevel = false;
        GameManager.Instance.StuntLevel = false;
        GameManager.Instance.TimeTrial = false;
    }
}
