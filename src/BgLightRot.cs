using UnityEngine;

public class BgLightRot : MonoBehaviour {
    public float Speed = 50;

	void Start ()
    {
       
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Speed is in degrees per second about the local Z axis; multiplying by deltaTime keeps
        // the spin frame-rate independent.
        transform.Rotate(Vector3.forward * Speed * Time.deltaTime ,Space.Self);
	}
}
