/*
 * A component holding a per-level count of additional crates, which defaults to one.
 */
using UnityEngine;


public class LevelSetup : MonoBehaviour
{

	public int additionalCrates = 1;
}
