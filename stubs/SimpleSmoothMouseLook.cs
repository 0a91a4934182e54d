// Stand-in for the mouse-look script: the scripts only turn it off and on.
using UnityEngine;

public class SimpleSmoothMouseLook : MonoBehaviour
{
}
