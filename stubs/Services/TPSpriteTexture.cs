// Stand-in for TexturePacker's TPSpriteTexture component: a plain local stand-in keeping only height.
using UnityEngine;

public class TPSpriteTexture : MonoBehaviour
{
    public float height;
}
