// Stand-in for the orbit camera asset: the game only switches it on and off.
using UnityEngine;

namespace Assets.Elenesski.Camera.Utilities
{
    public class GenericMoveCamera : MonoBehaviour
    {
    }
}
