using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Leaves copies of its objects where it was destroyed.
/// </summary>
public class InstantiateOnDestroy : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _objects = new List<GameObject>();

    public void AddObject(GameObject[] objects)
    {
        _objects.AddRange(objects);
    }

    private void OnDestroy()
    {
        foreach (GameObject obj in _objects)
            Instantiate(obj, transform.position, transform.rotation);
    }
}
