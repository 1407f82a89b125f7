// A stand-in of Cinemachine: the virtual camera is a plain behaviour whose transform the PDA moves.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour { }
}
