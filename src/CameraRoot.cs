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
    /// No rotation; modes then rotate from this base.
    /// </summary>
    public void Reset() {        
        transform.rotation = Quaternion.identity;
    }
}
