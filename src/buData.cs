/*
 * Holds the x range oneBu compares against to choose a layer.
 */
using UnityEngine;

public class buData : MonoBehaviour
{
    public float x1;
    public float x2;
}
