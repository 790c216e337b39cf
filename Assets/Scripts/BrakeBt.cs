using System;
using UnityEngine;

[Serializable]
public class BrakeBt : MonoBehaviour
{
    public int brake;
    public BrakeBt()
    {
    }
    public virtual void Update()
    {
        // Released each frame: brake is 1 only while a touch is on the pad this frame.
        this.brake = 0;
        int i;
        Touch[] touches;
        int touchCount;
        float alpha = 0.2f;
        Color renderColor = this.guiTexture.color;
        renderColor.a = alpha;
        this.guiTexture.color = renderColor;
        // Any touch over the pad makes it more opaque and sets brake; more than one touch gives
        // the same result.
        for (i = 0, touches = Input.touches, touchCount = touches.Length; i < touchCount; i++)
        if (this.guiTexture.HitTest(touches[i].position))
        {
            alpha = 0.75f;
            renderColor = this.guiTexture.color;
            renderColor.a = alpha;
            this.guiTexture.color = renderColor;
            this.brake = 1;
        }
    }
    public virtual void Main()
    {
    }
}
