/*
 * A component with empty Start and Update methods; it does nothing.
 */
using System;   
using UnityEngine;

[Serializable]
public class loadLevel : MonoBehaviour
{
  public loadLevel()
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }

  public virtual void Main()
  {
  }
}
