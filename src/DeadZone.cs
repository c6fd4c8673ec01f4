using UnityEngine;

public class DeadZone : MonoBehaviour
{

    public float PositionX;
    public bool isL;
    public MapManager mm;

    public void show()
    {
        // Layers 21 and 22 stand for shown and hidden.
        gameObject.layer = 21;
    }

    public void unshow()
    {
        gameObject.layer = 22;
    }

    public void registrate()
    {
        mm.registration(gameObject, 2, 1, isL);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Shifts by a quarter unit; right-side zones store the negated value.
        PositionX = transform.position.x + 0.25f;
        if (!isL)
        {
            PositionX = -PositionX;
        }
        registrate();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
