/*
 * A component that holds a public list of Transforms and has no logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class Points : MonoBehaviour
{
	public List<Transform> points = new List<Transform>();
}
