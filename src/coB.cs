using UnityEngine;

/// <summary>
/// Keeps br at minus twice the parent x, so it appears mirrored across the world origin.
/// </summary>
public class coB : MonoBehaviour
{
    public GameObject bl;
    public GameObject br;
    public bool isL;

    // Update is called once per frame
    void Update()
    {
        float X=transform.position.x ;
        Vector2 add = new Vector2(-X*2, 0);
        br.transform.localPosition = add;
    }
}
