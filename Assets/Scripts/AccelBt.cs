/*
 * Works as a touch button on its GUITexture: each frame accel is reset to 0 and the alpha to 0.2,
 * then any touch inside the texture sets accel to 1 and the alpha to 0.75.
 */
using System;
using UnityEngine;

[Serializable]
public class AccelBt : MonoBehaviour
{
    public int accel;
    public AccelBt()
    {
    }
    public virtual void Update()
    {
        this.accel = 0;
        int i;
        Touch[] data;
        int len;
        float a = 0.2f;
        Color renderColor = this.guiTexture.color;
        renderColor.a = a;
        this.guiTexture.color = renderColor;
        for (i = 0, data = Input.touches, len = data.Length; i < len; i++)
        if (this.guiTexture.HitTest(data[i].position))
        {
            a = 0.75f;
            renderColor = this.guiTexture.color;
            renderColor.a = a;
            this.guiTexture.color = renderColor;
            this.accel = 1;
        }
    }
    public virtual void Main()
    {
    }
}
