/*
 * Spawns the horming prefab at this object's own position and rotation whenever createHorming is
 * called.
 */
using UnityEngine;

[System.Serializable]
public class cylinder : MonoBehaviour
{
    public GameObject horming;
    public void Start()
    {

    }

    public void Update()
    {

    }

    public void createHorming()
    {
        Instantiate(horming, transform.position, transform.rotation);
    }

    public void Main()
    {
    }
}
