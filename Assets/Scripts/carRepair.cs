/*
 * Morphs this object's mesh back toward sourceMesh when the Repair button is pressed. setMesh
 * records per-vertex position and normal differences, then starts morphing, which adds one
 * hundredth of each difference per pass over 100 passes. Both coroutines yield after every few
 * dozen vertices to spread the work across frames, and the repairing flag blocks a second run
 * until morphing ends.
 */
using System;   
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class carRepair : MonoBehaviour
{
  //definitions
  private Mesh currentMesh;

  public Mesh sourceMesh;

  private int meshLength;

  private int progress;

  private bool repairing;

  private UnityScript.Lang.Array deltaMesh;

  public carRepair() => deltaMesh = new UnityScript.Lang.Array();

  public virtual void Start()
  {
    currentMesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
    meshLength = currentMesh.vertexCount;
    // Vertices are matched by index, so both meshes need the same vertex count and order.
    if(meshLength != sourceMesh.vertexCount)
    {
      Debug.Log("Are you sure that your mesh filters are ready to morph?");
    }
  }

  public virtual System.Collections.IEnumerator setMesh()
  {
    repairing = true;
    deltaMesh.Clear();
    int lastI = 0;
    for(int i = 0; i < meshLength; i++)
    {
      if(currentMesh.vertices[i] != sourceMesh.vertices[i])
      {
        cellVar cell = new cellVar();
        cell.index = i;
        // For example, a source x of 1.0 and a current x of 0.5 give a delta of 0.5, added as
        // 0.005 per pass.
        cell.vert = sourceMesh.vertices[i] - currentMesh.vertices[i];
        cell.norm = sourceMesh.normals[i] - currentMesh.normals[i];
        deltaMesh.Push(cell);
      }

      if(i > lastI + 30)
      {
        lastI = i;
        yield return typeof(WaitForEndOfFrame);
      }
    }
    StartCoroutine(morphing(100));
  }

  public virtual System.Collections.IEnumerator morphing(int incProgress)
  {
    progress = 0;
    Vector3[] tempVerts = currentMesh.vertices;
    Vector3[] tempNormals = currentMesh.normals;
    int lastI = 0;
    while(progress < incProgress)
    {
      for(int i = 0; i < deltaMesh.length; i++)
      {
        object item = deltaMesh[i];
        if(!(item is cellVar))
        {
          item = RuntimeServices.Coerce(item, typeof(cellVar));
        }

        cellVar cell = (cellVar)item;
        tempVerts[cell.index] = tempVerts[cell.index] + cell.vert / 100f;
        tempNormals[cell.index] = tempNormals[cell.index] + cell.norm / 100f;
        
        if(i > lastI + 30)
        {
          lastI = i;
          yield return typeof(WaitForEndOfFrame);
        }
      }
      // Edits to tempVerts reach the mesh only once the arrays are assigned back, which happens
      // after each full pass.
      currentMesh.vertices = tempVerts;
      currentMesh.normals = tempNormals;
      progress++;
      yield return typeof(WaitForEndOfFrame);
    }
    repairing = false;
  }

  public virtual void OnGUI()
  {
    // A click while a repair still runs is ignored, so two morphs never share the deltas.
    if(GUI.Button(new Rect(850, 310, 100, 18), "Repair") && !repairing)
    {
      StartCoroutine(setMesh());
    }
  }

  public virtual void Main()
  {
  }
}
