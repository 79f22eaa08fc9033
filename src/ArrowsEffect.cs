/*
 * Each time it is enabled, starts StartArrowEffect on every active MoveMat here or below.
 */
using UnityEngine;

public class ArrowsEffect : MonoBehaviour {

    void OnEnable(){
        MoveMat[] arrowObjects = GetComponentsInChildren<MoveMat>();
        foreach(MoveMat arrowObject in arrowObjects){
            arrowObject.StartArrowEffect();
        }
    }
}
