/// <summary>
/// Makes the rivals' balls.
/// </summary>
class EnemyManager : AEntityManager<Enemy>
{
    private static EnemyManager instance;

    public static EnemyManager Instance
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
}
