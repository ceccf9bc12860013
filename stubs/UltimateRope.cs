// Stand-in for the Ultimate Rope package: the rope component whose link colliders sit below it.
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
}
