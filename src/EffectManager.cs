using UnityEngine;

/// <summary>
/// Makes effects by id: 0 the splash where a ball meets a surface, 1 the spark where two meet.
/// </summary>
class EffectManager : AEntityManager<AEffect>
{
    private static EffectManager instance;

    public static EffectManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public AEffect Creat(int id, Vector3 position, Vector3 angles)
    {
        return Creat(prefabs[id], transform, position, angles);
    }
}
