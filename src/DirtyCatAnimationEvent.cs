/*
 * Relays the animation event BegForClean to the linked DirtyCat.
 */
using UnityEngine;

public class DirtyCatAnimationEvent : MonoBehaviour {

	public DirtyCat Dirty;

	public void BegForClean()
	{
		Dirty.BegForClean();
	}
}
