/*
 * Animates one gem cube and passes its selection to the Game singleton. While unselected, Update
 * grows Geom from scale 0 to 1 over CUBE_SPAWN_SCALE_UP_TIME. While selected, it pulses between
 * 0.85 and 1.0, driven by the shared Game.CubeTimer, so every selected cube pulses in step.
 * TurnOff plays a particle burst, then hides the cube and disables its collider and updates.
 * TurnBackOn resets it so the grow-in plays again.
 */
using UnityEngine;

public class Cube : MonoBehaviour
{        
    public int CubeNum;
    public int CubeTypeNum;
    public Transform Geom;

    public const float CUBE_SPAWN_SCALE_UP_TIME = 0.5f;
    const float MOUSE_OVER_CUBE_SCALE = 0.9f;
    const float SELECTED_CUBE_SCALE_BASE = 0.85f;
    const float SELECTED_CUBE_SCALE_PING_PONG_RANGE = 1.0f - SELECTED_CUBE_SCALE_BASE;

    float currentScale;
    bool isSelected;
    bool isMouseOver;
    public bool PlaySpawnSound;
    float timer;
    float initialScaleUpFinishTime;

    void Awake() {
        Reset();
    }

    /// <summary>
    /// Zero scale and a zero timer restart the grow-in; Geom must be assigned before Awake calls
    /// this.
    /// </summary>
    void Reset() {
        isSelected = false;
        timer = 0;
        Geom.localScale = new Vector3( 0, 0, 0 );
    }

    void Update() {
        // Nothing animates while timeScale is 0, so a paused game freezes cubes mid-scale.
        if( Time.timeScale > 0 ) {
            if( isSelected ) {
                currentScale = SELECTED_CUBE_SCALE_BASE + Mathf.PingPong( Game.Instance.CubeTimer, 0.15f );
                Geom.localScale = new Vector3( currentScale, currentScale, currentScale );
            } 
            else {
                if( timer < CUBE_SPAWN_SCALE_UP_TIME ) {
                    timer += Time.deltaTime;
                    // At 0.25 s the scale is 0.25 / 0.5 = 0.5; the clamp stops the last frame from
                    // overshooting 1.
                    currentScale = timer / CUBE_SPAWN_SCALE_UP_TIME;
                    if( currentScale > 1 ) {
                        currentScale = 1;
                    }
                    Geom.localScale = new Vector3( currentScale, currentScale, currentScale );
                }
            }
        }       
    }   

    public void Select() {   
        // A third selection is ignored while two cubes are already selected.
        if( Game.Instance.NumSelectedCubes < 2 ) {
            isSelected = true;
            Game.Instance.SelectCube( CubeNum );
            SoundManager.Instance.PlayCubeSound( CubeTypeNum );
        }        
    }

    public void Deselect() {
        isSelected = false;
        // The scale is set here directly because Update only rescales while a cube is selected or
        // still growing in.
        Geom.localScale = new Vector3( 1, 1, 1 );
    }

    public void Delete() {
        Destroy( gameObject );
    }

    public void TurnOff( bool playPop ) {        
        Instantiate( Game.Instance.Particles[CubeTypeNum], transform.position, Quaternion.identity );
        if( playPop ) {
            SoundManager.Instance.PlayCubeSound( CubeTypeNum );
        }
        GetComponent<Collider>().enabled = false;
        Geom.GetComponent<Renderer>().enabled = false;
        enabled = false;
    }

    public void TurnBackOn( bool withSound ) {
        Reset();
        enabled = true;
        GetComponent<Collider>().enabled = true;
        Geom.GetComponent<Renderer>().enabled = true;
        
        if( withSound ) {
            SoundManager.Instance.PlayCubeSound( CubeTypeNum );
        }
    }
}
