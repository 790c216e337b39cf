/*
 * Declares a component whose only member is an empty Main, so attaching it has no effect.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class RoofCollideBCK : MonoBehaviour
{

 public virtual void Main()
 {
	return ; 
 }
 
}
