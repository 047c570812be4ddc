using UnityEngine;

public class CameraRoot : MonoBehaviour
{
    public static CameraRoot Instance;

    private float screenRatio;

    void Awake() {
        Instance = this;
        Reset();
    }

    /// <summary>
    /// All-zero components, which Unity applies as no rotation; modes then rotate from this base.
    /// </summary>
    public void Reset() {        
        transform.rotation = new Quaternion( 0, 0, 0, 0 );
    }
}
