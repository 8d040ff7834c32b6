/*
 * Orbits the camera around the world origin each frame while keeping it aimed just below the
 * origin, and finds which of the assigned scene models lies nearest to the main camera.
 */
using UnityEngine;

[System.Serializable]
public class GameSelectionCameraBehavior : MonoBehaviour
{
    public GameObject[] gameSceneModels;

    public virtual void Update()
    {
        // Turns 5 degrees per second about the vertical axis through the origin. Scaling by frame
        // time keeps the speed independent of frame rate.
        transform.RotateAround(Vector3.zero, Vector3.up, 5 * Time.deltaTime);
        // Re-aims after each orbit step at a point 4 units below the origin.
        transform.LookAt(new Vector3(0, -4, 0));
    }

    public virtual GameObject FindClosestGameModelToCamera()
    {
        // Converts the camera position into the space of the first model's parent so it can be
        // compared with each localPosition. All models must share that parent, and the array must
        // not be empty.
        var cameraLocalPosition = gameSceneModels[0].transform.parent.transform.InverseTransformPoint(Camera.main.transform.position);
        GameObject closestModel = null;
        float curDistance;
        var dist = Mathf.Infinity;
        {
            GameObject[] models = gameSceneModels;
            int modelIndex = 0;
            while (modelIndex < models.Length)
            {
                var model = models[modelIndex];
                // Squared distance orders the models the same as distance, without a square root.
                curDistance = (model.transform.localPosition - cameraLocalPosition).sqrMagnitude;
                // Only a strictly smaller distance replaces the current best, so on a tie the
                // earlier model is kept.
                if (!(curDistance >= dist))
                {
                    dist = curDistance;
                    closestModel = model;
                }
                ++modelIndex;
            }
        }
        return closestModel;
    }

    public virtual void Main()
    {
    }
}
