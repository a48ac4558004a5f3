/*
 * Unity components that spin an object each frame or aim it at the vertical axis at a target's
 * height, plus an enum of touch-control states.
 */
using UnityEngine;

[System.Serializable]
public class buttonBasedFPS: MonoBehaviour
{
    public void Main() { }
}

[System.Serializable]
public class Rotate : MonoBehaviour {
    public Vector3 speed;

    public Rotate() => this.speed = new Vector3(10, 20, 30);

    public void Update() => this.transform.Rotate(speed * Time.deltaTime);

    public void Main() { }
}

[System.Serializable]
public class lookAt : MonoBehaviour
{
    public Transform target;
    public void Update()
    {
        // Clamps the aim height to at least 1, so a target at y 0.4 gives a look point of (0, 1,
        // 0).
        if (target.position.y <= 1f) this.transform.LookAt(new Vector3(0, 1, 0));
        else this.transform.LookAt(new Vector3(0, target.position.y, 0));

    }
    public void Main() { }
}

[System.Serializable]
public enum ControlState : int
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers
}
