using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public Vector3 speed;
    public Rotate()
    {
    }
    /// <summary>
    /// A random starting angle keeps several rotating objects from turning in step.
    /// </summary>
    public virtual void Start() => this.transform.Rotate(this.speed * UnityEngine.Random.Range((float)0, (float)1));
    public virtual void Update() => this.transform.Rotate(this.speed * Time.deltaTime);
    public virtual void Main()
    {
    }
}
