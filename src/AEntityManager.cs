using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes entities from its prefabs and pools them: an inactive entity made from the same prefab is
/// placed and activated again before a new copy is made. The first prefab serves IEntityManager.
/// </summary>
abstract class AEntityManager<T> : MonoBehaviour, IEntityManager<T> where T : AEntity
{
    [SerializeField]
    protected GameObject[] prefabs;

    Dictionary<GameObject, List<T>> pools = new Dictionary<GameObject, List<T>>();

    public T Creat()
    {
        return Creat(transform);
    }

    public T Creat(Transform parent)
    {
        return Creat(parent, parent.position, parent.eulerAngles);
    }

    public T Creat(Transform parent, Vector3 position, Vector3 angles)
    {
        return Creat(prefabs[0], parent, position, angles);
    }

    protected T Creat(GameObject prefab, Transform parent, Vector3 position, Vector3 angles)
    {
        if (!pools.ContainsKey(prefab))
        {
            pools.Add(prefab, new List<T>());
        }
        List<T> pool = pools[prefab];
        pool.RemoveAll(one => !one);
        T entity = pool.Find(one => !one.gameObject.activeSelf);
        if (entity == null)
        {
            entity = Instantiate(prefab, parent).GetComponent<T>();
            pool.Add(entity);
        }
        entity.transform.position = position;
        entity.transform.eulerAngles = angles;
        entity.gameObject.SetActive(true);
        entity.Init();
        return entity;
    }

    public void Destory(T entity)
    {
        entity.DestroyEntity();
    }

    /// <summary>
    /// Destroys every entity this manager made, in use or pooled.
    /// </summary>
    public void DestroyAll()
    {
        foreach (var pool in pools.Values)
        {
            foreach (var one in pool)
            {
                if (one)
                {
                    Destroy(one.gameObject);
                }
            }
        }
        pools.Clear();
    }
}
