using UnityEngine;

/// <summary>
/// Keeps the skid-mark sections the wheels lay in a fixed-size ring; once the ring is full the
/// oldest section is overwritten. Drawing the marks is left to the renderer.
/// </summary>
public class Skidmarks : MonoBehaviour {
    public int maxMarks = 1024;
    public float markWidth = 0.275f;
    public markSection[] skidmarks;
    int numMarks;

    public virtual void Awake () {
        skidmarks = new markSection[maxMarks];
        for (var i = 0; i < maxMarks; i++)
            skidmarks[i] = new markSection();
    }

    /// <summary>
    /// Records a section and returns its index; pass it back as lastIndex to continue the strip,
    /// or -1 to start a new one.
    /// </summary>
    public virtual int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, int lastIndex) {
        var index = numMarks % maxMarks;
        var curr = skidmarks[index];
        curr.pos = pos;
        curr.normal = normal;
        curr.intensity = intensity;
        curr.lastIndex = lastIndex;
        if (lastIndex != -1) {
            // The strip's side direction comes from the step since the previous section.
            var side = Vector3.Cross(pos - skidmarks[lastIndex].pos, normal).normalized;
            curr.posl = pos + side * markWidth * 0.5f;
            curr.posr = pos - side * markWidth * 0.5f;
            curr.tangent = new Vector4(side.x, side.y, side.z, 1);
        }
        numMarks++;
        return index;
    }
}
