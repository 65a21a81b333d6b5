/*
 * While enabled, spawns a random car prefab as a child at this transform, then schedules itself
 * again 3 to frequency seconds later. Disabling stops the chain.
 */
using UnityEngine;

public class CarSpawner : MonoBehaviour
{
    public GameObject[] cars;
    public float frequency;

    void OnEnable()
    {
        Invoke("Spawn", Random.Range(0.5f, 3f));
    }

    void Spawn()
    {
        int car = Random.Range(0, cars.Length);

        GameObject tempCar = Instantiate(cars[car], transform.position, transform.rotation);
        tempCar.transform.parent = transform;

        Invoke("Spawn", Random.Range(3f, frequency));
    }

    void OnDisable()
    {
        CancelInvoke("Spawn");
    }
}
