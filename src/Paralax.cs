/*
 * Each frame, moves background layers sideways by a share of the camera's horizontal movement,
 * giving a parallax effect. Each layer has its own follow factor and direction, and a distance
 * switch can limit the movement to layers near the camera.
 */
using UnityEngine;

[System.Serializable]
public class ParalaxProperties
{
    public Transform Paralax;
    public bool Direction;
    /// <summary>
    /// Multiplied in directly as a factor: 0.5 moves the layer half as far as the camera moved.
    /// </summary>
    [Range(0, 100)]
    public float PercentFollow = 0.5f;
}

public class Paralax : MonoBehaviour
{
    public ParalaxProperties[] paralaxPro;
    public Camera MainCamera;

    protected Vector3 defaultPosition;

    public bool ParalaxDistance;

    void Start()
    {
        defaultPosition = MainCamera.transform.position;
    }

    void Update()
    {
        // Only frames in which the camera moved do any work. With a camera step of +2 in x and
        // PercentFollow 0.5, a Direction-true layer moves +1 and a Direction-false layer moves -1;
        // the layer's y and z are kept.
        if (defaultPosition != MainCamera.transform.position)
        {
            for (int i = 0; i < paralaxPro.Length; i++)
            {
                if (ParalaxDistance)
                {
                    // Distance is measured in 3D, z included, so the camera's z offset counts
                    // toward the 20-unit limit.
                    if (Vector3.Distance(paralaxPro[i].Paralax.position, MainCamera.transform.position) < 20f)
                    {
                        if (paralaxPro[i].Direction)
                        {
                            paralaxPro[i].Paralax.position = new Vector3((MainCamera.transform.position.x - defaultPosition.x) * paralaxPro[i].PercentFollow + paralaxPro[i].Paralax.position.x, paralaxPro[i].Paralax.position.y, paralaxPro[i].Paralax.position.z);
                        }
                        else
                        {
                            paralaxPro[i].Paralax.position = new Vector3(paralaxPro[i].Paralax.position.x - (MainCamera.transform.position.x - defaultPosition.x) * paralaxPro[i].PercentFollow, paralaxPro[i].Paralax.position.y, paralaxPro[i].Paralax.position.z);
                        }
                    }
                }
                else
                {
                    if (paralaxPro[i].Direction)
                    {
                        paralaxPro[i].Paralax.position = new Vector3((MainCamera.transform.position.x - defaultPosition.x) * paralaxPro[i].PercentFollow + paralaxPro[i].Paralax.position.x, paralaxPro[i].Paralax.position.y, paralaxPro[i].Paralax.position.z);
                    }
                    else
                    {
                        paralaxPro[i].Paralax.position = new Vector3(paralaxPro[i].Paralax.position.x - (MainCamera.transform.position.x - defaultPosition.x) * paralaxPro[i].PercentFollow, paralaxPro[i].Paralax.position.y, paralaxPro[i].Paralax.position.z);
                    }
                }
            }
            // Resets the baseline so the next frame moves layers only by the new step.
            defaultPosition = MainCamera.transform.position;
        }
    }
}
