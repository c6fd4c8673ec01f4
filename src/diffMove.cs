using UnityEngine;

[ExecuteInEditMode]
public class diffMove : MonoBehaviour
{
    public float k;
    public GameObject ccamera;
    public Vector3 cur;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Parallax: k=0 keeps the object fixed, and k=1 moves it with the camera.
        transform.localPosition=cur+k*ccamera.transform.position;
    }
}
