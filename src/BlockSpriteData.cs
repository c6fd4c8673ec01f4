/*
 * Inspector-set keys that BlockSpriteManager reads to pick each block's sprite.
 */
using UnityEngine;

public class BlockSpriteData : MonoBehaviour
{
    public string blockType;
    public char dri;
    public int layer;//0 top 1 mid 2 bottom
    public int info;
}
