/*
 * Colors a stage cell's mesh by its lock state, pulsing between the locked and challengeable
 * colors while the stage is challengeable.
 */
using UnityEngine;

public class StageCellCtrl : MonoBehaviour
{
    public enum StageState { Locked, Challangeable, Clear }
    Material Mat;
    int time = 0;
    [SerializeField] public StageState State = StageState.Locked;
    [SerializeField] public Color ColorLocked;
    [SerializeField] public Color ColorChallangeable;
    [SerializeField] public Color ColorClear;
    // Start is called before the first frame update
    void Start()
    {
        MeshRenderer renderer = this.GetComponent<MeshRenderer>();
        // A per-cell copy of the material keeps color changes from reaching other cells that share
        // the original.
        this.Mat = Instantiate(renderer.material);
        renderer.material = this.Mat;
    }

    // Update is called once per frame
    void Update()
    {
        time++;

        switch (State)
        {
            case StageState.Locked:
                Mat.color = ColorLocked;
                break;
            case StageState.Challangeable:
                // The factor cycles every 90 updates: 0.5 at time 0, 1 at 22.5 and 0 at 67.5;
                // because time counts updates, the pulse speed follows the frame rate.
                Mat.color = Color.Lerp(ColorLocked, ColorChallangeable,
                    (Mathf.Sin(2 * Mathf.PI * time / 90) + 1) / 2);
                break;
            case StageState.Clear:
                Mat.color = ColorClear;
                break;
        }
    }
}
