/*
 * Spawns random traffic prefabs ahead of this object along z and destroys those that fall more
 * than screenWidthInPoints behind. Each FixedUpdate scans the list for the farthest z, removes
 * passed objects and adds at most one new object beyond the farthest.
 */
using UnityEngine;
using System.Collections.Generic;
public class TrafficGenerator : MonoBehaviour
{
    public GameObject[] availableObjects;
    public List<GameObject> objects;
    public float objectsMinDistance;
    public float objectsMaxDistance;
    public float objectsMinZ;
    public float objectsMaxZ;

    private float screenWidthInPoints;

    public float objectsMinRotation = -45f;
    public float objectsMaxRotation = 45f;

    int[] arrR = { -3, -4, -5, -6, -7 };
    void AddObject(float lastObjectZ)
    {

        int randomIndex = Random.Range(0, availableObjects.Length);
        GameObject obj = (GameObject)Instantiate(availableObjects[randomIndex]);
        // Spacing is random between objectsMinDistance and objectsMaxDistance past the previous
        // farthest object.
        float objectPositionZ = lastObjectZ + Random.Range(objectsMinDistance, objectsMaxDistance);
        float randomPositionX = Random.Range(objectsMinZ, objectsMaxZ);

        // Positions inside (-1.5, 1.5) are pushed out to ±3.5, which keeps the centre band empty.
        if (randomPositionX > -1.5f && randomPositionX < 0f)
        {

            randomPositionX = -3.5f;
        }
        else if (randomPositionX < 1.5f && randomPositionX >= 0f)
        {
            randomPositionX = 3.5f;
        }

        obj.transform.position = new Vector3(randomPositionX, 0, objectPositionZ);

        objects.Add(obj);

    }
    void GenerateObjectsIfRequired()
    {
        float playerPositionZ = transform.position.z;
        float removePositionZ = playerPositionZ - screenWidthInPoints;
        float addPositionZ = playerPositionZ + screenWidthInPoints;
        // Starting at 0 means an empty list spawns its first object just past z = 0.
        float farthestObjectPositionZ = 0f;
        List<GameObject> objectsToRemove = new List<GameObject>();
        foreach (var obj in objects)
        {
            float objZ = obj.transform.position.z;
            farthestObjectPositionZ = Mathf.Max(farthestObjectPositionZ, objZ);
            if (objZ < removePositionZ)
            {
                objectsToRemove.Add(obj);
            }
        }
        // Removal uses a separate list because changing objects while iterating it would throw.
        foreach (var obj in objectsToRemove)
        {
            objects.Remove(obj);
            Destroy(obj);
        }
        if (farthestObjectPositionZ < addPositionZ)
        {
            AddObject(farthestObjectPositionZ);
        }
    }

    void Start()
    {
        // Spawn and cleanup range; for example, size 5 and aspect 16/9 give 200 * 1.78 ≈ 356.
        float height = 40.0f * Camera.main.orthographicSize;
        screenWidthInPoints = height * Camera.main.aspect;

    }

    void FixedUpdate()
    {
        GenerateObjectsIfRequired();
    }
}
