/*
 * Empty MonoBehaviour with no members, so attaching it has no effect.
 */
using UnityEngine;

public class adManager : MonoBehaviour {
   
}
