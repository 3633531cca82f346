/*
 * Every frame, rebuilds the rotation keeping its current Y angle and setting both X and Z to
 * lockPos degrees.
 */
using UnityEngine;
using System;

/**
* Lock X & Z rotation
*/

[Serializable]

public class LockRotation : MonoBehaviour {

	public int lockPos;

	public virtual void Update () {
		transform.rotation = Quaternion.Euler(lockPos, transform.rotation.eulerAngles.y, lockPos);
	}

	public virtual void Main() {}
}
