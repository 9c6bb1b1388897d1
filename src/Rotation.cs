using UnityEngine;

public class Rotation : MonoBehaviour {
    public int Speed; //validate value example: 0 < Speed < 10: item will rotate not so fast to watch
    private float timer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Angle grows without limit, i.e. Speed degrees per second clockwise.
        transform.rotation = Quaternion.Euler(0, 0, -timer * Speed);
    }
}
