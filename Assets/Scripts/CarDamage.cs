/*
 * Dents the car's meshes on impact. OnCollisionEnter turns each contact into a 0–1 force for
 * OnMeshForce. That method pushes every vertex within destroyRange of the impact point, weaker
 * toward the edge of the range, then writes the vertices back and refreshes the mesh bounds.
 */
using UnityEngine;

[System.Serializable]
public class carDamage : MonoBehaviour
{
    public float maxDamage = 0.6f;
    public float maxCollPower = 50.0f;
    public float destroyRange = 0.7f;
    public float dirManipulator = 0.95f;
    public MeshFilter[] meshes;
    private float sqrDestRange;

    // Use this for initialization
    void Start()
    {
        // Storing the range squared lets OnMeshForce compare squared distances with no square
        // root. Before Start runs it is 0, so no vertex qualifies.
        sqrDestRange = destroyRange * destroyRange;
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.contacts.Length > 0)
        {
            for (int i = 0; i < coll.contacts.Length; i++)
            {
                Vector3 contactPoint = coll.contacts[i].point;
                Vector3 colVel = coll.relativeVelocity;
                Vector3 localContact = transform.position - contactPoint;
                // Relative speed times how closely the contact normal points toward the car's
                // centre. Speed 20 with a dot of 0.5 gives 10, and 10 / maxCollPower 50 gives a
                // force of 0.2. A negative dot clamps to 0, which makes no dent.
                float colPow = colVel.magnitude * Vector3.Dot(coll.contacts[i].normal,localContact.normalized);
                OnMeshForce(contactPoint, Mathf.Clamp01(colPow/maxCollPower));
            }
        }
    }

    /// <summary>
    /// Packs the impact position into x, y, z and the force into w.
    /// </summary>
    public void OnMeshForce(Vector4 originPosAndForce)
    {
        Vector3 originPos = new Vector3(originPosAndForce.x, originPosAndForce.y, originPosAndForce.z);
        OnMeshForce(originPos, originPosAndForce.w);
    }

    public void OnMeshForce(Vector3 originPos, float force)
    {
        force = Mathf.Clamp01(force);
        for (int i = 0; i < meshes.Length; i++)
        {
            Vector3[] verts = meshes[i].mesh.vertices;
            for (int j = 0; j < verts.Length; j++)
            {
                // Uses this object's scale rather than the child mesh's own, then places the
                // vertex in world space with the mesh's position and rotation.
                Vector3 vertPos = Vector3.Scale(verts[j],transform.localScale);
                Vector3 worldVertPos = meshes[i].transform.position + meshes[i].transform.rotation * vertPos;
                Vector3 dist2Force = worldVertPos - originPos;
                Vector3 localPos = transform.position - worldVertPos;
                localPos.y = 0;
                if (dist2Force.sqrMagnitude < sqrDestRange)
                {
                    // Falloff is linear in squared distance. With destroyRange 0.7 (0.49 squared),
                    // a vertex 0.35 away gives 0.1225 / 0.49 = 0.25, so a force of 1 dents it 0.75
                    // * 0.6 = 0.45.
                    float damagePower = Mathf.Clamp01(dist2Force.sqrMagnitude / sqrDestRange);
                    float damage = force * (1 - damagePower) * maxDamage;
                    // Blends the push away from the impact with the flat pull toward the car's
                    // centre. A dirManipulator of 0.95 leans almost fully toward the centre, and
                    // the inverse rotation turns the result into local space.
                    Vector3 damageDir = (Vector3.Slerp(dist2Force, localPos, dirManipulator)).normalized * damage;
                    verts[j] += Quaternion.Inverse(transform.rotation) * damageDir;
                }
            }
            // Mesh.vertices returns a copy, so edits only take effect once assigned back.
            meshes[i].mesh.vertices = verts;
            meshes[i].mesh.RecalculateBounds();
        }
    }

    public void Main()
    {
    }
}
