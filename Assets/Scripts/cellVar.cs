/*
 * Holds one vertex index with its position and normal differences.
 */
using System;   
using UnityEngine;

[Serializable]
public class cellVar
{
  public int index;
  public Vector3 vert;
  public Vector3 norm;
  
  public cellVar(){}
}
